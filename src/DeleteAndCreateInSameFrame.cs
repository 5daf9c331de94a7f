using System.Collections;
using UnityEngine;

using PathologicalGames;

/// <summary>
/// This script demonstrates the duplicate key scenario of creating a new pool and destorying it in the same frame.
/// If the pool were a prefab with PoolManager script and .autoCreatePools, then when destroyed and recreated all in the
/// same frame it would cause a duplicate key error. Disabling .autoCreatePools or doing the creation/destruction on different
/// frames would resolve that issue.
/// </summary>
public class DeleteAndCreateInSameFrame : MonoBehaviour
{
	/// <summary>
	/// Pool prefab that is instantiated twice per cycle, so it should not share a name with any
	/// other pool.
	/// </summary>
	public SpawnPool poolPrefab;
	
	// Use this for initialization
	void Start()
	{
		StartCoroutine(DoIt());
	}

	IEnumerator DoIt()
	{
		while (true)
		{
			SpawnPool pool = Instantiate(poolPrefab) as SpawnPool;
			yield return new WaitForSeconds(2f);

			// The pool is destroyed by name and a replacement is instantiated in the same frame,
			// the case the class summary describes.
			PoolManager.Pools.Destroy(pool.poolName);
			pool = Instantiate(poolPrefab) as SpawnPool;
			yield return new WaitForSeconds(2f);
			
			// Clears every pool before the loop instantiates the prefab again.
			PoolManager.Pools.DestroyAll();
		}
	}
}
