// Stand-in for NGUI's UIPanel: holds the alpha that fades every widget under it.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
}
