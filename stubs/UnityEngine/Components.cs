// Stand-in for the Unity engine's built-in components and services that the scripts use:
// physics bodies and contacts (no physics engine), animation, audio, rendering, particles,
// Debug, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		/// <summary>The sums of the forces and torques given so far.</summary>
		[NonSerialized] public Vector3 force, torque;
		[NonSerialized] bool sleeping;

		public void AddForce (Vector3 f) { force = force + f; sleeping = false; }
		public void AddForce (float x, float y, float z) { AddForce (new Vector3 (x, y, z)); }
		public void AddRelativeForce (Vector3 f) { AddForce (transform.rotation * f); }
		public void AddForceAtPosition (Vector3 f, Vector3 position) { AddForce (f); }
		public void AddTorque (Vector3 t) { torque = torque + t; sleeping = false; }
		public void Sleep () { sleeping = true; }
		public bool IsSleeping () { return sleeping; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>How far from its position a ray still hits it.</summary>
		public float radius = 0.5f;
	}

	/// <summary>A contact as the host reports it with SendMessage("OnCollisionEnter", collision).</summary>
	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;

		public Collision (GameObject other)
		{
			gameObject = other;
			collider = other.GetComponent<Collider> ();
		}

		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest active collider whose position lies on the ray within its radius; not one the ray starts in.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit ();
			Vector3 d = direction.normalized;
			foreach (GameObject go in Host.objects) {
				Collider c = go.GetComponent<Collider> ();
				if (c == null || !c.enabled || !go.live || !go.activeInHierarchy) continue;
				Vector3 to = go.transform.position - origin;
				float along = to.x * d.x + to.y * d.y + to.z * d.z;
				if (to.magnitude <= c.radius || along < 0 || along > maxDistance) continue;
				if ((to - d * along).magnitude <= c.radius && (hit.collider == null || along < hit.distance)) {
					hit.collider = c;
					hit.distance = along;
				}
			}
			return hit.collider != null;
		}
	}

	public class AnimationState
	{
		public int layer;
		public float weight = 1f;
	}

	public class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		/// <summary>The clip last played or cross-faded to; null once stopped.</summary>
		[NonSerialized] public string playing;

		public AnimationState this[string clip]
		{
			get {
				if (!states.ContainsKey (clip)) states[clip] = new AnimationState ();
				return states[clip];
			}
		}

		public bool isPlaying { get { return playing != null; } }
		public bool Play (string clip) { playing = clip; return true; }
		public void CrossFade (string clip) { playing = clip; }
		public void Stop () { playing = null; }
	}

	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public float speed = 1f;

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { return bools.TryGetValue (name, out bool v) && v; }
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>The clips played while the listener was not paused.</summary>
		[NonSerialized] public List<AudioClip> played = new List<AudioClip> ();

		public void PlayOneShot (AudioClip clip) { if (!AudioListener.pause) played.Add (clip); }
		public void Stop () { }
	}

	public class Camera : Behaviour { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { }
	}

	public class Material
	{
		public Texture mainTexture;
		public Color color = Color.white;

		internal Material copy () { return (Material)MemberwiseClone (); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>This renderer's own material.</summary>
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public class RectTransform : Component { }

	public static class Debug
	{
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) ? (int)v : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue (key, out object v) ? (string)v : defaultValue; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A text file shipped in the Resources folder beside the build, or null.</summary>
		public static T Load<T> (string path) where T : Object
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists (file) ? new TextAsset { name = path, text = File.ReadAllText (file) } as T : null;
		}
	}
}
