/*
 * On any collision, tells HUDTestManager to free this enemy's slot at once, then destroys the
 * object one second later.
 */
using UnityEngine;

public class TestYourselfTarget : MonoBehaviour {
	
	HUDTestManager hudTestManager;
	
	// Use this for initialization
	void Start () {
		hudTestManager = HUDTestManager.Instance;
	}
	
	public void OnCollisionEnter(Collision collision)
    {
		hudTestManager.RemoveEnemy(gameObject);
		Destroy(gameObject, 1f);
    }
}
