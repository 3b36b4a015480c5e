/*
 * Tracks progress as session achievements: each Check method asks the session whether an
 * achievement is present, and each Assert method sends it, with the id built by appending an index
 * to a fixed per-kind prefix. Coconuts take two steps. CollectCoconut only records the index in a
 * space-delimited user variable, and CarryingCoconut reads that list. DropCoconuts then turns
 * every carried index into a sent achievement and empties the list.
 */
using UnityEngine;
using System.Linq;

public static class VirtualWorldGameLogic {

/// <summary>
/// Each count is computed once, when the class is first initialized, from Session.current at that
/// moment, so later session changes do not update it; it counts achievements with the given tag at
/// the Motivation level.
/// </summary>
public static readonly int BarrelCount = Session.current.GetAchievements().Count( a => a.GetLevelTag() == "BARREL" && a.GetLevel() == Achievement.Level.Motivation );
public static readonly int TrapCount = Session.current.GetAchievements().Count( a => a.GetLevelTag() == "TRAP" && a.GetLevel() == Achievement.Level.Motivation );
public static readonly int CoconutCount = Session.current.GetAchievements().Count( a => a.GetLevelTag() == "COCONUT" && a.GetLevel() == Achievement.Level.Motivation );

public static bool CheckPath( int TriggerIndex ) {
	return Session.current.CheckAchievement( new AchievementRef( "RVW-PALM-1-PATH-" + TriggerIndex ) );
}
public static void AssertPath( int TriggerIndex ) {
	Session.current.SendAchievements( new AchievementRef( "RVW-PALM-1-PATH-" + TriggerIndex ) );
}

public static bool CheckBarrel( int PadIndex ) {
	return Session.current.CheckAchievement( new AchievementRef( "RVW-PALM-1-BARREL-" + PadIndex ) );
}
public static void AssertBarrel( int PadIndex ) {
	Session.current.SendAchievements( new AchievementRef( "RVW-PALM-1-BARREL-" + PadIndex ) );
}

public static bool CheckTrap( int TrapIndex ) {
	return Session.current.CheckAchievement( new AchievementRef( "RVW-PALM-1-TRAP-" + TrapIndex ) );
}
public static void AssertTrap( int TrapIndex ) {
	Session.current.SendAchievements( new AchievementRef( "RVW-PALM-1-TRAP-" + TrapIndex ) );
}

public static bool CheckCoconut( int CoconutIndex ) {
	return Session.current.CheckAchievement( new AchievementRef( "RVW-PALM-1-COCONUT-" + CoconutIndex ) );
}
public static bool CarryingCoconut( int CoconutIndex ) {
	// Spaces on both sides keep one index from matching inside another: in " 1 12 " the search for
	// " 12 " succeeds, but " 2 " is not found.
	return (Session.current.GetUserVariable("CoconutsCollected") ?? string.Empty).Contains(" "+CoconutIndex+" ");
}
public static void CollectCoconut( int CoconutIndex ) {
	// A missing variable starts as " ", so collecting 3 and then 12 yields " 3 12 ".
	Session.current.SetUserVariable("CoconutsCollected", (Session.current.GetUserVariable("CoconutsCollected") ?? " ") + CoconutIndex + " ");
}	
public static void DropCoconuts() {
	foreach(var c in (Session.current.GetUserVariable("CoconutsCollected") ?? string.Empty).Split(new char[]{' '}, System.StringSplitOptions.RemoveEmptyEntries))
		VirtualWorldGameLogic.AssertCoconut(int.Parse(c));
	// Cleared to " ", so a later CollectCoconut keeps the leading space CarryingCoconut relies on.
	Session.current.SetUserVariable("CoconutsCollected", " ");
}
public static void AssertCoconut( int CoconutIndex ) {
	Session.current.SendAchievements( new AchievementRef( "RVW-PALM-1-COCONUT-" + CoconutIndex ) );
}

}
