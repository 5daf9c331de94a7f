/*
 * Lets a hit collider return the Unit found on itself or a parent.
 */
using UnityEngine;

public class BodyCollider : MonoBehaviour{
	Unit _Unit;


	void Awake(){
		_Unit = GetComponentInParent<Unit>();
	}
	public Unit GetUnitComponent(){
		if(_Unit != null)
			return _Unit;

		Debug.Log("Unit 컴포넌트가 없음.");
		return null;
	}
}
