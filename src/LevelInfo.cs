using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The level's start points and its dashboard map, read once from the resource LevelInfo.
/// </summary>
public class LevelInfo
{
	public class StartingPoint : NamedEntity
	{
		[ XmlAttribute ] public string name { get; set; }
		// Null for a start point that is free from the beginning.
		public AchievementRef requirement;
	}

	public class Feature : NamedEntity
	{
		[ XmlAttribute ] public string name { get; set; }
		public Vector2 location;
	}

	public class Schematic
	{
		public List<Feature> features;
	}

	public List<StartingPoint> startpoints;
	public Schematic schematic;

	public static StartingPoint currentStartingPoint;

	static LevelInfo _current = null;

	public static LevelInfo current
	{
		get
		{
			if( _current == null )
				using( var reader = new StringReader( Resources.Load<TextAsset>( "LevelInfo" ).text ) )
					_current = new XmlSerializer( typeof( LevelInfo ) ).Deserialize( reader ) as LevelInfo;
			return _current;
		}
	}
}
