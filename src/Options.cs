using UnityEngine;

public static class Options
{
	public static bool enableSound
	{
		get { return PlayerPrefs.GetInt( "Enable_Sound", 1 ) != 0; }
		// The listener's volume follows the option, so setting it to itself restores the volume after a movie.
		set
		{
			PlayerPrefs.SetInt( "Enable_Sound", value ? 1 : 0 );
			AudioListener.volume = value ? 1 : 0;
		}
	}

	public static bool enableVisualEffects
	{
		get { return PlayerPrefs.GetInt( "Enable_VisualEffects", 1 ) != 0; }
		set { PlayerPrefs.SetInt( "Enable_VisualEffects", value ? 1 : 0 ); }
	}

	/// <summary>
	/// 0 to 2, low to high.
	/// </summary>
	public static int graphicsQualityLevel
	{
		get { return QualitySettings.GetQualityLevel(); }
		set { QualitySettings.SetQualityLevel( value ); }
	}
}
