using UnityEngine;

using PathologicalGames; // Required to reference SpawnPoolPart objects

/// <summary>
/// Simple example of OnSpawned/OnDespawned on every component of a GameObject prefab. Demonstrates how it's possible
/// to access both the GameObject and the SpawnPool.
/// </summary>
public class OnSpawnedExample : MonoBehaviour
{
	/// <summary>
	/// PoolManager calls these by method name on every component of the instance, passing the
	/// owning pool.
	/// </summary>
	void OnSpawned(SpawnPool pool)
	{
		Debug.Log(string.Format("OnSpawnedExample | OnSpawned running for '{0}' in pool '{1}'.", name, pool.poolName));
	}

	/// <summary>
	/// Runs when the instance goes back to its pool, not when it is destroyed.
	/// </summary>
	void OnDespawned(SpawnPool pool)
	{
		Debug.Log(string.Format("OnSpawnedExample | OnDespawned unning for '{0}' in pool '{1}'.", name, pool.poolName));
	}
}
