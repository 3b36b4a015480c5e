/*
 * Drives the example host's level through Host commands and checks the results on scene objects,
 * on the controls drawn in the last OnGUI pass and on the game logic's static queries. Most tests
 * begin with Host.Level, which loads the Main scene, clicks PLAY and presses Space, and then send
 * trigger, collision, click, axis and wait commands. The helpers read Player.screen: Icons reads
 * the status toggles, Bars reads the signal image and Blinks samples one toggle over ten frames.
 * Input axes, the platform type, the tutorial cache and the robot settings outlive a test, so the
 * tests that change them set them back at their end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static Vector3 RobotAt() { return GameObject.Find("Robot").transform.position; }

	/// <summary>
	/// If the restart destroys objects or asks for a level load, the first frame does that at its
	/// end, and the second frame runs Awake, Start and Update on any new behaviours.
	/// </summary>
	static void Restart()
	{
		Object.FindObjectOfType<ChallengeManager>().RestartChallenge();
		Player.Frame();
		Player.Frame();
	}

	// The states a status icon takes over a second of frames.
	static HashSet<bool> Blinks(string style)
	{
		// With a step of 0.1 s, ten frames cover one second of game time. A count of 2 means the
		// icon was both on and off, so it blinked.
		var states = new HashSet<bool>();
		for (int i = 0; i < 10; i++)
		{
			Player.Frame();
			states.Add(Host.Find(style).on.Value);
		}
		return states;
	}

	// The status icons' states: coconuts, then traps, then barrels.
	static bool[] Icons() { return Player.screen.Where(c => c.kind == "Toggle" && c.rect == null).Select(c => c.on.Value).ToArray(); }

	/// <summary>
	/// This takes the last SignalBars image drawn, so an earlier bar image in the same pass is
	/// ignored.
	/// </summary>
	static string Bars() { return Player.screen.Last(c => c.image != null && c.image.StartsWith("SignalBars")).image; }

	[Fact]
	public void The_robot_starts_on_the_start_point_and_a_restart_keeps_the_progress()
	{
		// This picks up coconut 1, lets trap 1 hit the detector, grips barrel 1, carries it into
		// drop-off pad 1, releases it with the gripper button and then moves the robot off the
		// start point.
		Host.Level("enter Coconut_Item1 Robot", "hit Trap_Detect Trap_Item1", "enter Gripper Barrel_Item1",
			"enter p_trashDropoff_1 Barrel_Item1", "click GripperButtonStyle", "move Robot 5 0 0");
		Restart();
		Assert.Equal(GameObject.Find("Beach").transform.position.ToString(), RobotAt().ToString());
		Assert.Null(GameObject.Find("Coconut_Item1"));
		Assert.NotNull(GameObject.Find("Coconut_Item2"));
		Assert.Null(GameObject.Find("Trap_Item1"));
		var barrel = GameObject.Find("Barrel_Item1");
		Assert.Equal("p_trashDropoff_1", barrel.GetComponent<HeldObject>().owner.name);
		// FreezePosition 14 | FreezeRotation 112 gives 126, so the delivered barrel can neither
		// move nor turn.
		Assert.Equal(RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, barrel.rigidbody.constraints);
	}

	[Fact]
	public void Coconuts_are_carried_then_delivered_on_the_pad_twice_over()
	{
		Host.Level("enter Coconut_Item1 Robot");
		Assert.Null(GameObject.Find("Coconut_Item1"));
		// Two states over a second show that the coconut icon blinks while the coconut is carried.
		Assert.Equal(2, Blinks("CoconutToggle").Count);
		// Two seconds on the pad is 20 frames. The test leaves the pad only after delivery, to
		// show that leaving late undoes nothing.
		Host.Do("enter Coconut_Pad Robot", "wait 2", "exit Coconut_Pad Robot");
		Assert.True(VirtualWorldGameLogic.CheckCoconut(1));
		Assert.True(Icons()[0]);
		Host.Do("enter Coconut_Item2 Robot");
		Assert.True(VirtualWorldGameLogic.CarryingCoconut(2));
		Host.Do("enter Coconut_Pad Robot", "wait 2");
		Assert.True(VirtualWorldGameLogic.CheckCoconut(2));
	}

	[Fact]
	public void Leaving_the_pad_early_cancels_but_only_when_the_last_robot_collider_leaves()
	{
		Host.Level("enter Coconut_Item1 Robot");
		// The robot's own collider stays inside when the gripper leaves, so the stay goes on.
		var output = Host.Do("enter Coconut_Pad Robot", "enter Coconut_Pad Gripper", "exit Coconut_Pad Gripper", "wait 2");
		// Only one PlayClipAtPoint line is printed, although two robot colliders entered the pad.
		Assert.Single(output.Split('\n'), line => line.StartsWith("sound sound"));
		Assert.True(VirtualWorldGameLogic.CheckCoconut(1));
		// One second on the pad (10 frames) is too short. The two seconds waited after leaving
		// must not complete the delivery.
		Host.Do("exit Coconut_Pad Robot", "enter Coconut_Item2 Robot", "enter Coconut_Pad Robot", "wait 1", "exit Coconut_Pad Robot", "wait 2");
		Assert.False(VirtualWorldGameLogic.CheckCoconut(2));
		Assert.False(GameObject.Find("CoconutEffect").particleSystem.isPlaying);
		// Something that is not the robot neither begins nor ends a stay.
		Host.Do("enter Coconut_Pad Trap_Item1", "wait 2");
		Assert.False(VirtualWorldGameLogic.CheckCoconut(2));
	}

	[Fact]
	public void A_barrel_let_go_inside_a_pad_is_delivered()
	{
		Host.Level("enter Gripper Barrel_Item1");
		Assert.Equal(2, Blinks("BarrelToggle").Count);
		var output = Host.Do("enter p_trashDropoff_1 Barrel_Item1", "click GripperButtonStyle");
		Assert.Contains("sound sound", output);
		Assert.True(VirtualWorldGameLogic.CheckBarrel(1));
		// Icons lists coconuts, then traps, then barrels, so index CoconutCount + TrapCount is
		// barrel 1.
		Assert.True(Icons()[VirtualWorldGameLogic.CoconutCount + VirtualWorldGameLogic.TrapCount]);
		Assert.NotEqual(RigidbodyConstraints.None, Host.Get<Rigidbody>("Barrel_Item1").constraints);
		// Held by its pad now, so the gripper cannot take it.
		Host.Do("click GripperButtonStyle", "enter Gripper Barrel_Item1");
		Assert.Empty(Host.Get<HoldObject>("Gripper").Held);
	}

	[Fact]
	public void A_trap_at_the_detector_passes_and_stays_gone()
	{
		Host.Level("hit Trap_Detect Trap_Item2");
		Assert.True(VirtualWorldGameLogic.CheckTrap(2));
		Assert.Null(GameObject.Find("Trap_Item2"));
		// Skipping the coconut icons leaves the trap icons: trap 1 still false and trap 2 true.
		Assert.Equal(new[] { false, true }, Icons().Skip(VirtualWorldGameLogic.CoconutCount).Take(2));
		Restart();
		Assert.Null(GameObject.Find("Trap_Item2"));
		// Trap 1 never reached the detector, so the restart keeps it.
		Assert.NotNull(GameObject.Find("Trap_Item1"));
	}

	[Fact]
	public void A_path_unlocks_its_start_point_on_the_markers_and_the_map()
	{
		Host.Level("enter PathTrigger1 Robot");
		Assert.Null(GameObject.Find("PathTrigger1"));
		Assert.Equal("StartEnabled", GameObject.Find("Dock").renderer.material.mainTexture.name);
		Assert.Equal("StartDisabled", GameObject.Find("Lagoon").renderer.material.mainTexture.name);
		Host.Do("click DasboardButtonStyle");
		// The map's start-point buttons are drawn with the MapUI_SP style. Two are drawn once the
		// path is unlocked.
		var spots = Player.screen.Where(c => c.style == "MapUI_SP").ToList();
		Assert.Equal(2, spots.Count);
		// A click at screen point (5, 5) closes the map, and the robot's position is checked below
		// to be unchanged.
		Host.Do("click 5 5");
		Assert.False(Host.Shows("MapUI_SP"));
		// Refused while the gripper holds a barrel.
		var dock = spots[1].rect.Value.center;
		var refused = Host.Do("click DasboardButtonStyle", "enter Gripper Barrel_Item1", "click " + dock.x + " " + dock.y);
		// No GUI Error line means that the error screen still ends every group it begins within
		// its OnGUI.
		Assert.DoesNotContain("GUI Error", refused);
		Assert.Contains(Player.screen, c => c.image == "FuelBarrelHoldingError");
		Assert.Equal(0, RobotAt().x);
		Host.Do("click GripperButtonStyle", "click DasboardButtonStyle", "click " + dock.x + " " + dock.y, "wait 0.1");
		Assert.Equal("Dock", LevelInfo.currentStartingPoint.name);
		Assert.Equal(GameObject.Find("Dock").transform.position.ToString(), RobotAt().ToString());
	}

	[Fact]
	public void The_signal_scales_keyboard_driving_and_its_loss_restarts()
	{
		Host.Level("move Robot 25 0 0", "axis MixLeft 1");
		Assert.Equal("SignalBars3", Bars());
		// At 25 units the signal shows 3 bars and a full MixLeft of 1 drives the left motor at
		// 0.6. The test checks this to 3 decimal places.
		Assert.Equal(0.6f, Host.Get<RobotControl>("Robot").motors["LeftMotor"], 3);
		// While the emulator runs, neither the new axis value of 0.5 nor the move to 70 changes
		// the motor power or shows the signal loss.
		Host.Do("emulator running", "axis MixLeft 0.5", "move Robot 70 0 0");
		Assert.Equal(0.6f, Host.Get<RobotControl>("Robot").motors["LeftMotor"], 3);
		Assert.False(Host.Shows("signalLostStyle"));
		Host.Do("emulator stopped", "move Robot 0 0 0", "move Robot 70 0 0");
		Assert.True(Host.Shows("signalLostStyle"));
		// The axis is set back to 0 because Input.axes is static and Host.Start does not clear it.
		Host.Do("click signalLostStyle", "axis MixLeft 0");
		Assert.Equal(0, RobotAt().x);
	}

	[Theory]
	[InlineData(0, "SignalBars5")]
	[InlineData(15, "SignalBars4")]
	[InlineData(35, "SignalBars2")]
	[InlineData(45, "SignalBars1")]
	[InlineData(50, "SignalBars0")]
	public void The_signal_bars_step_with_the_beacon_distance(float distance, string bars)
	{
		Host.Level("move Robot " + distance + " 0 0");
		// For comparison, the test above reads 3 bars at 25 units.
		Assert.Equal(bars, Bars());
	}

	[Fact]
	public void Water_stops_the_robot_and_retry_restarts()
	{
		Host.Level("enter WaterFail Robot", "axis MixLeft 1");
		// Every motor is at 0 although MixLeft is 1.
		Assert.All(Host.Get<RobotControl>("Robot").motors.Values, power => Assert.Equal(0, power));
		Host.Do("click retryButtonStyle");
		// After the retry the left motor follows the full axis value of 1, not the 0.6 seen at 25
		// units.
		Assert.Equal(1, Host.Get<RobotControl>("Robot").motors["LeftMotor"]);
		// This clears the axis so that it does not carry over into the next test.
		Host.Do("axis MixLeft 0");
	}

	[Fact]
	public void The_HUD_buttons_show_help_toggle_the_gripper_and_open_the_tutorial()
	{
		Host.Level("click HelpButtonStyle");
		Assert.Contains(Player.screen, c => c.image == "HelpGraphic");
		Host.Do("enter Gripper Barrel_Item1", "click GripperButtonStyle");
		// GameObject.Find returns only active objects, so null here means the gripper was turned
		// off or removed.
		Assert.Null(GameObject.Find("Gripper"));
		// Turning the gripper off also releases the barrel it held.
		Assert.Null(Host.Get<HeldObject>("Barrel_Item1").owner);
		Host.Do("click GripperButtonStyle", "click TutorialButtonStyle");
		Assert.NotNull(GameObject.Find("Gripper"));
		Assert.True(Host.Shows("NXT: Driving"));
		Host.Do("click CloseButton", "emulator running");
		// With the emulator running, the tutorial button is no longer drawn.
		Assert.False(Host.Shows("TutorialButtonStyle"));
	}

	[Fact]
	public void The_tutorial_opens_once_and_turns_its_pages()
	{
		Host.Level("wait 2");
		Assert.True(Host.Shows("TutorialwindowStyle"));
		Assert.True(Host.Shows("1 of 2"));
		Assert.True(Host.Shows("TutorialBtnPrev_Disabled"));
		Host.Do("click TutorialBtnNext");
		Assert.True(Host.Shows("2 of 2"));
		Assert.True(Host.Shows("TutorialBtnNext_Disabled"));
		// Clicking the disabled Next button keeps the last page.
		Host.Do("click TutorialBtnNext_Disabled");
		Assert.True(Host.Shows("2 of 2"));
		Host.Do("click TutorialBtnPrev", "click CloseButton");
		Assert.False(Host.Shows("TutorialwindowStyle"));
		Restart();
		// After a restart, three more seconds pass without the window opening again, so it opens
		// once.
		Host.Do("wait 3");
		Assert.False(Host.Shows("TutorialwindowStyle"));
	}

	[Fact]
	public void With_tutorials_off_the_tutorial_stays_closed()
	{
		// Host.Start clears PlayerPrefs first, so the TUTORIALS option toggled here cannot carry
		// over from another test.
		Host.Start("Main", "click OPTIONS", "click TUTORIALS", "click PLAY", "key Space", "wait 3");
		Assert.False(Host.Shows("TutorialwindowStyle"));
	}

	[Theory]
	[InlineData(TPlatformType.NXT, "NXT")]
	[InlineData(TPlatformType.TETRIX, "NXT")]
	[InlineData(TPlatformType.EV3, "EV3")]
	[InlineData(TPlatformType.IQ, "IQ")]
	[InlineData(TPlatformType.VEX, "VEX")]
	public void Each_platform_reads_its_own_tutorial_file(TPlatformType platform, string file)
	{
		// Clearing the private cache makes VirtualWorldTutorials.current load the file for the
		// platform set next.
		typeof(VirtualWorldTutorials).GetField("_current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		BinderData.PlatformType = platform;
		try
		{
			// Each start point's tutorial title must begin with the file's name and a colon.
			// TETRIX reads the NXT file.
			Assert.All(LevelInfo.current.startpoints, p => Assert.StartsWith(file + ":", VirtualWorldTutorials.current.Lookup("Tutorial-" + p.name).Title));
		}
		finally
		{
			BinderData.PlatformType = TPlatformType.NXT;
			// The cache is cleared again so that later tests load the NXT file afresh.
			typeof(VirtualWorldTutorials).GetField("_current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
	}

	[Fact]
	public void A_missing_tutorial_file_gives_no_tutorials()
	{
		// With no such resource, the load gives an empty set, not null or an exception.
		Assert.Empty(VirtualWorldTutorials.Load("Tutorial/TutorialNone"));
	}

	[Fact]
	public void Effects_and_sound_follow_the_options()
	{
		var output = Host.Level();
		// AudioSource.Play prints play sound and the clip's name, so this line shows that the surf
		// sound started.
		Assert.Contains("play sound Surf", output);
		Assert.Equal("Water", GameObject.Find("Daylight Water").renderer.material.name);
		Assert.NotNull(GameObject.Find("p_seagull"));
		// Each options click toggles a setting, so visual and sound effects are both off when PLAY
		// is clicked.
		output = Host.Start("Main", "click OPTIONS", "click VISUAL EFFECTS", "click SOUND EFFECTS", "click PLAY", "key Space", "wait 0.1");
		Assert.DoesNotContain("play sound Surf", output);
		var water = GameObject.Find("Daylight Water");
		Assert.Equal("disabledWater", water.renderer.material.name);
		Assert.False(water.GetComponent<Water>().enabled);
		Assert.Null(GameObject.Find("p_seagull"));
		Assert.False(GameObject.Find("anemoBot01").animation.enabled);
	}

	[Theory]
	[InlineData(TPlatformType.NXT, 1, 0)]
	[InlineData(TPlatformType.IQ, -1, -1)]
	[InlineData(TPlatformType.VEX, -1, -1)]
	public void Wheel_polarity_is_corrected_on_IQ_and_VEX(TPlatformType platform, float scale, float axisZ)
	{
		BinderData.PlatformType = platform;
		try
		{
			Host.Level();
			// This takes the first axis of each driver control and keeps the one whose text is
			// MixRight. Single throws unless exactly one matches.
			var mixRight = RobotInfo.current.levelsettings.driverControls.Select(m => m.axes[0]).Single(a => a.ToString() == "MixRight");
			// NXT keeps a scale of 1 with a hinge axis z of 0. IQ and VEX get -1 for both.
			Assert.Equal(scale, mixRight.scale);
			Assert.Equal(axisZ, Host.Get<HingeJoint>("RightWheel").axis.z);
		}
		finally
		{
			BinderData.PlatformType = TPlatformType.NXT;
			// The driver-control settings live in RobotInfo.List, which Host.Start does not reset,
			// so every axis scale is set back to 1.
			foreach (var robot in RobotInfo.List)
				robot.levelsettings.driverControls.ForEach(m => m.axes.ForEach(a => a.scale = 1));
		}
	}
}
