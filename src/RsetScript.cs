using UnityEngine;

public class RsetScript : MonoBehaviour
{
	public static Vector3 chkPointP;
	public static Quaternion chkPointR;
	public static bool video;
}
