// Stand-in for PoolManager's SpawnPoolsDict: pools by name, found in the scene or created on first use; created-pool callbacks.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPoolsDict
    {
        public delegate void OnCreatedDelegate(SpawnPool pool);

        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
        private readonly Dictionary<string, OnCreatedDelegate> onCreatedDelegates = new Dictionary<string, OnCreatedDelegate>();

        /// <summary>
        /// An unknown name finds a scene object of that name, or makes a new pool, and registers
        /// it. PoolManager's dictionary throws KeyNotFoundException instead.
        /// </summary>
        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool = Find(poolName);
                if (pool != null)
                    return pool;
                GameObject sceneObject = GameObject.Find(poolName);
                pool = sceneObject != null ? sceneObject.GetComponent<SpawnPool>() : null;
                if (pool == null)
                    pool = new GameObject(poolName).AddComponent<SpawnPool>();
                pool.poolName = poolName;
                Add(pool);
                return pool;
            }
        }

        private SpawnPool Find(string poolName)
        {
            SpawnPool pool;
            if (pools.TryGetValue(poolName, out pool) && pool != null)
                return pool;
            return null;
        }

        internal void Add(SpawnPool pool)
        {
            if (Find(pool.poolName) == pool)
                return;
            pools[pool.poolName] = pool;
            OnCreatedDelegate onCreated;
            if (onCreatedDelegates.TryGetValue(pool.poolName, out onCreated) && onCreated != null)
                onCreated(pool);
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool known;
            if (pools.TryGetValue(pool.poolName, out known) && (object)known == pool)
                pools.Remove(pool.poolName);
        }

        public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate createdDelegate)
        {
            OnCreatedDelegate onCreated;
            onCreatedDelegates.TryGetValue(poolName, out onCreated);
            onCreatedDelegates[poolName] = onCreated + createdDelegate;
            SpawnPool pool = Find(poolName);
            if (pool != null)
                createdDelegate(pool);
        }

        public bool Destroy(string poolName)
        {
            SpawnPool pool;
            if (!pools.TryGetValue(poolName, out pool))
                return false;
            pools.Remove(poolName);
            if (pool != null)
                Object.Destroy(pool.gameObject);
            return true;
        }

        public void DestroyAll()
        {
            foreach (string poolName in new List<string>(pools.Keys))
                Destroy(poolName);
        }
    }
}
