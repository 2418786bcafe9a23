// Stand-in for NGUI's UIStretch: keeps the size of its object as a fraction of the screen.
using UnityEngine;

public class UIStretch : MonoBehaviour {
	// A field, so a caller can set one axis (relativeSize.y).
	public Vector2 relativeSize = Vector2.one;
}
