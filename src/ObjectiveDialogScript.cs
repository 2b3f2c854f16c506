/*
 * Controls the level objective dialog: Start hides the gameplay buttons, and OK closes the
 * dialog's animators, shows the buttons, starts the level timer and disables the dialog half a
 * second later.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour
{

	public GameObject ObjectiveDialog;

	public GameObject[] Objanim;

	// Use this for initialization
	void Start ()
	{
		FindObjectOfType<GameplayScript> ().HideGameButtons ();
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void ShowObjectiveDialog ()
	{
		ObjectiveDialog.SetActive (true);
	}

	public void HideObjectiveDialog ()
	{
		ObjectiveDialog.SetActive (false);
	}

	public void OkButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		foreach (GameObject g in Objanim) {
			g.GetComponent<Animator> ().SetBool ("Close", true);
		}

		FindObjectOfType<GameplayScript> ().ShowGameButtons ();
		GameplayScript.isGameStarted = true;
		// The delay lets the Close animation play before the object is disabled.
		Invoke ("HideObjectiveDialog", 0.5f);
	}
}
