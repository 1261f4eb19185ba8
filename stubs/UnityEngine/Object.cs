// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members the game's scripts call, run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed;
			bool bNull = ReferenceEquals (b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static Object Instantiate (Object original) { return Host.instantiate (original, null, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Host.instantiate (original, position, rotation);
		}

		/// <summary>Destroys at the end of the frame, or t seconds later.</summary>
		public static void Destroy (Object obj, float t = 0f) { Host.destroyLater (obj, t); }

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.root.persistent = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool active = true, persistent, prefab;
		[NonSerialized] Transform ownTransform;

		/// <summary>
		/// A name left out gives "GameObject", whereas Unity's parameterless constructor names the
		/// object "New Game Object".
		/// </summary>
		public GameObject (string name = "GameObject")
		{
			this.name = name;
			ownTransform = new Transform ();
			attach (ownTransform);
			Host.objects.Add (this);
		}

		public Transform transform { get { return ownTransform; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }
		/// <summary>In the running scene: not destroyed and not set aside as a prefab.</summary>
		internal bool live { get { return !destroyed && !root.prefab; } }

		internal void attach (Component c) { c.owner = this; components.Add (c); }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			attach (c);
			return c;
		}

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Host.activeChanged (this, !was);
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default (T);
		}

		public T GetComponentInChildren<T> ()
		{
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all[0] : default (T);
		}

		/// <summary>Components of this object and its descendants that are active in the hierarchy.</summary>
		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			collect (found);
			return found.ToArray ();
		}

		void collect<T> (List<T> found)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components) if (c is T t) found.Add (t);
			foreach (Transform child in transform.children) child.gameObject.collect (found);
		}

		/// <summary>Calls the named method on every script of this object, as the physics engine does for contacts.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			// A method that no script has is passed over silently, unlike Unity, whose default
			// RequireReceiver option logs an error when nothing receives the message.
			if (!live || !activeInHierarchy) return;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour b) Host.call (b, methodName, value);
		}

		/// <summary>The active object with this name in the running scene, or null.</summary>
		public static GameObject Find (string name)
		{
			// Names are compared whole, so a name with '/' is not read as a path through the
			// hierarchy, as Unity's Find reads it.
			foreach (GameObject go in Host.objects)
				if (go.name == name && go.live && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T> (); }
		public void SendMessage (string methodName, object value = null) { owner.SendMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (this is MonoBehaviour b) Host.enabledChanged (b);
			}
		}

		public bool isActiveAndEnabled { get { return enabledField && owner.live && owner.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, onEnabled;

		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }

		/// <summary>Runs the named coroutine up to its first yield; it ends when its object goes inactive.</summary>
		public Coroutine StartCoroutine (string methodName, object value)
		{
			// An inactive object gives null with no message, unlike Unity, which logs an error
			// that the coroutine could not be started.
			if (!owner.live || !owner.activeInHierarchy) return null;
			IEnumerator routine = Host.call (this, methodName, value) as IEnumerator;
			if (routine == null) return null;
			Coroutine c = new Coroutine { owner = this, name = methodName, routine = routine };
			Host.coroutines.Add (c);
			Host.advance (c);
			return c;
		}

		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.name == methodName) c.done = true;
		}

		public void Invoke (string methodName, float time)
		{
			Host.invokes.Add (new Coroutine { owner = this, name = methodName, resumeAt = Host.now + time });
		}

		public void CancelInvoke () { Host.invokes.RemoveAll (i => (object)i.owner == this); }
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }

		/// <summary>Re-parents and keeps the world position and rotation.</summary>
		public void SetParent (Transform newParent)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add (this);
			position = pos;
			rotation = rot;
			if (was != gameObject.activeInHierarchy) Host.activeChanged (gameObject, !was);
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value.normalized : Quaternion.Inverse (parentTransform.rotation) * value.normalized; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Only direct children with the exact name are searched, and a '/' path is not followed as
		/// it is in Unity.
		/// </summary>
		public Transform FindChild (string childName)
		{
			foreach (Transform child in children) if (child.name == childName) return child;
			return null;
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation) { position = position + rotation * translation; }

		/// <summary>Turns about the object's own axes by the given degrees.</summary>
		public void Rotate (Vector3 eulerAngles) { localRotation = (localRotation * Quaternion.Euler (eulerAngles)).normalized; }

		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position); }

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
	}
}
