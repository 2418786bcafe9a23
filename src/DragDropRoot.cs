/*
 * Publishes this object's transform through the static root field; the last instance to run Awake
 * is the one it holds.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Drag and Drop Root")]
public class DragDropRoot : MonoBehaviour
{
	static public Transform root;

	void Awake () { root = transform; }
}
