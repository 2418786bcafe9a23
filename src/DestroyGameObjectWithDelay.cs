/*
 * Destroys its GameObject delay seconds after Start runs.
 */
using UnityEngine;

public class DestroyGameObjectWithDelay : MonoBehaviour
{
	public float delay;

  private void Start()
  {
    Destroy(this.gameObject, delay);
  }
}
