/*
 * Exposes parameterless methods that switch this object on or off through NGUITools.SetActive.
 */
using UnityEngine;

public class EnableDisable : MonoBehaviour
{
	public void Enable()
	{
		NGUITools.SetActive(gameObject, true );
	}
	
	public void Disable()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
