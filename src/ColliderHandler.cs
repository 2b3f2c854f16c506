/*
 * Any collider tagged Player entering this trigger reports a failure to the scene's
 * GameplayScript.
 */
using UnityEngine;

public class ColliderHandler : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void OnTriggerEnter(Collider other) {
		if(!other.GetComponent<Collider> ().tag.Equals("Player"))
			return;

        FindObjectOfType<GameplayScript>().GameFailforAdsCalling();
	}
}
