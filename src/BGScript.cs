/*
 * Tap plays the sound on the object named buttonclick, switches sound0 off and sound1 on, and
 * hides the BG and btn objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGScript : MonoBehaviour {

    public Image Bg;
    public GameObject BG;
    public GameObject btn;
    public static bool BGG = false;
    public GameObject sound0 ;
    public GameObject sound1 ;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void Tap()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        sound0.SetActive(false);
        sound1.SetActive(true);
        BG.SetActive(false);
        btn.SetActive(false);
    }

}
