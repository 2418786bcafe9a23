/*
 * Flies an object from joystick input. Update turns the stick position into smoothed pitch, roll
 * and yaw values. It writes pitch and roll straight into the local Euler angles as capped tilts,
 * then moves forward by speed. FixedUpdate reads the yaw that Update stored and applies it as a
 * rotation about the y axis, so only yaw builds up over time.
 */
using UnityEngine;

public class SpaceFlightScript : MonoBehaviour {
	public GameObject flyer;
	public float throttleDelta = 1.0f;
	public float decelerateConst;
	public float accelerateConst = 10;
	public float smoothRotation = 1.5f;
	public int speedConst = 250;
	public int throttleConst = 30;
	public float maxSpeed = 100;

	public float liftConst;
	public float dragConst;
	public float gravityConst = 9.8f;

	public int rotationConst = 100;
	public int pitchConst = 200;
	public int rollConst = 60;
	public int yawConst = 100;
	public bool lockedConst;

	public float pitchDelta = 1.05f;
	public float rollDelta = 1.05f;
	public float yawDelta = 1.05f;

	private float trueSmooth;
	private float truePitch, trueRoll, trueYaw;
	private float thrust;
	private float trueLift, trueThrust, trueDrag, trueGrav;
	public float speed;
	public float speedBoost;
	private Vector3 positionVector;
	public Joystick controlJoystick;

	// Use this for initialization
	void Start () {
	flyer.rigidbody.drag = 1;
	
	// With lockedConst set, the single rotationConst overrides all three axis gains.
	if(lockedConst) {
	pitchConst = rotationConst;
	rollConst = rotationConst;
	yawConst = rotationConst;
		}
	}
	
	// Update is called once per frame
	void Update () {
		/*************
		 * PLANE TURNING
		 * ***********/
		float TruePitch = controlJoystick.position.y * pitchConst;
		// Stick x drives both roll and yaw, so banking also turns the craft.
		float TrueRoll = controlJoystick.position.x * rollConst;
		float TrueYaw = controlJoystick.position.x * yawConst;
		
		TruePitch = TruePitch * pitchDelta * Time.deltaTime;
		// Roll's sign is inverted relative to yaw's.
		TrueRoll = TrueRoll * -rollDelta * Time.deltaTime;
		TrueYaw = TrueYaw * yawDelta * Time.deltaTime;
		
		// trueSmooth eases toward smoothRotation and sets how fast the axis values below follow
		// their targets.
		trueSmooth = Mathf.Lerp(trueSmooth, smoothRotation, 5 * Time.deltaTime);
		float turnSmooth = Mathf.Lerp(trueSmooth, smoothRotation * 2, 5 * Time.deltaTime);
		
		// Yaw  
		trueYaw = Mathf.Lerp(trueYaw, TrueYaw, trueSmooth * Time.deltaTime);

		// Pitch & Roll 
		truePitch = Mathf.Lerp(truePitch, TruePitch, trueSmooth * 0.75f * Time.deltaTime);
		trueRoll = Mathf.Lerp(trueRoll, TrueRoll, trueSmooth * Time.deltaTime);
		
		// Pitch rotation fix 
		float truePitchIndicator = -truePitch * 75;
		truePitchIndicator = Mathf.Clamp(truePitchIndicator, -75, 75);
		Vector3 rotationPitchFix = transform.localEulerAngles;
		transform.localEulerAngles = new Vector3(truePitchIndicator, rotationPitchFix.y, rotationPitchFix.z);
		
		// Roll rotation fix  
		float trueRollIndicator = trueRoll * 55;
		trueRollIndicator = Mathf.Clamp(trueRollIndicator, -55, 55);
		// The angles are read again so the pitch just written is kept.
		rotationPitchFix = transform.localEulerAngles;
		transform.localEulerAngles = new Vector3(rotationPitchFix.x, rotationPitchFix.y, trueRollIndicator); 
	
		/*************
		 * PLANE MOVEMENT
		 * ***********/

		positionVector = Vector3.forward * speed * Time.deltaTime;
		transform.Translate(positionVector);
	}
	
	void FixedUpdate() {
		transform.Rotate(0, trueYaw, 0);
		}
	
}
