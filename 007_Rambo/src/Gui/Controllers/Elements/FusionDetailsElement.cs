using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A row of the fusion tooltip: the fusion's title ("Fusion III") and a star per fusion, those
    /// up to this one filled.
    /// </summary>
    public class FusionDetailsElement : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private RectTransform _starsContainer;
        [SerializeField] private GameObject _filledStarPrefab;
        [SerializeField] private GameObject _emptyStarPrefab;

        /// <summary>
        /// index is the fusion's zero-based place among count fusions.
        /// </summary>
        public void Init(string title, int index, int count)
        {
            _title.text = title;

            _starsContainer.RemoveAllChildren();
            for (var i = 0; i < count; i++)
            {
                var prefab = i <= index ? _filledStarPrefab : _emptyStarPrefab;
                prefab.InstantiateInParent(_starsContainer, false);
            }
        }
    }
}
