// Stand-in for the Unity engine (UnityEngine): assets, animation, sound, camera, particles and
// renderers. They hold their state only: nothing is drawn, heard or animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class AnimationClip : Object { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public WrapMode wrapMode;
		// The clip playing.
		public AnimationClip clip { get; private set; }

		public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;
		public void Play(string animation) => clip = clips[animation];
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		// A "One shot audio" object plays at position; a second of game time stands for the clip.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject sound = new GameObject("One shot audio");
			sound.transform.position = position;
			sound.AddComponent<AudioSource>().Play();
			Destroy(sound, 1);
		}
	}

	public class Camera : Behaviour { }

	public class ParticleEmitter : Component
	{
		// Counts what it emitted.
		public int particleCount { get; private set; }

		public void Emit() => particleCount++;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

// DemoScene names the namespace and uses nothing of it.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
