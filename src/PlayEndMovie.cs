/*
 * Plays the ending movie on this object's GUITexture, with its audio, at full listener volume. It
 * returns to the Main scene when playback stops or half a second before the clip's length has
 * passed since the level loaded. The Skip button or Space returns to Main at once.
 */
using UnityEngine;
public class PlayEndMovie : MonoBehaviour {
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
        // Time.timeSinceLevelLoad stands in for the playback position, because the movie starts in
        // Start right after the scene loads.
        if (MovieToPlay.isPlaying == false || Time.timeSinceLevelLoad > MovieToPlay.duration-0.5)
        {
            Application.LoadLevel("Main");
        }
    } 

    void OnGUI()
    {
        if(GUI.Button(btnSkipRect, "Skip", BtnStyle) || Event.current.keyCode==KeyCode.Space)
        {
            Application.LoadLevel("Main");
        }
    }
}
