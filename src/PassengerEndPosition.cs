using UnityEngine;

public class PassengerEndPosition : MonoBehaviour
{
	public GameObject cha;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.GetComponent<Collider> ().tag.Equals ("passengers")) {
			ParkingPositionScript.PassengerCount++;
			FinalPositionScript.PassengerCount++;
			other.gameObject.SetActive (false);
		}
	}
}
