/*
 * Puts this object back into one of two scene pools after _DespawnTime seconds, each time it is
 * enabled, unless _AutoRun is off.
 */
using UnityEngine;
using System.Collections;

public class AutoDespawn : MyClass
{
	public AutoDespawnType _Type;
	public float _DespawnTime;
	public bool _AutoRun = true;
	
	void OnEnable()
	{
		if (_AutoRun)
		{
			StartCoroutine("StartDespawn");
		}
	}

	public IEnumerator StartDespawn()
	{
		yield return new WaitForSeconds(_DespawnTime);

		// Any other _Type value leaves the object active.
		if (_Type == AutoDespawnType.UIPool)
		{
			MainSceneMgr.Singleton._UIPool.Despawn(_transform);
		}
		else if (_Type == AutoDespawnType.ObjectPool)
		{
			MainSceneMgr.Singleton._Pool.Despawn(_transform);
		}
	}
}
