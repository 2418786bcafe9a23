using UnityEngine;

/// <summary>
/// Types mText into the label on this object a few characters a frame.
/// </summary>
public class TypewriterEffect : MonoBehaviour {
	
	public bool isWriting = false;
	public bool paused = false;
	public int charsPerFrame = 3;
	
	UILabel mLabel;
	string mTyping = "";
	int mOffset = 0;
	
	// A new text, even the same one again, starts the typing over.
	public string mText {
		get { return mTyping; }
		set {
			mTyping = value;
			mOffset = 0;
			isWriting = value != "";
		}
	}
	
	void Awake() {
		mLabel = GetComponent<UILabel>();
	}
	
	void Start() {
		if (mText == "")
			mText = mLabel.text;
	}
	
	void Update() {
		if (!isWriting || paused)
			return;
		
		mOffset = Mathf.Clamp(mOffset + charsPerFrame, 0, mTyping.Length);
		mLabel.text = mTyping.Substring(0, mOffset);
		isWriting = mOffset < mTyping.Length;
	}
	
	public void OnClick() {
		// A click before Start still shows the label's own text.
		if (mText == "")
			mText = mLabel.text;
		mLabel.text = mTyping;
		isWriting = false;
	}
	
	public void Toggle() {
		paused = !paused;
	}
}
