using UnityEngine;
using System.Collections;

using PathologicalGames;

/// <summary>
/// Simple example to demonstrate spawning a particle and waiting on it.
/// In the real world, you would almost always instead use .DespawnAfterDelay().
/// </summary>
public class ParticleWaitTest : MonoBehaviour
{
	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	public float spawnInterval = 0.25f;

	IEnumerator Start()
	{
		// Pose is read once from the prefab asset, so every spawn uses the prefab's own position
		// and rotation.
		SpawnPool particlesPool = PoolManager.Pools[particlesPoolName];
		ParticleSystem prefab = particleSystemPrefab;
		Vector3 prefabPos = particleSystemPrefab.transform.position;
		Quaternion prefabRot = particleSystemPrefab.transform.rotation;
		while (true)
		{
			yield return new WaitForSeconds(spawnInterval);
			ParticleSystem emitter = particlesPool.Spawn(prefab, prefabPos, prefabRot);
			// IsAlive(true) also counts child systems; polled every 3 seconds, so the next step
			// can lag the end of emission by up to 3 seconds.
			while (emitter.IsAlive(true))
			{
				yield return new WaitForSeconds(3f);
			}

			ParticleSystem inst = particlesPool.Spawn(prefab, prefabPos, prefabRot);
			// Same timed wait done by the pool with a 2-second delayed despawn.
			particlesPool.Despawn(inst.transform, 2f);
			yield return new WaitForSeconds(2f);

			particlesPool.Spawn(prefab, prefabPos, prefabRot);
		}
	}
}
