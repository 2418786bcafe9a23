// Stand-in for NGUI's UIAnchor: keeps the screen side its object is anchored to and the offset from it.
using UnityEngine;

public class UIAnchor : MonoBehaviour {
	public enum Side {
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center
	}

	public Side side = Side.Center;
	// Fractions of the screen's width and height.
	public Vector2 relativeOffset = Vector2.zero;
}
