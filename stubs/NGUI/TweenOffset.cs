// Stand-in for NGUI's TweenOffset: moves the relative offset of the UIAnchor on its object.
using UnityEngine;

public class TweenOffset : UITweener {
	public Vector2 from = Vector2.zero;
	public Vector2 to = Vector2.zero;

	protected override void OnUpdate(float factor) {
		UIAnchor anchor = GetComponent<UIAnchor>();
		if (anchor != null) {
			anchor.relativeOffset = new Vector2(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor));
		}
	}
}
