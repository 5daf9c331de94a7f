/*
 * Makes the tombstone's sphere trigger and icon active only for the first second after spawn.
 */
using UnityEngine;
using System.Collections;

public class TombStone : MonoBehaviour {
	
	public GameObject Icon;
	public GameObject EndEffect;
	
	SphereCollider SC;
	
	/// <summary>
	/// The collider is cached in Awake so Start can use it after its one-second wait.
	/// </summary>
	void Awake() {
		
		SC = GetComponent<SphereCollider>();
	}
	
	IEnumerator Start() {
		
		yield return new WaitForSeconds(1);
		SC.enabled = false;
		Icon.SetActive(false);
	}

}
