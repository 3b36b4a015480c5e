/*
 * Loads the tutorial list for the current platform from an XML text resource, and lets each
 * content entry load its own asset. The current property picks the resource by platform on first
 * access and caches the resulting array. Load deserializes that resource, and
 * TutorialContent.GetTheData resolves a file name under the contents folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class TutorialContent
{
	[XmlAttribute] public string FileName;
	[XmlAttribute] public string FileType;
	[XmlAttribute] public string Text;
	
	public UnityEngine.Object GetTheData()
	{
		string fullFileName = VirtualWorldTutorials._ContentPath + FileName;
		// Only these two type names load anything; any other FileType, or a resource that is not
		// found, gives null.
		switch( FileType )
		{
			case "Texture2D" :
				return Resources.Load( fullFileName , typeof(Texture2D) ) as Texture2D;
			case "MovieTexture" :
				return Resources.Load( fullFileName , typeof(MovieTexture) ) as MovieTexture;
		}
		return null;
	}
}
[Serializable]
public class Tutorial : NamedEntity
{
	[ XmlAttribute ] public string Title;
	[ XmlArray("Contents"), XmlArrayItem("Content") ] public List<TutorialContent> Content = new List<TutorialContent>();
	
	[ XmlAttribute ] public string name { get; set; }
}

public static class VirtualWorldTutorials
{
	internal const string _ContentPath = "Tutorial/Contents/";
	const string _TutorialPath = "Tutorial/";
	
	static Tutorial[] _current = null;
	
	public static Tutorial[] current
	{
		get
		{
			if( _current == null )
			{
				// A platform not listed here leaves _current null, so the getter returns null and
				// runs this switch again on every access.
				switch( PlatformInfo.current.id )
				{
				    case TPlatformType.NXT:
				    case TPlatformType.TETRIX:
						_current = Load( _TutorialPath + "TutorialNXT" );
						break;
					case TPlatformType.EV3:
						_current = Load( _TutorialPath + "TutorialEV3" );
						break;
					case TPlatformType.IQ:
						_current = Load( _TutorialPath + "TutorialIQ" );
						break;
					case TPlatformType.VEX:
						_current = Load( _TutorialPath + "TutorialVEX" );
						break;
				}
			}
			return _current;
		}
	}
	
	public static Tutorial[] Load( string path )
	{
		try
		{
			var rszContent = Resources.Load<TextAsset>( path );
			// The XML root element must be named VirtualWorldTutorials for the array to
			// deserialize.
			var serializer = new XmlSerializer( typeof( Tutorial[] ), new XmlRootAttribute( "VirtualWorldTutorials" ) );
			using( var reader = new StringReader( rszContent.text ) )
			{
				return serializer.Deserialize( reader ) as Tutorial[];
			}
		}
		catch( Exception ex )
		{
			Debug.LogException( ex );
		}
		return new Tutorial[ 0 ];
	}
	
}
