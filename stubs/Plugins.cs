// Stand-ins for plug-ins that the scenes use, not their code: the SWS spline mover and the EVP
// vehicle camera (only their enabled flag is used) and the AdMob demo script (prints what it shows).
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
	}
}

namespace EVP
{
	public class VehicleCameraController : MonoBehaviour
	{
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial ()
	{
		Debug.Log ("Interstitial shown");
	}
}
