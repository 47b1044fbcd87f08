// Stand-in for the part of the pooling asset (PathologicalGames) that the first commit lacks:
// named spawn pools that reuse the copies of a prefab that were despawned.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        // A name that exists already gets a new pool (a new scene).
        public SpawnPool Create(string poolName)
        {
            return pools[poolName] = new SpawnPool();
        }

        public SpawnPool this[string poolName]
        {
            get { return pools[poolName]; }
        }
    }

    public class SpawnPool
    {
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly Dictionary<Transform, Stack<Transform>> despawned = new Dictionary<Transform, Stack<Transform>>();

        public Transform Spawn(Transform prefab)
        {
            Stack<Transform> free;
            Transform instance;
            if (despawned.TryGetValue(prefab, out free) && free.Count > 0)
            {
                instance = free.Pop();
            }
            else
            {
                instance = Object.Instantiate(prefab);
                prefabOf[instance] = prefab;
            }
            instance.gameObject.SetActive(true);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            var prefab = prefabOf[instance];
            if (!despawned.ContainsKey(prefab))
            {
                despawned[prefab] = new Stack<Transform>();
            }
            despawned[prefab].Push(instance);
        }
    }
}
