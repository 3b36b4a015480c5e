using System.Collections.Generic;

/// <summary>
/// Who plays now and what they have passed; a NullSession until someone logs in or plays as a guest.
/// </summary>
public abstract class Session
{
	public static Session current = new NullSession();

	public abstract bool IsOnline();
	public abstract bool CheckAchievement( AchievementRef achievement );
	public abstract void SendAchievements( params AchievementRef[] achievements );
	/// <summary>
	/// Null when the variable was never set.
	/// </summary>
	public abstract string GetUserVariable( string key );
	public abstract void SetUserVariable( string key, string value );

	/// <summary>
	/// Every achievement of the game, with passed set for this session.
	/// </summary>
	public List<Achievement> GetAchievements()
	{
		return Achievement.For( this );
	}
}

/// <summary>
/// Nobody: nothing passes and nothing is kept.
/// </summary>
public class NullSession : Session
{
	public override bool IsOnline() { return false; }
	public override bool CheckAchievement( AchievementRef achievement ) { return false; }
	public override void SendAchievements( params AchievementRef[] achievements ) { }
	public override string GetUserVariable( string key ) { return null; }
	public override void SetUserVariable( string key, string value ) { }
}

public interface ILocalSession
{
	void RecheckMetaAchievements();
}
