// Stand-in for the Unity engine (the host), not Unity's code: a plain object model with the members
// that the game's scripts call, so that they run outside Unity. Engine.cs drives the frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b)
		{
			return !a || !b ? !a == !b : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy (Object o)
		{
			Engine.destroyQueue.Add (o);
		}

		public static T FindObjectOfType<T> () where T : Component
		{
			return Engine.Active ().SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			return Engine.Active ().FirstOrDefault (g => g.name == name);
		}

		// Calls the method, public or not, on every script of this object that has it.
		public void SendMessage (string methodName, object value)
		{
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ()) {
				script.Call (methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, 0f);
		}

		// Runs in scaled time; a repeatRate of 0 runs once.
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Pending { script = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}

		internal void Call (string methodName, object value = null)
		{
			var method = Engine.Method (GetType (), methodName);
			if (method != null) {
				method.Invoke (this, System.Reflection.BindingFlags.DoNotWrapExceptions, null,
					method.GetParameters ().Length == 0 ? null : new [] { value }, null);
			}
		}
	}

	// World position and rotation only: a parent's transform is not composed into its children's.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		readonly List<Transform> children = new List<Transform> ();

		public Transform parent { get; private set; }

		public Quaternion localRotation {
			get { return rotation; }
			set { rotation = value; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public void Rotate (Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Transform Find (string childName)
		{
			return children.FirstOrDefault (c => c.gameObject.name == childName);
		}

		public void SetParent (Transform newParent)
		{
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
		}
	}
}
