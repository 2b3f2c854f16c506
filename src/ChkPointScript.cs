/*
 * When an object tagged Player enters this trigger, its position and rotation are stored in
 * RsetScript's static checkpoint fields and chkp is deactivated.
 */
using UnityEngine;

public class ChkPointScript : MonoBehaviour {
 
    public GameObject chkp;

	void Start () {
	}
	
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag =="Player")
        {
            RsetScript.chkPointP = transform.position;
            RsetScript.chkPointR = transform.localRotation;
            chkp.SetActive(false);
            print(transform.position);
        }
       

    }
}
