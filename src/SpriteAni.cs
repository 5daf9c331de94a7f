/*
 * Flipbook loop: on each enable it hides every object in _SpriteList, then shows them one by one,
 * wrapping around every _DelayTime seconds.
 */
using UnityEngine;
using System.Collections;

public class SpriteAni : MonoBehaviour {
	public GameObject[] _SpriteList;
	public float _DelayTime;

	void Start () {
	
	}
	protected void OnEnable()
	{
		StartCoroutine("AniStart");
	}

	IEnumerator AniStart()
	{
		int _Index = 0;
		HideAllSprite();
		while(true)
		{
			_SpriteList[_Index].SetActive(true);

			int _BeforeIndex = _Index - 1;
			// On index 0 the previous entry is the last one, so the wrap hides the final sprite.
			if(_BeforeIndex < 0) _BeforeIndex = _SpriteList.Length - 1;
			_SpriteList[_BeforeIndex].SetActive(false);
			_Index++;
			_Index %= _SpriteList.Length;
		yield return new WaitForSeconds (_DelayTime);
		}
	}

	void HideAllSprite()
	{
		for(int i = 0; i < _SpriteList.Length; i++)
		 {
		 	_SpriteList[i].SetActive(false);
		 }
	}
}
