/*
 * Rescales a GUITexture's pixel inset once, on Awake, from a design resolution to the current
 * screen.
 */
using UnityEngine;

[RequireComponent (typeof(GUITexture))]
public class ResizeGuiTexture : MonoBehaviour {
	public float originalScreenWidth,originalScreenHeight;
	public Rect originalGuiTexturePixelInset;
	
	void Awake () {
		// Each axis scales by current over original size: an x of 100 designed at width 800
		// becomes 200 on a 1600-wide screen.
		guiTexture.pixelInset = new Rect(	originalGuiTexturePixelInset.x * Screen.width/originalScreenWidth,
						originalGuiTexturePixelInset.y * Screen.height/originalScreenHeight,
			originalGuiTexturePixelInset.width  * Screen.width / originalScreenWidth,
			originalGuiTexturePixelInset.height  * Screen.height / originalScreenHeight);
	}
}
