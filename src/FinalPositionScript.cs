/*
 * Runs the final stop of a level. While a collider tagged Player stays inside this trigger, a UI
 * image fills over about one second of game time. Then every bus in Buses is snapped onto this
 * transform and made kinematic, the view switches to the parking camera, and passengers are
 * released 1.5 seconds later. When PassengerCount reaches three (the passenger end trigger raises
 * it), the level-complete chain in GameplayScript starts, one time only.
 */
using UnityEngine;
using SWS;
using UnityEngine.UI;

public class FinalPositionScript : MonoBehaviour
{

	private bool isInParkingPosition;

	private bool isReadyTostartParking;

	public Image parkingImage;

	public GameObject MainCamera;

	public GameObject ParkingCamera;

	public GameObject[] Buses;

	/// <summary>
	/// Static, so it is shared across instances and reset to 0 in Start; only the exact value 3
	/// triggers completion.
	/// </summary>
	public static int PassengerCount;

	private bool isPassengerIsInTheBus;

	public GameObject Characters;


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
		// fillAmount grows by deltaTime per frame, so from 0 it reaches 1 after about one second;
		// isReadyTostartParking blocks both branches once parking has run.
		if (isInParkingPosition && parkingImage.fillAmount < 1.0f && !isReadyTostartParking) {
			parkingImage.fillAmount += Time.deltaTime;
		} else if (isInParkingPosition && !isReadyTostartParking) {
			ActivateParking ();
		}

		if (PassengerCount == 3 && !isPassengerIsInTheBus) {
			DriveBusAgain ();
		}
	}

	void DriveBusAgain ()
	{
		// Set before the call so the Update check cannot fire again on later frames.
		isPassengerIsInTheBus = true;

		FindObjectOfType<GameplayScript>().GameCompleteforAdsCalling();
	}

	void ActivateParking ()
	{
		parkingImage.fillAmount = 0;
		isReadyTostartParking = true;
		foreach (GameObject bus in Buses) {

			// Only x and z come from this spot; each bus keeps its own height.
			bus.transform.position = new Vector3 (transform.position.x, bus.transform.position.y, transform.position.z);
			bus.transform.rotation = transform.rotation;
			bus.GetComponent<Rigidbody> ().isKinematic = true;
		}
		MainCamera.SetActive (false);
		ParkingCamera.SetActive (true);

		transform.GetChild (0).gameObject.SetActive (false);

		// Invoke looks the method up by name, so renaming DoorOpenButtonClicked would silently
		// stop the passengers.
		Invoke( "DoorOpenButtonClicked", 1.5f);
	}


	public void DoorOpenButtonClicked ()
	{
		Characters.SetActive (true);


		// The child named Characters must have at least three children, each with a splineMove and
		// an Animator.
		GameObject cha = transform.Find ("Characters").gameObject;

		cha.transform.GetChild (0).GetComponent<SWS.splineMove> ().enabled = true;
		cha.transform.GetChild (1).GetComponent<SWS.splineMove> ().enabled = true;
		cha.transform.GetChild (2).GetComponent<SWS.splineMove> ().enabled = true;

		cha.transform.GetChild (0).GetComponent<Animator> ().SetBool ("walk", true);
		cha.transform.GetChild (1).GetComponent<Animator> ().SetBool ("walk", true);
		cha.transform.GetChild (2).GetComponent<Animator> ().SetBool ("walk", true);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.GetComponent<Collider> ().tag.Equals ("Player")) {
			isInParkingPosition = true;
			parkingImage.gameObject.SetActive (true);
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.GetComponent<Collider> ().tag.Equals ("Player")) {
			isInParkingPosition = false;
			parkingImage.fillAmount = 0;
			parkingImage.gameObject.SetActive (false);
		}
	}
}
