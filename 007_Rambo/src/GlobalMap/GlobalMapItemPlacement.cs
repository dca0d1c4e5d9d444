using UnityEngine;

namespace Rambo.GlobalMap
{
    /// <summary>
    /// The part of a map level that holds the cells' anchors, each a child of the container named
    /// after its coordinates.
    /// </summary>
    public class GlobalMapItemPlacement : MonoBehaviour
    {
        [SerializeField]
        protected Transform _container;
    }
}
