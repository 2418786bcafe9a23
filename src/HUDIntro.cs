/*
 * Plays an intro sequence of plane, cockpit and scene. Start shows the plane and plays this
 * object's default animation. SwitchModel swaps the plane for the cockpit, and ActivateScene hides
 * the cockpit and the animation camera and enables every listed object.
 */
using UnityEngine;
using System.Collections;

public class HUDIntro : MonoBehaviour {

	public GameObject plane, cockpit, animCam;
	public GameObject[] objectToSetActive;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(PlayAnimation());
		
		
	}
	
	IEnumerator PlayAnimation(){
		// Waits 0.1 s before showing the plane. Rewind makes each run start from the first frame.
		yield return new WaitForSeconds(0.1f);
			plane.SetActive(true);
			animation.Rewind();
			animation.Play();
	}
	public void SwitchModel(){
		plane.SetActive(false);
		cockpit.SetActive(true);
	}
	public void ActivateScene(){
		cockpit.SetActive(false);
		animCam.SetActive(false);
		
		foreach(GameObject go in objectToSetActive){
			go.SetActive(true);
		}
		
	}
}
