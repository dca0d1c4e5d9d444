/*
 * Serializable pairing of a resource string with a GameObject reference.
 */
using UnityEngine;

namespace Rambo.Views.Transport
{
    [System.Serializable]
    internal class GameObjectData
    {
        [SerializeField]
        public string Resource;

        [SerializeField]
        public GameObject GameObject;
    }
}
