/*
 * Back opens MainMenu; choosing an environment stores its index in GameConstants, then opens
 * BusSelection.
 */
using UnityEngine;

public class EnvironmentHandler : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void BackButtonClicked()
	{
		Application.LoadLevel("MainMenu");
	}

	public void EnvironmentButtonClicked(int index)
	{
		GameConstants.enviormentNo = index;
		Application.LoadLevel("BusSelection");
	}
}
