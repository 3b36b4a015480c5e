// The example host's part: the scenes, built as the engine's scene files would hold them (those are not written).
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Player.scenes maps each scene name to the action that builds its objects; Program loads Main
	/// unless --scene names another of these keys.
	/// </summary>
	public static void Register()
	{
		Player.scenes["Main"] = MainMenu;
		Player.scenes["IntroVideo"] = () => Add<PlayIntroMovie>(MovieObject("Intro")).MovieToPlay = new MovieTexture { name = "Intro", duration = 20 };
		Player.scenes["EndVideo"] = () => Add<PlayEndMovie>(MovieObject("End")).MovieToPlay = new MovieTexture { name = "End", duration = 20 };
		Player.scenes["PalmIsland2.0"] = Level;
	}

	// The engine does not know the robot-programming environment: "emulator running|stopped" sets what it would.
	public static bool Emulator(string[] words)
	{
		if (words[0] != "emulator")
			return false;
		// An emulator command with no second word throws IndexOutOfRangeException, and this
		// Enum.Parse is case-sensitive, so the state must be spelled exactly stopped or running.
		BinderData.EmulatorState = (TEmulatorState)Enum.Parse(typeof(TEmulatorState), words[1]);
		return true;
	}

	// Adds a script and gives each of its unset styles, textures, sounds and materials one named after the field.
	static T Add<T>(GameObject g) where T : Component, new()
	{
		var script = g.AddComponent<T>();
		// Only public fields that are still null are filled, so value-type fields and those the
		// script set itself keep their values. Example: a null GUIStyle field BtnStyle gets a
		// style named BtnStyle, which the GUI stub records as the control's style name, so a host
		// command can click a control by that name.
		foreach (var field in typeof(T).GetFields().Where(f => f.GetValue(script) == null))
			if (field.FieldType == typeof(GUIStyle))
				field.SetValue(script, new GUIStyle { name = field.Name });
			else if (field.FieldType == typeof(Texture2D) || field.FieldType == typeof(AudioClip) || field.FieldType == typeof(Material))
			{
				// Each of these asset types must have a public parameterless constructor for
				// Activator; the cast reaches the name that they all inherit.
				var asset = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
				asset.name = field.Name;
				field.SetValue(script, asset);
			}
		return script;
	}

	static GameObject Thing(string name, Vector3 position = new Vector3(), GameObject parent = null)
	{
		var g = new GameObject(name);
		// Each object made here gets a Collider; the default position is the origin.
		g.AddComponent<Collider>();
		g.transform.position = position;
		if (parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	static void MainMenu()
	{
		var menu = new GameObject("MainMenu");
		menu.AddComponent<AudioSource>();
		// MainGUI and LoginGUI must share this object, because LoginGUI closes its window through
		// GetComponent<MainGUI>().
		var gui = Add<MainGUI>(menu);
		gui.loginGUI = Add<LoginGUI>(menu);
		gui.blnShowLoginWindow = false;
		gui.MovieToShow = new MovieTexture { name = "Story", duration = 30, audioClip = new AudioClip { name = "StorySound" } };
		gui.RobotPreview = new GameObject("RobotPreview");
		gui.RobotPreview.SetActive(false);
	}

	static GameObject MovieObject(string name)
	{
		var g = new GameObject(name + "Video");
		g.AddComponent<GUITexture>();
		// For "Intro" this gives an object IntroVideo whose clip is IntroSound.
		g.AddComponent<AudioSource>().clip = new AudioClip { name = name + "Sound" };
		return g;
	}

	static void Level()
	{
		var robot = Thing("Robot");
		// RobotControl sits on the root, and RobotCollisionBehaviour looks for it on a collider's
		// transform.root, so the colliders of the robot's children, such as the gripper, count as
		// the robot too.
		robot.AddComponent<RobotControl>();
		Thing("Gripper", new Vector3(), robot).AddComponent<HoldObject>();
		var wheel = new GameObject("RightWheel");
		wheel.transform.parent = robot.transform;
		wheel.AddComponent<HingeJoint>();
		var polarity = wheel.AddComponent<wheelPolarityCorrection>();
		polarity.enabled = true;
		polarity.zValue = -1;

		var manager = new GameObject("ChallengeManager").AddComponent<ChallengeManager>();
		// ChallengeManager.Start moves this robot onto the object named after
		// LevelInfo.currentStartingPoint, so one of the markers made below must carry that name.
		manager.currentRobot = robot;
		var beacon = new GameObject("WASD_Beacon").AddComponent<WASDSpeedTrigger>();
		beacon.thresholds = new float[] { 10, 20, 30, 40, 50 };

		var ui = new GameObject("GameUI");
		var gameUI = Add<GameUI>(ui);
		ui.AddComponent<InputController>();
		gameUI.tutorialManager = Add<TutorialManager>(ui);
		gameUI.challengemanager = manager;
		gameUI.WASD_Beacon = beacon;
		gameUI.blnShowGripper = true;
		// The toggle style and the three custom styles are named, so host commands can reach those
		// toggles by style name.
		gameUI.skin = new GUISkin { toggle = new GUIStyle { name = "CoconutToggle" }, customStyles = new[] { "TrapToggle", "BarrelToggle", "LastToggle" }.Select(s => new GUIStyle { name = s }).ToArray() };
		// The GUI stub offsets a window's controls by the window's origin: a button at (10, 10)
		// inside this window is reached at (10, 710).
		gameUI.ControlWindowRect = new Rect(0, 700, 300, 60);
		gameUI.GripperRect = new Rect(0, 0, 50, 50);
		gameUI.HelpButtonRect = new Rect(60, 0, 50, 50);
		gameUI.ButtonsDASHBOARDRect = new Rect(120, 0, 50, 50);
		gameUI.DashBoardWindowRect = new Rect(200, 100, 400, 300);
		// MapUI_SP must already be a style here, whether Add filled it or GameUI set it, or this
		// line throws NullReferenceException.
		gameUI.MapUI_SP.fixedWidth = gameUI.MapUI_SP.fixedHeight = 20;

		int i = 0;
		foreach (var point in LevelInfo.current.startpoints)
		{
			var marker = new GameObject(point.name);
			// Markers are spaced 12 units apart along x: the third start point stands at x 24.
			marker.transform.position = new Vector3(12 * i++, 0, 0);
			marker.AddComponent<Renderer>().material = new Material();
			Add<StartingPoint>(marker);
		}

		// As many coconuts, barrels, traps and paths as the achievements count.
		for (i = 1; i <= VirtualWorldGameLogic.CoconutCount; i++)
			Add<Coconut_Item>(Thing("Coconut_Item" + i)).CoconutIndex = i;
		var pad = Thing("Coconut_Pad");
		Add<Coconut_Pad>(pad);
		new GameObject("CoconutEffect").AddComponent<ParticleSystem>().transform.parent = pad.transform;
		// Indices run from 1 to the count. Each barrel has a Rigidbody and a HeldObject with no
		// owner, which the gripper's Hold needs, and each gets the drop-off pad with the same
		// index: Barrel_Item3 goes with p_trashDropoff_3.
		for (i = 1; i <= VirtualWorldGameLogic.BarrelCount; i++)
		{
			var barrel = Thing("Barrel_Item" + i);
			barrel.AddComponent<Rigidbody>();
			barrel.AddComponent<HeldObject>();
			Add<Barrel_Item>(barrel).BarrelIndex = i;
			Add<Barrel_Pad>(Thing("p_trashDropoff_" + i)).PadIndex = i;
		}
		for (i = 1; i <= VirtualWorldGameLogic.TrapCount; i++)
			Add<Trap_Item>(Thing("Trap_Item" + i)).TrapIndex = i;
		Add<Trap_Detect>(Thing("Trap_Detect"));
		// The number of path triggers is the number of achievements whose tag is PATH; the count
		// does not depend on who is signed in, since For returns every achievement even for a
		// NullSession.
		for (i = 1; i <= Session.current.GetAchievements().Count(a => a.GetLevelTag() == "PATH"); i++)
			Add<LocationTrigger>(Thing("PathTrigger" + i)).triggerIndex = i;
		Add<WaterFail>(Thing("WaterFail"));

		var water = new GameObject("Daylight Water");
		water.AddComponent<Renderer>().material = new Material { name = "Water" };
		water.AddComponent<Water>();
		Add<VisualEffect>(water);
		Add<VisualEffect>(new GameObject("p_seagull"));
		var anemoBot = new GameObject("anemoBot01");
		anemoBot.AddComponent<Animation>();
		Add<VisualEffect>(anemoBot);
		var surf = new GameObject("SoundEffect");
		surf.AddComponent<AudioSource>().clip = new AudioClip { name = "Surf" };
		surf.AddComponent<SoundEffect>();
	}
}
