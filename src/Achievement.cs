/*
 * Reads the game's achievements from an XML text resource once and gives each caller copies whose
 * passed flag comes from the given session. AchievementRef is the id-only key that sessions check
 * and send, and the id's dash-separated parts give each achievement's tag and ordinal.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

public class AchievementRef
{
	[ XmlAttribute ] public string id;

	public AchievementRef() { }
	public AchievementRef( string id ) { this.id = id; }

	/// <summary>
	/// Only the id is compared, so two refs built from the same id are equal and hash alike,
	/// whatever else differs.
	/// </summary>
	public override bool Equals( object obj )
	{
		var other = obj as AchievementRef;
		return other != null && other.id == id;
	}

	public override int GetHashCode() { return id.GetHashCode(); }
}

public class Achievement
{
	public enum Level
	{
		Motivation,
		Mastery,
	}

	public class Icon
	{
		[ XmlAttribute ] public string path;

		public Texture GetImage() { return Resources.Load<Texture2D>( path ); }
	}

	[ XmlAttribute ] public string id;
	[ XmlAttribute ] public string name;
	[ XmlAttribute ] public Level level;
	public Icon icon;
	/// <summary>
	/// Never read from the resource; each copy that For hands out gets its own value from the
	/// session.
	/// </summary>
	[ XmlIgnore ] public bool passed;

	static Achievement[] _all = null;

	/// <summary>
	/// The achievements of the resource Achievements, read once, as copies with passed set for the session.
	/// </summary>
	public static List<Achievement> For( Session session )
	{
		// The parsed array is cached for the whole program and shared by every session, so later
		// calls only ask the session about each id.
		if( _all == null )
			using( var reader = new StringReader( Resources.Load<TextAsset>( "Achievements" ).text ) )
				_all = new XmlSerializer( typeof( Achievement[] ), new XmlRootAttribute( "Achievements" ) ).Deserialize( reader ) as Achievement[];
		return _all.Select( a => a.For( session.CheckAchievement( new AchievementRef( a.id ) ) ) ).ToList();
	}

	Achievement For( bool passed )
	{
		// MemberwiseClone is shallow: copies share the cached Icon object, and only passed differs
		// from the cached original.
		var copy = (Achievement)MemberwiseClone();
		copy.passed = passed;
		return copy;
	}

	public Level GetLevel() { return level; }

	// Ids end in "-<tag>-<ordinal>" as VirtualWorldGameLogic builds them: "RVW-PALM-1-TRAP-2" has tag TRAP, ordinal 2.
	public string GetLevelTag() { var parts = id.Split( '-' ); return parts[ parts.Length - 2 ]; }
	/// <summary>
	/// int.Parse throws FormatException when the last dash-separated part is not a number.
	/// </summary>
	public int GetOrdinal() { return int.Parse( id.Split( '-' ).Last() ); }
}
