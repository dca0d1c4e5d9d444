/*
 * Holds a serialized texture array assigned in the Unity inspector.
 */
using UnityEngine;

namespace Rambo {
    public class TexturesList : MonoBehaviour {
        [SerializeField] private Texture[] _list;
    }
}
