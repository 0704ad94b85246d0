// Stand-in for the Unity engine (UnityEngine): physics, rendering, audio and animation components, which keep state only (sounds played are printed).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag, angularDrag, mass = 1;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Velocity changes at once here; Unity applies forces in the next physics step.
			if (mode == ForceMode.Force) force = force * (Host.fixedStep / mass);
			else if (mode == ForceMode.Impulse) force = force * (1 / mass);
			velocity = velocity + force;
		}

		public void Sleep() { velocity = Vector3.zero; }
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		private Material _material;

		public string sortingLayerName;
		public Material material { get { return _material ?? (_material = new Material()); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class ParticleSystem : Component { }

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class GUISkin : Object { }

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true until Stop; in Unity it turns false when a non-looping clip
			// ends.
			isPlaying = true;
			Debug.Log("Sound: " + (clip == null ? "none" : clip.name));
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log("Sound: " + clip.name); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("Sound: " + clip.name); }
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
	}
}
