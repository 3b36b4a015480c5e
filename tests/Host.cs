using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene of the example host afresh and runs host commands on it, returning what they print.
static class Host
{
	static readonly StringWriter output = new StringWriter();

	public static string Start(string scene, params string[] commands)
	{
		PlayerPrefs.DeleteAll();
		Session.current = new NullSession();
		RobotInfo.current = null;
		BinderData.EmulatorState = TEmulatorState.stopped;
		Console.SetOut(output);
		output.GetStringBuilder().Clear();
		Scenes.Register();
		Load(scene);
		Do(commands);
		return output.ToString();
	}

	// The level as a guest plays it: PLAY, then Space past the intro.
	public static string Level(params string[] commands)
	{
		return Start("Main", new[] { "click PLAY", "key Space", "wait 0.1" }.Concat(commands).ToArray());
	}

	public static void Load(string scene)
	{
		Player.Load(scene);
		Player.Frame();
	}

	public static string Do(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (var command in commands)
			Player.Command(command, Scenes.Emulator);
		return output.ToString().Substring(start);
	}

	public static Control Find(string label) { return Player.screen.FirstOrDefault(c => c.Named(label)); }
	public static bool Shows(string label) { return Find(label) != null; }
	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
