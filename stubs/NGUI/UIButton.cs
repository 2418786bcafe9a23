// Stand-in for NGUI's UIButton: keeps the colours its widget takes when idle, hovered and pressed.
using UnityEngine;

public class UIButton : MonoBehaviour {
	public Color defaultColor = Color.white;
	public Color hover = Color.white;
	public Color pressed = Color.white;
}
