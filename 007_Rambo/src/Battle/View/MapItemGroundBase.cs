using UnityEngine;

namespace Rambo.Battle.View
{
    /// <summary>
    /// The ground plane under a map item, with the marker shown while the item can be upgraded.
    /// </summary>
    public class MapItemGroundBase : MonoBehaviour
    {
        [SerializeField]
        private GameObject _upgradableMarker;

        public void SetUpgradableMarkerVisible(bool visible)
        {
            if (_upgradableMarker != null)
                _upgradableMarker.SetActive(visible);
        }
    }
}
