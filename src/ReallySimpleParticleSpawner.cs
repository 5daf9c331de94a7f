using UnityEngine;
using System.Collections;

using PathologicalGames;

/// <summary>
/// Very simple code to show spawning particles. You generally will not despawn your particles like this due to long
/// emit times associated with many particle effects.
/// </summary>
public class ReallySimpleParticleSpawner : MonoBehaviour
{
	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1f;

	void Start()
	{
		StartCoroutine(ParticleSpawner());
	}


	IEnumerator ParticleSpawner()
	{
		while (true)
		{
			// The loop runs up to its first wait during Start, so the named pool must already
			// exist then.
			PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
