/*
 * Plays this object's AudioSource at Start, but only when sound is enabled and the source isn't
 * already playing.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour {

  void Start () {
    if(Options.enableSound && !GetComponent<AudioSource>().isPlaying)
      GetComponent<AudioSource>().Play();
  }
}
