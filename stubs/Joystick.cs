// Stand-in for Unity's mobile standard asset Joystick: where the finger on the stick is, from -1 to 1 on each axis.
using UnityEngine;

public class Joystick : MonoBehaviour {
	public Vector2 position = Vector2.zero;

	bool mFingerDown;

	public bool IsFingerDown() {
		return mFingerDown;
	}

	// The host's `stick` command.
	public void Touch(Vector2 position) {
		this.position = new Vector2(Mathf.Clamp(position.x, -1f, 1f), Mathf.Clamp(position.y, -1f, 1f));
		mFingerDown = true;
	}

	public void Lift() {
		position = Vector2.zero;
		mFingerDown = false;
	}
}
