/*
 * Keeps two on/off settings in PlayerPrefs as 1 or 0; both read as true until set to false.
 */
using UnityEngine;
using System.Xml.Serialization;

public static class VirtualWorldGlobalVars
{
	public static bool _ShowTutorial
	{
		get { return PlayerPrefs.GetInt( "Enable_ShowTutorial", 1 ) != 0; }
		set { PlayerPrefs.SetInt( "Enable_ShowTutorial", value ? 1 : 0 ); }
	}
	
	public static bool _ShowIntroVideo
	{
		get { return PlayerPrefs.GetInt( "Enable_ShowIntroVideo", 1 ) != 0; }
		set { PlayerPrefs.SetInt( "Enable_ShowIntroVideo", value ? 1 : 0 ); }
	}
}
