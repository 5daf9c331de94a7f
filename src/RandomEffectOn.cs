/*
 * Re-enables each child in turn, with a random 0.01–0.5 s pause after each, so effects under this
 * object start staggered.
 */
using UnityEngine;
using System.Collections;

public class RandomEffectOn : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine("RandomON");
	}
	
	IEnumerator RandomON() {
		
		int _Count = this.transform.childCount;
		Transform _T = transform;
		
		for(int i=0; i<_Count; ++i) {
			// Turning a child off and then on re-enables it even if it was already active.
			_T.GetChild(i).gameObject.SetActive(false);
			_T.GetChild(i).gameObject.SetActive(true);
			yield return new WaitForSeconds(Random.Range(0.01f, 0.5f));
		}
	}
}
