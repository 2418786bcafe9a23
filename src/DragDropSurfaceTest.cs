/*
 * Judges a drop on one target area by comparing the dropped object with its correctTarget. It
 * plays a sound and reports the result to HUDTestManager.Instance through Correct or Wrong.
 */
using UnityEngine;

public class DragDropSurfaceTest : MonoBehaviour
{
	public GameObject	correctTarget;
	public GameObject	effects;
	public AudioClip	placeSound, errorSound;
	
	HUDTestManager		hudTestManager;

	void Start()
	{
		hudTestManager = HUDTestManager.Instance;
	}
	
	void OnDrop (GameObject go)
	{
		// NGUI delivers OnDrop as a message, and Unity messages still reach disabled components,
		// so this check is what lets DisableDrag block answers.
		if ( enabled)
		{
			// Instance IDs are compared, so only that exact object counts as correct. A correct
			// label is hidden so it cannot be dropped again.
			if ( correctTarget.GetInstanceID() == go.GetInstanceID())
			{
				go.SetActive(false);
				NGUITools.PlaySound(placeSound);
				hudTestManager.Correct();
			}
			else
			{
				NGUITools.PlaySound(errorSound);
				hudTestManager.Wrong();
			}
		}
	}
}
