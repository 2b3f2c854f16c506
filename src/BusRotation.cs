/*
 * Spins this object about its local x-axis at speed degrees per second.
 */
using UnityEngine;

public class BusRotation : MonoBehaviour {
    public int speed =500;

	void Start () {
	
	}
	
	void Update () {
        transform.Rotate(Vector3.right * Time.deltaTime * speed);
	}


}
