/*
 * Handles the mid-level parking stop. While a collider tagged Player stays in this trigger, a UI
 * image fills for about one second. Then every bus is aligned to this transform and frozen, the
 * parking camera takes over and the gate button appears. The button sends three passengers walking
 * along their splines. When PassengerCount reaches three, after three more seconds the main camera
 * returns, the buses get physics back, the final position for the saved bus is enabled, and this
 * object destroys itself.
 */
using UnityEngine;
using SWS;
using UnityEngine.UI;

public class ParkingPositionScript : MonoBehaviour
{

	private bool isInParkingPosition;

	private bool isReadyTostartParking;

	public Image parkingImage;

	public GameObject MainCamera;

	public GameObject ParkingCamera;

	public GameObject[] Buses;

	public GameObject Characters;
	public GameObject OpenGateButton;


	/// <summary>
	/// Static counter, reset in Start and raised by the passenger end trigger; only the exact value
	/// 3 moves on.
	/// </summary>
	public static int PassengerCount;

	private bool isPassengerIsInTheBus;


	public GameObject bus1FinalPosition;

	public GameObject bus2FinalPosition;

	public GameObject bus3FinalPosition;

	public GameObject bus4FinalPosition;

	public GameObject bus5FinalPosition;

	// Use this for initialization
	void Start ()
	{
		PassengerCount = 0;
		isPassengerIsInTheBus = false;
		isInParkingPosition = false;
		isReadyTostartParking = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The fill starts at 0 and leaving the trigger resets it, so the player must stay inside
		// for a full second; once parking starts, neither branch runs again.
		if (isInParkingPosition && parkingImage.fillAmount < 1.0f && !isReadyTostartParking) {
			parkingImage.fillAmount += Time.deltaTime;
		} else if (isInParkingPosition && !isReadyTostartParking) {
			ActivateParking ();
		}

		if (PassengerCount == 3 && !isPassengerIsInTheBus) {
			closegateanim ();
		}
	}

	void closegateanim ()
	{
		// Set at once, so Update schedules DriveBusAgain only one time even though it runs 3
		// seconds later.
		isPassengerIsInTheBus = true;
		Invoke ("DriveBusAgain", 3f);
	}

	void DriveBusAgain ()
	{
		MainCamera.SetActive (true);
		ParkingCamera.SetActive (false);

		foreach (GameObject bus in Buses) {
			bus.GetComponent<Rigidbody> ().isKinematic = false;

		}

		// Uses the same 1 to 5 mapping as GameplayScript; any other value enables no final
		// position.
		int currentBus = PlayerPrefs.GetInt ("SelectedBus", 1);
		if (currentBus == 1) {
			bus1FinalPosition.SetActive (true);
		} else if (currentBus == 2) {
			bus2FinalPosition.SetActive (true);
		} else if (currentBus == 3) {
			bus3FinalPosition.SetActive (true);
		}  else if (currentBus == 4) {
			bus4FinalPosition.SetActive (true);
		} else if (currentBus == 5) {
			bus5FinalPosition.SetActive (true);
		}
		// Destroying this object also ends its Update, so the passenger check cannot run again.
		Destroy (gameObject);
	}

	void ActivateParking ()
	{
		parkingImage.fillAmount = 0;
		isReadyTostartParking = true;
		foreach (GameObject bus in Buses) {

			// Only x and z come from the spot; each bus keeps its own height.
			bus.transform.position = new Vector3 (transform.position.x, bus.transform.position.y, transform.position.z);
			bus.transform.rotation = transform.rotation;
			bus.GetComponent<Rigidbody> ().isKinematic = true;
		}
		MainCamera.SetActive (false);
		ParkingCamera.SetActive (true);
		OpenGateButton.SetActive (true);
		// Child order matters: the object at index 0 is the one hidden here.
		transform.GetChild (0).gameObject.SetActive (false);
	}


	public void DoorOpenButtonClicked ()
	{
		// Children 0 to 2 of Characters must each carry a splineMove and an Animator.
		GameObject cha = transform.Find ("Characters").gameObject;

		print ("vv");
		cha.transform.GetChild (0).GetComponent<SWS.splineMove> ().enabled = true;
		cha.transform.GetChild (1).GetComponent<SWS.splineMove> ().enabled = true;
		cha.transform.GetChild (2).GetComponent<SWS.splineMove> ().enabled = true;

		cha.transform.GetChild (0).GetComponent<Animator> ().SetBool ("walk", true);
		cha.transform.GetChild (1).GetComponent<Animator> ().SetBool ("walk", true);
		cha.transform.GetChild (2).GetComponent<Animator> ().SetBool ("walk", true);
		OpenGateButton.SetActive (false);
		parkingImage.gameObject.SetActive (false);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.GetComponent<Collider> ().tag.Equals ("Player")) {
			isInParkingPosition = true;
			parkingImage.gameObject.SetActive (true);
			print ("Enter" + isInParkingPosition);
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.GetComponent<Collider> ().tag.Equals ("Player")) {
			isInParkingPosition = false;
			// Resets progress so that a later entry starts the fill from 0.
			parkingImage.fillAmount = 0;
			parkingImage.gameObject.SetActive (false);
			print ("exit" + isInParkingPosition);
		}
	}
}
