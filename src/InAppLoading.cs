/*
 * Does nothing but destroy its own object when DestroyUI is called.
 */
using UnityEngine;

public class InAppLoading : MonoBehaviour {

	public void DestroyUI()
	{
		Destroy (gameObject);
	}
}
