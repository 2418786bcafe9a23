/*
 * On its first collision, spawns explosionPrefab at the first contact point, with its up axis
 * along the contact normal, then destroys the missile.
 */
using UnityEngine;

public class TestYourselfMissile : MonoBehaviour {
	
	public GameObject explosionPrefab;
	
    public void OnCollisionEnter(Collision collision)
    {
       ContactPoint contact = collision.contacts[0];
       Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
       Vector3 pos = contact.point;
		Instantiate(explosionPrefab, pos, rot);
       Destroy(gameObject);

    }
}
