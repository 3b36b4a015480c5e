// The example host: builds the game's scenes and runs the engine stand-in's player on the commands of standard input.
// dotnet run --project example [--scene <name>] [--platform NXT|TETRIX|EV3|IQ|VEX]
using System;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Scenes.Register();
		string scene = "Main";
		for (int i = 0; i + 1 < args.Length; i += 2)
			if (args[i] == "--scene")
				scene = args[i + 1];
			else if (args[i] == "--platform")
				BinderData.PlatformType = (TPlatformType)Enum.Parse(typeof(TPlatformType), args[i + 1], true);
		Player.Load(scene);
		Player.Frame();
		Player.Run(Console.In, Scenes.Emulator);
	}
}
