/*
 * Serializable set of components in which Switch leaves only one GameObject active, chosen by
 * index.
 */
using System;
using UnityEngine;
namespace Rambo.Battle.Fx
{
    [Serializable]
    public abstract class ObjectSwitcher<T> where T : Component
    {
        [SerializeField]
        private T[] _components = null!;

        public T Switch(int index)
        {
            if (_components.Length <= 0)
            {
                throw new InvalidOperationException("Components not found!");
            }

            if (index < 0)
            {
                throw new IndexOutOfRangeException("index < 0");
            }

            // Indexes past the end pick the last component, so with three components index 7
            // selects index 2. An empty array or a negative index throws.
            if (index >= _components.Length)
            {
                index = _components.Length - 1;
            }

            for (var i = 0; i < _components.Length; i++)
            {
                _components[i].gameObject.SetActive(i == index);
            }

            return _components[index];
        }
    }
}
