using UnityEngine;
using PathologicalGames; // required for SpawnPool

/// <summary>
/// Example of adding an OnCreated delegate from code.
/// </summary>
public class OnCreatedDelegateExample : MonoBehaviour
{
	public string poolName = "Shapes";
	
	void Awake()
	{
		// RunMe is called with the pool once a pool named poolName is created.
		PoolManager.Pools.AddOnCreatedDelegate(poolName, RunMe);
	}

	public void RunMe(SpawnPool pool)
	{
		Debug.Log("OnCreatedDelegateExample RunMe ran for pool " + pool.poolName);
	}
}
