// Stand-in for NGUI's TweenAlpha: fades the widget, or else the panel, on its object from one alpha to another.
using UnityEngine;

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 0f;

	protected override void OnUpdate(float factor) {
		float alpha = Mathf.Lerp(from, to, factor);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) {
			widget.alpha = alpha;
			return;
		}
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) {
			panel.alpha = alpha;
		}
	}
}
