/*
 * Each frame, if a target is set, eases this object's rotation toward facing it, at a rate scaled
 * by sensitivity.
 */
using UnityEngine;

public class targetToLookAt : MonoBehaviour {
	public GameObject target;
	public float sensitivity = 0.6f;
	
	public void Update(){
		if(target){
			transform.rotation = Quaternion.Lerp(transform.rotation, 
				Quaternion.LookRotation(target.transform.position - transform.position),
				Time.deltaTime * sensitivity);
		}
	}
	
}
