// Stand-in for NGUI's UITweener: while enabled, moves a factor between 0 and 1 on real time and applies it.
using AnimationOrTween;
using UnityEngine;

public class UITweener : MonoBehaviour {
	public float duration = 1f;
	public float factor;
	public Direction direction = Direction.Forward;

	bool mTiming;
	float mLastTime;

	public void Play() {
		PlayForward();
	}

	public void PlayForward() {
		direction = Direction.Forward;
		StartTiming();
		enabled = true;
	}

	public void Reset() {
		factor = 0f;
		StartTiming();
		OnUpdate(factor);
	}

	void Update() {
		// Real time, so a tween runs while the game is paused (timeScale 0).
		float now = Time.realtimeSinceStartup;
		float delta = mTiming ? now - mLastTime : 0f;
		StartTiming();

		float sign = direction == Direction.Reverse ? -1f : 1f;
		factor = duration > 0f ? Mathf.Clamp01(factor + sign * delta / duration) : (sign > 0f ? 1f : 0f);
		OnUpdate(factor);

		if ((sign > 0f && factor >= 1f) || (sign < 0f && factor <= 0f)) {
			enabled = false;
		}
	}

	void StartTiming() {
		mTiming = true;
		mLastTime = Time.realtimeSinceStartup;
	}

	protected virtual void OnUpdate(float factor) {
	}
}
