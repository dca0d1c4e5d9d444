/*
 * Pools instances of one UI prefab under a fixed parent, using GenericPool with CreateObject as
 * its factory. New instances get zero position and rotation, unit scale, are hidden, and receive a
 * PoolObject holding the parent to return to. Spawn activates an instance. SpawnInParent also
 * reparents it and returns the requested component.
 */
using UnityEngine;
using Rambo.Common.Pool;
using System;

namespace Rambo.Utils.UIPool
{
    public class Pool
    {
        private readonly GameObject _prefab;
		private readonly Transform _parent;
        private readonly GenericPool<PoolObject> _pool;

        public Pool(GameObject prefab, Transform parent)
        {
            _prefab = prefab;
			_parent = parent;
            _pool = new GenericPool<PoolObject>(CreateObject);
        }

		public GameObject Spawn()
	    {
		    var spawnObject = _pool.GetObject().gameObject;
			spawnObject.SetActive(true);
		    return spawnObject;
	    }

		public T SpawnInParent<T>(Transform parent, bool saveOffests = false) where T: Component
		{
			var spawnObject = Spawn();
			spawnObject.transform.InitializeParent(parent);
			if (saveOffests)
			{
				((RectTransform)spawnObject.transform).offsetMin = ((RectTransform)_prefab.transform).offsetMin;
				((RectTransform)spawnObject.transform).offsetMax = ((RectTransform)_prefab.transform).offsetMax;
			}
			return spawnObject.GetComponent<T>();
		}

        private PoolObject CreateObject()
        {
            var instanceObject = UnityEngine.Object.Instantiate(_prefab, _parent);

            instanceObject.transform.localPosition = Vector3.zero;
            instanceObject.transform.localEulerAngles = Vector3.zero;
            instanceObject.transform.localScale = Vector3.one;
			instanceObject.SetActive(false);

            var poolableObject = instanceObject.AddComponent<PoolObject>();
			poolableObject.SetDeinitParent(_parent);
            return poolableObject;
        }
    }
}
