/*
 * A collider tagged Player entering this trigger reports a failure to GameplayScript and disables
 * the VehicleCameraController on the object named Main Camera.
 */
using UnityEngine;

public class FailScript3 : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!other.GetComponent<Collider> ().tag.Equals("Player"))
			return;
		
		FindObjectOfType<GameplayScript> ().GameFailforAdsCalling ();
		GameObject.Find("Main Camera").GetComponent<EVP.VehicleCameraController> ().enabled = false;
	}
}
