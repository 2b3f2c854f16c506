// Stand-in for Unity's sample assets, not their code: virtual input axes and buttons that the host
// sets, and the Ball that BallUserControl drives, moved through its transform.
using System.Collections.Generic;
using UnityEngine;

namespace UnitySampleAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		static readonly HashSet<string> buttons = new HashSet<string> ();

		public static float GetAxis (string name)
		{
			return axes.TryGetValue (name, out var value) ? value : 0f;
		}

		public static bool GetButton (string name)
		{
			return buttons.Contains (name);
		}

		public static void SetAxis (string name, float value)
		{
			axes [name] = value;
		}

		public static void SetButton (string name, bool down)
		{
			if (down) {
				buttons.Add (name);
			} else {
				buttons.Remove (name);
			}
		}
	}
}

namespace UnitySampleAssets.Vehicles.Ball
{
	public class Ball : MonoBehaviour
	{
		public float movePower = 5f;
		public float jumpPower = 2f;

		public void Move (Vector3 moveDirection, bool jump)
		{
			transform.position = transform.position + moveDirection * movePower * Time.deltaTime;
			if (jump) {
				transform.position = transform.position + Vector3.up * jumpPower;
			}
		}
	}
}
