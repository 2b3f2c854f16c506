using UnityEngine;

public class GameFailedScript2 : MonoBehaviour
{
	public GameObject dia;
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
		if (other.GetComponent<Collider> ().tag.Equals ("Player")) {
			Time.timeScale = 0f;
			dia.SetActive (true);
		}
	}
}
