// Stand-in for the engine (UnityEngine): the parts an object can have. Nothing is drawn, simulated or heard;
// a sound or a movie that starts or stops is printed.
using System;

namespace UnityEngine
{
	public class Renderer : Component { public Material material; }
	public class Material : Object { public Texture mainTexture; }
	public class Animation : Behaviour { }
	public class Collider : Component { }
	public class Collision { public GameObject gameObject; }
	public class HingeJoint : Component { public Vector3 axis; }
	public class GUITexture : Component { public Texture texture; }
	public class Rigidbody : Component { public RigidbodyConstraints constraints; }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112 }

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play() { isPlaying = true; Console.WriteLine("play sound " + clip); }
		public void Stop() { isPlaying = false; Console.WriteLine("stop sound " + clip); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound " + clip + " at volume " + AudioListener.volume); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class MovieTexture : Texture
	{
		public bool loop;
		public float duration;
		public AudioClip audioClip;
		float? started;

		// Plays for duration seconds of game time unless it loops.
		public bool isPlaying { get { return started != null && (loop || Time.time - started < duration); } }

		public void Play() { started = Time.time; Console.WriteLine("play movie " + name); }
		public void Stop() { started = null; Console.WriteLine("stop movie " + name); }
	}

	public class TextAsset : Object { public string text; }
}
