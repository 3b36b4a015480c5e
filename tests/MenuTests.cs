/*
 * Drives the menus through Host scripts of "click", "type", "key" and "wait" commands. After each
 * script the facts check the static Session.current, Application.loadedLevelName,
 * AudioListener.volume and the on-screen controls. Host.Start opens a scene and runs its commands,
 * and Host.Do continues in that scene. Host.Load switches scenes between steps. Start and Do
 * return output text that records the movies, sounds and files they touched.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Shared sign-in script; the login fact shows that it leaves a CS2N portal session current.
	/// </summary>
	static readonly string[] SignIn = { "click LOGIN", "type username ada", "type password island", "click SIGN IN" };

	[Fact]
	public void Login_makes_the_portal_session_current_and_logout_ends_it()
	{
		Host.Start("Main", SignIn);
		Assert.IsType<CS2N>(Session.current);
		Assert.True(Host.Shows("LOG OUT"));
		Assert.False(Host.Shows("SIGN IN"));
		Host.Do("click LOG OUT");
		Assert.IsType<NullSession>(Session.current);
		Assert.True(Host.Shows("LOGIN"));
	}

	[Theory]
	[InlineData("nobody", "island", "ERROR_SEARCH")]
	[InlineData("ada", "wrong", "ERROR_NO_ACCESS")]
	public void A_failed_login_shows_the_result_and_signs_nobody_in(string name, string password, string result)
	{
		// An unknown user fails with ERROR_SEARCH, and a known user with a wrong password fails
		// with ERROR_NO_ACCESS. Either way the session stays a NullSession.
		Host.Start("Main", "click LOGIN", "type username " + name, "type password " + password, "click SIGN IN");
		Assert.IsType<NullSession>(Session.current);
		Assert.True(Host.Shows("LOGIN FAILED: " + result));
	}

	[Fact]
	public void Play_offline_starts_a_guest_on_the_first_start_point_and_shows_the_intro_until_passed()
	{
		Host.Start("Main", "click PLAY");
		Assert.IsType<GuestSession>(Session.current);
		Assert.Equal("Beach", LevelInfo.currentStartingPoint.name);
		Assert.Equal("IntroVideo", Application.loadedLevelName);
		// The intro achievement is sent and the INTRO VIDEO option is clicked. After that, PLAY
		// loads PalmIsland2.0 directly instead of IntroVideo.
		Session.current.SendAchievements(new AchievementRef("RVW-PALM-1-INTRO-1"));
		Host.Load("Main");
		Host.Do("click OPTIONS", "click INTRO VIDEO", "click PLAY");
		Assert.Equal("PalmIsland2.0", Application.loadedLevelName);
	}

	[Fact]
	public void A_new_guest_starts_fresh()
	{
		// Pressing Space during the intro passes it and records the intro achievement. A second
		// PLAY creates a new guest without that achievement, so the intro plays again.
		Host.Start("Main", "click PLAY", "key Space");
		Assert.True(Session.current.CheckAchievement(new AchievementRef("RVW-PALM-1-INTRO-1")));
		Host.Load("Main");
		Host.Do("click PLAY");
		Assert.False(Session.current.CheckAchievement(new AchievementRef("RVW-PALM-1-INTRO-1")));
		Assert.Equal("IntroVideo", Application.loadedLevelName);
	}

	[Fact]
	public void A_meta_achievement_passes_once_every_achievement_of_its_tag_has()
	{
		var session = new GuestSession();
		// Builds COCONUT-1 through COCONUT-CoconutCount. Every coconut except the first is sent,
		// so COCONUT-ALL stays unset until COCONUT-1 arrives and the recheck runs again.
		var coconuts = Enumerable.Range(1, VirtualWorldGameLogic.CoconutCount).Select(i => new AchievementRef("RVW-PALM-1-COCONUT-" + i)).ToArray();
		session.SendAchievements(coconuts.Skip(1).ToArray());
		session.RecheckMetaAchievements();
		Assert.False(session.CheckAchievement(new AchievementRef("RVW-PALM-1-COCONUT-ALL")));
		session.SendAchievements(coconuts[0]);
		session.RecheckMetaAchievements();
		Assert.True(session.CheckAchievement(new AchievementRef("RVW-PALM-1-COCONUT-ALL")));
	}

	[Fact]
	public void Robot_selection_lists_every_robot_and_shows_the_chosen_ones_size()
	{
		Host.Start("Main", "click ROBOT");
		Assert.NotNull(GameObject.Find("RobotPreview"));
		// There is one robotButtonStyle control per RobotInfo.List entry. CLAWBOT is the entry at
		// index 1.
		Assert.Equal(RobotInfo.List.Count, Player.screen.Count(c => c.style == "robotButtonStyle"));
		Host.Do("click CLAWBOT");
		Assert.Same(RobotInfo.List[1], RobotInfo.current);
		var parts = Host.Find("schematicsTextStyle").text;
		Assert.Contains("Length: 45 cm", parts);
		Assert.Contains("Width: 35 cm", parts);
		Assert.Contains("Caster: 4.0 cm diameter", parts);
		// Clicking ROBOT a second time closes the selection and destroys the preview object.
		Host.Do("click ROBOT");
		Assert.Null(GameObject.Find("RobotPreview"));
	}

	[Fact]
	public void Media_plays_and_stops_the_story_and_opens_the_documents()
	{
		var output = Host.Start("Main", "click MEDIA", "click VIDEO");
		Assert.Contains("play movie Story", output);
		Assert.Contains("play sound StorySound", output);
		output = Host.Do("click CloseButton");
		Assert.Contains("stop movie Story", output);
		Assert.Contains("stop sound StorySound", output);
		// Each output line beginning with "open " carries a path after that 5-character prefix.
		// All three paths must exist on disk.
		var opened = Host.Do("click MAP", "click ROBOTICS TODAY", "click USER GUIDE").Split('\n').Where(l => l.StartsWith("open ")).ToList();
		Assert.Equal(3, opened.Count);
		Assert.All(opened, l => Assert.True(File.Exists(l.Substring(5).Trim())));
	}

	[Fact]
	public void Badges_show_the_passed_achievements_online_only()
	{
		Host.Start("Main");
		// BADGES is disabled until someone signs in.
		Assert.True(Host.Find("BADGES").disabled);
		Host.Do(SignIn);
		Session.current.SendAchievements(new AchievementRef("RVW-PALM-1-TRAP-1"));
		Host.Do("click BADGES");
		var badge = Assert.Single(Player.screen, c => c.style == "BadgeStyle");
		Assert.Equal("Lobster Trap 1", badge.text);
		Assert.Equal("Badge", badge.image);
	}

	[Fact]
	public void Options_are_kept_and_the_dialogs_open_and_close()
	{
		var toggles = new[] { "SOUND EFFECTS", "VISUAL EFFECTS", "TUTORIALS", "INTRO VIDEO" };
		Host.Start("Main", "click OPTIONS");
		Host.Do(toggles.Select(t => "click " + t).ToArray());
		// Closing and reopening OPTIONS shows that the toggles keep their state. Turning SOUND
		// EFFECTS off sets the listener volume to 0.
		Host.Do("click OPTIONS", "click OPTIONS");
		Assert.All(toggles, t => Assert.False(Host.Find(t).on));
		Assert.Equal(0, AudioListener.volume);
		// The last quality clicked wins, so HIGH (SLOWER) sets level 2.
		Host.Do("click LOW (FASTER)", "click HIGH (SLOWER)");
		Assert.Equal(2, Options.graphicsQualityLevel);
		Host.Do("click CREDITS");
		Assert.True(Host.Shows("CreditsCloseButton"));
		// NO and CANCEL both dismiss the clear-users prompt without leaving the YES button on
		// screen.
		Host.Do("click CreditsCloseButton", "click CLEAR USERS", "click NO");
		Assert.False(Host.Shows("CreditsCloseButton"));
		Assert.False(Host.Shows("YES"));
		Host.Do("click CLEAR USERS", "click CANCEL");
		Assert.False(Host.Shows("YES"));
	}

	[Fact]
	public void Clear_users_deletes_their_badges_and_keeps_the_options()
	{
		Host.Start("Main", SignIn);
		Session.current.SendAchievements(new AchievementRef("RVW-PALM-1-TRAP-1"));
		// TUTORIALS is turned off before the users are cleared. After signing in again the badge
		// is gone, but the tutorial option is still off.
		Host.Do("click OPTIONS", "click TUTORIALS", "click CLEAR USERS", "click YES", "click LOG OUT");
		Host.Do(SignIn);
		Assert.False(Session.current.CheckAchievement(new AchievementRef("RVW-PALM-1-TRAP-1")));
		Assert.False(VirtualWorldGlobalVars._ShowTutorial);
	}

	[Fact]
	public void Signed_in_a_newer_download_is_offered()
	{
		Host.Start("Main", SignIn);
		Assert.True(Host.Shows(ProductInfo.current.version));
		Assert.True(Host.Shows("NEW VERSION: 1.1 AVAILABLE!"));
		Assert.Contains("open file:downloads/setup-1.1.zip", Host.Do("click DOWNLOAD NOW"));
	}

	[Fact]
	public void The_intro_plays_at_full_volume_then_passes_and_loads_the_level()
	{
		Host.Start("Main", "click OPTIONS", "click SOUND EFFECTS", "click PLAY");
		// The intro plays at volume 1 even with sound effects off. After 20 seconds it passes, the
		// level loads and the volume drops back to 0.
		Assert.Equal(1, AudioListener.volume);
		Host.Do("wait 20");
		Assert.True(Session.current.CheckAchievement(new AchievementRef("RVW-PALM-1-INTRO-1")));
		Assert.Equal("PalmIsland2.0", Application.loadedLevelName);
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void The_end_movie_goes_back_to_the_menu()
	{
		var output = Host.Start("EndVideo");
		Assert.Contains("play movie End", output);
		// Skip on the end movie loads the Main menu.
		Host.Do("click Skip");
		Assert.Equal("Main", Application.loadedLevelName);
	}
}
