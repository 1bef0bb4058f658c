// Stand-in for PoolManager (PathologicalGames): named spawn pools that reuse despawned instances of their prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName] => pools[poolName];

        /// <summary>Makes a new scene object for the pool.</summary>
        public SpawnPool Create(string poolName) => Create(poolName, new GameObject(poolName));

        /// <summary>Adds the pool to owner; its instances live under owner's transform.</summary>
        public SpawnPool Create(string poolName, GameObject owner)
        {
            var pool = owner.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        /// <summary>Removes the pool and destroys its object.</summary>
        public bool Destroy(string poolName)
        {
            if (!pools.TryGetValue(poolName, out var pool)) return false;
            pools.Remove(poolName);
            Object.Destroy(pool.gameObject);
            return true;
        }

        internal void Remove(SpawnPool pool)
        {
            if (pools.TryGetValue(pool.poolName, out var p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;

        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly List<Transform> spawned = new List<Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        /// <summary>Reuses a despawned instance of prefab, or instantiates one under the pool, at the prefab's position; activates it.</summary>
        public Transform Spawn(Transform prefab)
        {
            despawned.RemoveAll(t => t == null);
            var inst = despawned.Find(t => prefabOf[t] == prefab);
            if (inst != null)
                despawned.Remove(inst);
            else
            {
                inst = Instantiate(prefab, transform);
                prefabOf[inst] = prefab;
            }
            spawned.Add(inst);
            inst.position = prefab.position;
            inst.rotation = prefab.rotation;
            inst.gameObject.SetActive(true);
            return inst;
        }

        /// <summary>Deactivates the instance and puts it back under the pool.</summary>
        public void Despawn(Transform instance)
        {
            spawned.Remove(instance);
            if (!despawned.Contains(instance)) despawned.Add(instance);
            instance.SetParent(transform, false);
            instance.gameObject.SetActive(false);
        }

        public void DespawnAll()
        {
            foreach (var t in spawned.ToArray())
                if (t != null) Despawn(t);
            spawned.Clear();
        }

        // Leaves Pools, so a scene load can create a pool of the same name again.
        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }
    }
}
