/*
 * Forwards this object's click to the linked TypewriterEffect's OnClick.
 */
using UnityEngine;

public class PopupClick : MonoBehaviour {
	
	public TypewriterEffect typewriterEffect;
	
	public void OnClick(){
		typewriterEffect.OnClick();
	}
}
