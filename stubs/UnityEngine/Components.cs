// Stand-in for Unity's built-in components, not Unity's code: they hold the state that the scripts
// set and read; nothing is rendered, played or simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.TryGetValue (name, out var value) && value;
		}
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get { return Engine.Active ().Where (g => g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c && c.enabled); }
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1f;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
