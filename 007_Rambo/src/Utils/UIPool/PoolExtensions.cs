using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Utils.UIPool
{
    /// <summary>
    /// One pool for each prefab, made on first use; its spare instances wait under a hidden object
    /// of their own.
    /// </summary>
    public static class PoolExtensions
    {
        private static readonly Dictionary<GameObject, Pool> _pools = new Dictionary<GameObject, Pool>();

        public static Pool GetPool(this GameObject prefab)
        {
            Pool pool;
            if (_pools.TryGetValue(prefab, out pool))
                return pool;

            var root = new GameObject("Pool_" + prefab.name);
            root.SetActive(false);
            Object.DontDestroyOnLoad(root);

            pool = new Pool(prefab, root.transform);
            _pools[prefab] = pool;
            return pool;
        }
    }
}
