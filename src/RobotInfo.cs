using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A robot the player can choose, read from the resource Robots.
/// </summary>
public class RobotInfo
{
	public class Wheel
	{
		[ XmlAttribute ] public string name;
		[ XmlAttribute ] public float radius;
	}

	public class LevelSettings
	{
		public List<InputMapping> driverControls;
	}

	[ XmlAttribute ] public string name;
	public Vector3 size;
	public List<Wheel> wheels;
	public LevelSettings levelsettings;

	static List<RobotInfo> _List = null;
	static RobotInfo _current = null;

	/// <summary>
	/// Read once, so the same objects come back every time.
	/// </summary>
	public static List<RobotInfo> List
	{
		get
		{
			if( _List == null )
				using( var reader = new StringReader( Resources.Load<TextAsset>( "Robots" ).text ) )
					_List = new XmlSerializer( typeof( List<RobotInfo> ), new XmlRootAttribute( "Robots" ) ).Deserialize( reader ) as List<RobotInfo>;
			return _List;
		}
	}

	/// <summary>
	/// The first robot until the player chooses one.
	/// </summary>
	public static RobotInfo current
	{
		get { return _current ?? List[ 0 ]; }
		set { _current = value; }
	}
}

public class RobotStats
{
	public Bounds bounds;
	public List<RobotInfo.Wheel> wheels;

	public RobotStats( RobotInfo robot )
	{
		bounds = new Bounds { size = robot.size };
		wheels = robot.wheels;
	}
}

/// <summary>
/// A motor driven from the keyboard by the sum of its axes, each times its scale.
/// </summary>
public class InputMapping
{
	public class Axis
	{
		[ XmlAttribute ] public string name;
		[ XmlAttribute ] public float scale = 1;

		public override string ToString() { return name; }
	}

	[ XmlAttribute ] public string motor;
	[ XmlElement( "axis" ) ] public List<Axis> axes;
}
