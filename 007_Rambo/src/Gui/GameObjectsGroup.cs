/*
 * Applies an action or an activation rule to a collection of GameObjects as one group. Dispose
 * only drops the stored reference, so any call after it throws when enumerating.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Gui
{
    public class GameObjectsGroup : IDisposable
    {
        private IEnumerable<GameObject> _gameObjects;

        public GameObjectsGroup(IEnumerable<GameObject> gameObjects)
        {
            // The enumerable is stored as given and enumerated again on every call.
            _gameObjects = gameObjects;
        }

        public GameObjectsGroup(params GameObject[] gameObjects) : this((IEnumerable<GameObject>) gameObjects)
        {
        }

        public void SetActive(Func<GameObject, bool> predicate)
        {
            // Each object ends up active exactly when the predicate returns true for it.
            DoForAll(go => go.SetActive(predicate(go)));
        }

        public void DoForAll(Action<GameObject> action)
        {
            // The null check runs before any object is touched.
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            foreach (GameObject go in _gameObjects)
            {
                action(go);
            }
        }

        public void Dispose()
        {
            _gameObjects = null;
        }
    }
}
