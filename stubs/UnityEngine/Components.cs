// Stand-in for the Unity engine: the plain components that the scripts hold (cameras, canvas,
// animator, audio, colliders) and the UI's Text and Toggle. Nothing is drawn or heard; an
// AudioSource only keeps whether it was played.
namespace UnityEngine
{
	public class Camera : Behaviour { }

	public class Canvas : Behaviour
	{
		public int targetDisplay;
	}

	public class Animator : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void PlayOneShot (AudioClip clip) { isPlaying = true; }
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}
