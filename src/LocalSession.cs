using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps passed achievements and user variables; with a user name they are kept in PlayerPrefs under that name.
/// </summary>
public class LocalSession : Session, ILocalSession
{
	readonly string user;
	Dictionary<string, string> variables = new Dictionary<string, string>();

	public LocalSession( string user )
	{
		this.user = user;
		if( user != null && !Users().Contains( user ) )
			PlayerPrefs.SetString( "Users", PlayerPrefs.GetString( "Users" ) + user + "\n" );
	}

	static string[] Lines( string text )
	{
		return text.Split( new char[]{ '\n' }, StringSplitOptions.RemoveEmptyEntries );
	}

	static string[] Users()
	{
		return Lines( PlayerPrefs.GetString( "Users" ) );
	}

	/// <summary>
	/// Deletes the progress of every user recorded here; options and tutorial settings stay.
	/// </summary>
	public static void ClearUsers()
	{
		foreach( var user in Users() )
			PlayerPrefs.DeleteKey( "User " + user );
		PlayerPrefs.DeleteKey( "Users" );
	}

	/// <summary>
	/// A named user's variables are read from PlayerPrefs each time, one "key&lt;tab&gt;value" line each, so ClearUsers
	/// also reaches a session that is open.
	/// </summary>
	Dictionary<string, string> Variables()
	{
		if( user != null )
			variables = Lines( PlayerPrefs.GetString( "User " + user ) ).Select( line => line.Split( '\t' ) ).ToDictionary( pair => pair[0], pair => pair[1] );
		return variables;
	}

	public override bool IsOnline() { return true; }

	public override string GetUserVariable( string key )
	{
		string value;
		return Variables().TryGetValue( key, out value ) ? value : null;
	}

	public override void SetUserVariable( string key, string value )
	{
		var all = Variables();
		all[key] = value;
		if( user != null )
			PlayerPrefs.SetString( "User " + user, string.Join( "\n", all.Select( pair => pair.Key + "\t" + pair.Value ).ToArray() ) );
	}

	public override bool CheckAchievement( AchievementRef achievement )
	{
		// Passed ids are kept as the carried coconuts are: space-delimited with a leading and trailing space.
		return ( GetUserVariable( "Achievements" ) ?? string.Empty ).Contains( " " + achievement.id + " " );
	}

	public override void SendAchievements( params AchievementRef[] achievements )
	{
		foreach( var achievement in achievements )
			if( !CheckAchievement( achievement ) )
			{
				SetUserVariable( "Achievements", ( GetUserVariable( "Achievements" ) ?? " " ) + achievement.id + " " );
				Debug.Log( "Achievement passed: " + achievement.id );
			}
	}

	/// <summary>
	/// Passes each achievement above Motivation once every Motivation achievement with its level tag has passed.
	/// </summary>
	public void RecheckMetaAchievements()
	{
		var all = GetAchievements();
		SendAchievements( all
			.Where( meta => meta.GetLevel() != Achievement.Level.Motivation
				&& all.Where( a => a.GetLevel() == Achievement.Level.Motivation && a.GetLevelTag() == meta.GetLevelTag() ).All( a => a.passed ) )
			.Select( meta => new AchievementRef( meta.id ) )
			.ToArray() );
	}
}
