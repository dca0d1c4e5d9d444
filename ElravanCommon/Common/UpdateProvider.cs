using System;
using System.Collections.Generic;
using UnityEngine;

namespace Elravan.Common
{
    /// <summary>
    /// Calls its subscribers once a frame, for classes that are no MonoBehaviour. It lives on a
    /// GameObject of its own that survives scene loads.
    /// </summary>
    public class UpdateProvider : MonoBehaviour
    {
        private static UpdateProvider _instance;

        private readonly List<Action> _subscribers = new List<Action>();

        public static UpdateProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    var gameObject = new GameObject("UpdateProvider");
                    DontDestroyOnLoad(gameObject);
                    _instance = gameObject.AddComponent<UpdateProvider>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// An action subscribed twice is called twice a frame. Every subscription, whatever
        /// keepAlive says, lasts until UnSubscribeUpdate.
        /// </summary>
        public void SubscribeUpdate(Action action, bool keepAlive = true)
        {
            _subscribers.Add(action);
        }

        public void UnSubscribeUpdate(Action action)
        {
            _subscribers.Remove(action);
        }

        /// <summary>
        /// Calls a copy, so subscribers may subscribe or unsubscribe from their own call.
        /// </summary>
        private void Update()
        {
            foreach (var action in _subscribers.ToArray())
            {
                action();
            }
        }
    }
}
