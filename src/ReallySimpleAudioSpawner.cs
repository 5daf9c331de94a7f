using UnityEngine;
using System.Collections;

using PathologicalGames;

/// <summary>
/// Very simple code to show spawning audiosources.
/// </summary>
public class ReallySimpleAudioSpawner : MonoBehaviour
{
	public AudioSource prefab;
	public AudioSource musicPrefab;
	public float spawnInterval = 2.0f;

	private SpawnPool pool;

	void Start()
	{
		// Requires a SpawnPool on this GameObject; pool is set only here.
		pool = GetComponent<SpawnPool>();
		StartCoroutine(Spawner());

		if (musicPrefab != null) StartCoroutine(MusicSpawner());
	}


	/// <summary>
	/// Demonstrate how you can spawn a different kind of AudioSource object (such as music) from the same pool,
	/// despawning it directly or simply stopping it.
	/// </summary>
	IEnumerator MusicSpawner()
	{
		// Music comes from the same pool as the effects. The first instance is despawned directly,
		// the later ones are only stopped.
		AudioSource music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2f);
		pool.Despawn(music.transform);

		yield return new WaitForSeconds(1f);

		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2f);
		music.Stop();

		yield return new WaitForSeconds(1f);

		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2f);
		music.Stop();
	}

	IEnumerator Spawner()
	{
		while (true)
		{
			AudioSource instance = pool.Spawn(prefab, transform.position, transform.rotation);
			// Set after Spawn so each reused instance gets a new pitch between 0.7 and 1.4.
			instance.pitch = Random.Range(.7f, 1.4f);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
