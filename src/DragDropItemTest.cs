using UnityEngine;

/// <summary>
/// A quiz label that can be dragged under DragDropRoot and goes back to its place on release.
/// </summary>
public class DragDropItemTest : MonoBehaviour {
	
	Transform mParent;
	Vector3 mPosition;
	bool mHeld = false;
	
	// NGUI sends these even to a disabled script, so a disabled item ignores presses and drags.
	void OnPress(bool isPressed) {
		if (isPressed) {
			if (!enabled || mHeld)
				return;
			mParent = transform.parent;
			mPosition = transform.localPosition;
			transform.parent = DragDropRoot.root;
			mHeld = true;
			HUDTestManager.Instance.ShowAreas();
		}
		// A release still puts back an item that was disabled while held (a wrong drop).
		else if (mHeld) {
			mHeld = false;
			transform.parent = mParent;
			transform.localPosition = mPosition;
			HUDTestManager.Instance.HideAreas();
		}
	}
	
	void OnDrag(Vector2 delta) {
		if (enabled && mHeld) {
			transform.localPosition += new Vector3(delta.x, delta.y, 0f);
		}
	}
}
