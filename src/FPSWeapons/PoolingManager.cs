using System.Collections.Generic;
using UnityEngine;

namespace FPSWeapons
{
    public enum PoolObjectType
    {
        SpecialEnemy
    }

    /// <summary>
    /// Holds inactive copies of each pool's prefab under this object and hands out free ones.
    /// </summary>
    public class PoolingManager : MonoBehaviour
    {
        private static PoolingManager _instance;
        public static PoolingManager Instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = FindObjectOfType<PoolingManager>();
                }
                return _instance;
            }
        }

        [System.Serializable]
        public class Pool
        {
            public PoolObjectType type;
            public GameObject prefab;
            public int size;
        }

        public List<Pool> pools;

        Dictionary<Pool, List<GameObject>> copies = new Dictionary<Pool, List<GameObject>>();

        void Awake()
        {
            foreach (Pool pool in pools)
            {
                copies[pool] = new List<GameObject>();
                for (int i = 0; i < pool.size; i++)
                {
                    AddCopy(pool);
                }
            }
        }

        GameObject AddCopy(Pool pool)
        {
            GameObject copy = Instantiate(pool.prefab);
            copy.SetActive(false);
            copy.transform.SetParent(transform);
            copies[pool].Add(copy);
            return copy;
        }

        /// <summary>
        /// A free (inactive) copy placed at position and rotation, still inactive: the caller
        /// activates it. A new copy joins the pool when all are in use.
        /// </summary>
        public GameObject getPoolPrefab(PoolObjectType type, Vector3 position, Quaternion rotation)
        {
            Pool pool = pools.Find(p => p.type == type);
            if (pool == null)
            {
                Debug.LogError("No pool for " + type);
                return null;
            }
            GameObject copy = copies[pool].Find(c => c && !c.activeSelf);
            if (!copy)
            {
                copy = AddCopy(pool);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }
}
