/*
 * Plays the intro movie with its audio, then loads PalmIsland2.0 once it ends, 0.2 s before its
 * length, or on Skip or Space. Each exit first sends the intro achievement to the session. Having
 * that achievement is what makes MainGUI skip this scene on later plays.
 */
using UnityEngine;
public class PlayIntroMovie : MonoBehaviour {
    public Rect btnSkipRect;
    public GUIStyle BtnStyle;
	public MovieTexture MovieToPlay;
	void Start () {
		guiTexture.texture = MovieToPlay;
		MovieToPlay.Play();
        GetComponent<AudioSource>().Play();
		AudioListener.volume=1.0f;
	}

    void OnDestroy() {
        Options.enableSound = Options.enableSound;
    }

    void Update()
    {
        if(MovieToPlay.isPlaying==false || Time.timeSinceLevelLoad>MovieToPlay.duration-0.2)
        {
            Session.current.SendAchievements(new AchievementRef("RVW-PALM-1-INTRO-1"));
            Application.LoadLevel("PalmIsland2.0");
            // Disabling the component stops Update and OnGUI, so the achievement is not sent again
            // before the scene switch completes.
            enabled=false;
        }
    } 

    void OnGUI()
    {
        if(GUI.Button(btnSkipRect, "Skip", BtnStyle) || Event.current.keyCode==KeyCode.Space)
        {
            Session.current.SendAchievements(new AchievementRef("RVW-PALM-1-INTRO-1"));
            GetComponent<AudioSource>().Stop();
            Application.LoadLevel("PalmIsland2.0");
            enabled=false;
        }
    }
}
