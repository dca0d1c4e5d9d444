using System.Collections.Generic;
using UnityEngine;

namespace Rambo
{
    /// <summary>
    /// Keeps one root game object per category, so that the objects of a location, a battle or
    /// the global map can be found, switched off or destroyed together. A root is made when it is
    /// first asked for.
    /// </summary>
    public class GameObjectManager
    {
        private static GameObjectManager _instance;

        private readonly Dictionary<GoType, GameObject> _parents = new Dictionary<GoType, GameObject>();

        public static GameObjectManager Instance
        {
            get { return _instance ?? (_instance = new GameObjectManager()); }
        }

        public Transform GetParent(GoType type)
        {
            GameObject parent;
            if (!_parents.TryGetValue(type, out parent) || parent == null)
            {
                parent = new GameObject(type.ToString());
                _parents[type] = parent;
            }

            return parent.transform;
        }

        /// <summary>
        /// The object keeps its world position.
        /// </summary>
        public void MoveToParent(GoType type, Transform transform)
        {
            transform.SetParent(GetParent(type), true);
        }

        public void SetEnabled(GoType type, bool enabled)
        {
            GetParent(type).gameObject.SetActive(enabled);
        }

        /// <summary>
        /// Destroys the root with every object under it; the next request makes a new root.
        /// </summary>
        public void DestroyParent(GoType type)
        {
            GameObject parent;
            if (_parents.TryGetValue(type, out parent))
            {
                _parents.Remove(type);
                if (parent != null)
                    Object.Destroy(parent);
            }
        }
    }
}
