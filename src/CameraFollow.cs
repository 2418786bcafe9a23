/*
 * Each frame, moves and turns the camera part of the way toward a target enemy's transform;
 * SetTarget switches targets unless the current enemy is locked on.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	
	private static CameraFollow instance;
	public static CameraFollow Instance
	{
		get { return instance; }
	}

	public GameObject target;
	private Enemy currentEnemy;
	
	public float sensitivity = 0.6f;
	
	public void Awake()
	{
		instance = this;
	}
	
	public void SetTarget(Enemy value)
	{
		if(!currentEnemy || !currentEnemy.lockedOnTarget)
		{
			currentEnemy = value;
			target = currentEnemy.gameObject;
		}
	}
	
	public void Update()
	{
		if (target)
		{
			// t is deltaTime × sensitivity: at 60 fps with 0.6, each frame closes about 1% of the
			// remaining gap.
			transform.position = Vector3.Slerp(transform.position, target.transform.position, Time.deltaTime * sensitivity);
			transform.rotation = Quaternion.Lerp(transform.rotation, target.transform.rotation, Time.deltaTime * sensitivity);
		}
	}
}
