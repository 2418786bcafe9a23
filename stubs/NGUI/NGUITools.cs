// Stand-in for NGUI's NGUITools: activating an object, giving a widget a collider and playing interface sounds.
using UnityEngine;

public static class NGUITools {
	// Sets go's own state only; what lies under it follows through activeInHierarchy.
	public static void SetActive(GameObject go, bool state) {
		go.SetActive(state);
	}

	// A widget's size is its transform's scale, so in local space its collider is a unit box.
	public static void AddWidgetCollider(GameObject go) {
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) {
			box = go.AddComponent<BoxCollider>();
		}
		box.isTrigger = true;
		box.size = Vector3.one;
	}

	public static void PlaySound(AudioClip clip) {
		if (clip == null) {
			return;
		}
		GameObject go = GameObject.Find("NGUI Sound");
		if (go == null) {
			go = new GameObject("NGUI Sound");
		}
		AudioSource source = go.GetComponent<AudioSource>();
		if (source == null) {
			source = go.AddComponent<AudioSource>();
		}
		source.PlayOneShot(clip);
	}
}
