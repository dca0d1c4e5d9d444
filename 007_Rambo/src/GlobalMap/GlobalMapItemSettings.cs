/*
 * Serialized settings adding the bubble prefab that GlobalMapItemMenuManager instantiates for each
 * cell.
 */
using UnityEngine;
using Rambo.Views.Behaviours;

namespace Rambo.GlobalMap
{
    public class GlobalMapItemSettings : CommonMapItemSettings
    {
        [SerializeField]
        private GameObject _bubblePrefab;

        public GameObject BubblePrefab
        {
            get { return _bubblePrefab; }
        }
    }
}
