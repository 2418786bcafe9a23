/*
 * Launches missiles at a target chosen by the caller, and exposes the last awakened instance
 * through Instance. HUDTestManager sets target before calling Fire.
 */
using UnityEngine;

public class TestYourselfMissileManager : MonoBehaviour {
	
	private static TestYourselfMissileManager instance;
	
	public Rigidbody missile;
	public Transform muzzlePoint;
	public float speed;
	public GameObject target;
	
	public static TestYourselfMissileManager Instance{
		get{
			return instance;
		}
	}
	
	public void Awake(){
		instance = this;
	}
	
	public void Fire()
    {
        // The missile starts at the muzzle, turns to face the target's position at launch, and
        // flies straight along its forward axis at speed.
        Rigidbody newMissile = (Rigidbody)Instantiate(missile, muzzlePoint.position, muzzlePoint.rotation);
        newMissile.transform.LookAt(target.transform);
		newMissile.rigidbody.velocity = newMissile.transform.forward * speed; 
    }
	
	public void Misfire(){
		
	}
}
