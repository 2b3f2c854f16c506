using UnityEngine;

/// <summary>
/// Sits on the player's bus. In a frame where video is set (the continue after a rewarded video),
/// the bus goes back to the respawn point that ChkPointScript stores.
/// </summary>
public class RsetScript : MonoBehaviour
{
	public static Vector3 chkPointP;
	public static Quaternion chkPointR;
	public static bool video;

	void Start ()
	{
		// The statics outlive a level, so each level starts from the bus's own place.
		chkPointP = transform.position;
		chkPointR = transform.localRotation;
	}

	void Update ()
	{
		if (video) {
			transform.position = chkPointP;
			transform.localRotation = chkPointR;
		}
	}
}
