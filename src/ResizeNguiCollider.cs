/*
 * On Awake, and whenever Execute is called, adds an NGUI widget collider to this object.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Helper/ResizeNGUICollider")]
public class ResizeNguiCollider : MonoBehaviour {
	void Awake () {
		Execute();
	}
	
	public void Execute( )
	{
		NGUITools.AddWidgetCollider(gameObject);
	}
}
