// Stand-in for NGUI's UIImageButton: a sprite button that can be switched off (a locked button).
using UnityEngine;

public class UIImageButton : MonoBehaviour {
	public bool isEnabled = true;
}
