using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour {

	private Transform _HitObj;

	void Awake()
	{
		_HitObj = transform.FindChild("Hit");
	}

	/// <summary>
	/// Copies the weapon's hit area position and scale onto the unit's own hit object.
	/// </summary>
	public void SetHitTrigger(Unit MyUnit)
	{
		BodyCollider _BodyCollider = MyUnit.GetComponentInChildren<BodyCollider>();	// 몸체 충돌체크를 해주는 Script이다.

		 // Units without a BodyCollider keep their current hit area.
		 if(_BodyCollider == null)		return;


		// 무기에 부착된 Hit Object는 MyUnit에 부착된 포인터를 가지게 된다. 에러가 발생하기 쉬우니 절대 깜빡하고 BodyCollider.cs에서
		// 해당 부분의 코드를 지우지 말 것.
		_HitObj.parent = MyUnit._Collider;
		MyUnit._HitObj.position = _HitObj.position;
		MyUnit._HitObj.localScale = _HitObj.localScale;
		_HitObj.parent = transform;

		_HitObj.gameObject.SetActive(false);

		
		StartCoroutine( "SetTrigger", MyUnit );
	}

	IEnumerator SetTrigger(Unit MyUnit)
	{

		yield return new WaitForSeconds(1.0f);
	}
}
