/*
 * Launches missiles from the player toward a chosen target and flies each one every frame. Two
 * lists are kept in step: CreateMissile adds an entry to both, and Update removes from both at the
 * same index. A missile moves speed × deltaTime each frame toward its target's current position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Launches missiles from the player and flies each one at its target until it hits.
/// </summary>
public class MissileManager : MonoBehaviour {
	
	private static MissileManager instance;
	public static MissileManager Instance {
		get { return instance; }
	}
	
	public GameObject missilePrefab;
	public float speed = 300f;
	
	// missiles[i] flies at targets[i].
	List<GameObject> missiles = new List<GameObject>();
	List<GameObject> targets = new List<GameObject>();
	
	void Awake() {
		// The static instance is whichever MissileManager woke last.
		instance = this;
	}
	
	public void CreateMissile(GameObject target) {
		Transform player = Player.Instance.transform;
		GameObject missile = Instantiate(missilePrefab, player.position, player.rotation) as GameObject;
		missile.transform.LookAt(target.transform);
		missiles.Add(missile);
		targets.Add(target);
	}
	
	void Update() {
		// Iterating backwards lets RemoveAt drop entries without skipping the next one.
		for (int i = missiles.Count - 1; i >= 0; i--) {
			GameObject missile = missiles[i];
			GameObject target = targets[i];
			
			// This test also catches destroyed objects; a missile that loses its target is removed
			// too.
			if (!missile || !target) {
				if (missile)
					Destroy(missile);
				missiles.RemoveAt(i);
				targets.RemoveAt(i);
				continue;
			}
			
			float step = speed * Time.deltaTime;
			Vector3 toTarget = target.transform.position - missile.transform.position;
			missile.transform.LookAt(target.transform);
			
			// With speed 300 and a deltaTime of 0.02, the step is 6, so a target 6 or fewer units
			// away counts as hit and is never overshot.
			if (toTarget.magnitude <= step) {
				missiles.RemoveAt(i);
				targets.RemoveAt(i);
				Destroy(missile);
				target.GetComponent<Enemy>().Destroy();
			}
			else {
				missile.transform.position += toTarget.normalized * step;
			}
		}
	}
}
