// Stand-in for the fracturing asset's FracturedObject: the pieces of a broken model, as its children.
using UnityEngine;

public class FracturedObject : MonoBehaviour {
	// Pushes each piece's Rigidbody straight away from position.
	public void Explode(Vector3 position, float force) {
		foreach (Transform child in transform) {
			Rigidbody body = child.GetComponent<Rigidbody>();
			if (body != null) {
				body.velocity += (child.position - position).normalized * force;
			}
		}
	}
}
