// Stand-in for PoolManager's SpawnPool: spawns prefab instances under itself, reusing despawned ones, with OnSpawned/OnDespawned messages; spawned sounds and particles go back when they end.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public sealed class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        private readonly Dictionary<Transform, Transform> spawned = new Dictionary<Transform, Transform>(ReferenceEqualityComparer.Instance);
        private readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>(ReferenceEqualityComparer.Instance);

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
                poolName = gameObject.name;
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, prefab.position, prefab.rotation);
        }

        public Transform Spawn(GameObject prefab)
        {
            return Spawn(prefab.transform);
        }

        // A spawned particle system goes back to the pool once it is no longer alive.
        public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
        {
            ParticleSystem emitter = Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();
            StartCoroutine(DespawnWhenDead(emitter));
            return emitter;
        }

        public AudioSource Spawn(AudioSource prefab)
        {
            return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
        }

        // A spawned sound plays and goes back to the pool when it stops.
        public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot)
        {
            AudioSource source = Spawn(prefab.transform, pos, rot).GetComponent<AudioSource>();
            source.Play();
            StartCoroutine(DespawnWhenStopped(source));
            return source;
        }

        /// <summary>
        /// A prefab can spawn any number of instances, and a pool starts with none made ahead.
        /// PoolManager's prefab pools can preload, limit and cull instances by their settings.
        /// </summary>
        private Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            Transform inst = null;
            List<Transform> free;
            if (despawned.TryGetValue(prefab, out free))
            {
                while (inst == null && free.Count > 0)
                {
                    inst = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                }
            }
            if (inst == null)
            {
                inst = Instantiate(prefab) as Transform;
                inst.name = prefab.name;
            }
            inst.parent = transform;
            inst.position = pos;
            inst.rotation = rot;
            spawned[inst] = prefab;
            inst.gameObject.SetActive(true);
            Send(inst, "OnSpawned");
            return inst;
        }

        public void Despawn(Transform instance)
        {
            Transform prefab;
            if (instance == null || !spawned.TryGetValue(instance, out prefab))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool.");
                return;
            }
            spawned.Remove(instance);
            Send(instance, "OnDespawned");
            instance.gameObject.SetActive(false);
            instance.parent = transform;
            List<Transform> free;
            if (!despawned.TryGetValue(prefab, out free))
                despawned[prefab] = free = new List<Transform>();
            free.Add(instance);
        }

        public void Despawn(Transform instance, float seconds)
        {
            StartCoroutine(DespawnAfter(instance, seconds));
        }

        private IEnumerator DespawnAfter(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (instance != null && spawned.ContainsKey(instance))
                Despawn(instance);
        }

        private IEnumerator DespawnWhenStopped(AudioSource source)
        {
            yield return null;
            while (source != null && source.isPlaying)
                yield return null;
            if (source != null && spawned.ContainsKey(source.transform))
                Despawn(source.transform);
        }

        private IEnumerator DespawnWhenDead(ParticleSystem emitter)
        {
            // The wait is a fixed quarter second, whatever the system's start delay. PoolManager
            // adds that start delay to the wait before it checks the emitter.
            yield return new WaitForSeconds(0.25f);
            while (emitter != null && emitter.IsAlive(true))
                yield return null;
            if (emitter != null && spawned.ContainsKey(emitter.transform))
                Despawn(emitter.transform);
        }

        private void Send(Transform instance, string message)
        {
            foreach (Transform t in instance.GetComponentsInChildren<Transform>())
                t.gameObject.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
        }
    }
}
