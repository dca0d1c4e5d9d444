/*
 * Builds a column of connecting arrows. Each AddArrow call instantiates the prefab for the
 * requested direction under this object and sets the vertical layout spacing that suits that kind
 * of arrow.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class LaboratoryPerksArrows : MonoBehaviour
    {
        public enum ArrowType
        {
            Direct,
            DiagonalUp,
            DiagonalDown
        }

        [SerializeField]
        private GameObject _arrowDirectPrefab;

        [SerializeField]
        private GameObject _arrowDiagonalUp;

        [SerializeField]
        private GameObject _arrowDiagonalDown;

        [SerializeField]
        private VerticalLayoutGroup _verticalLayout;

        [SerializeField]
        private float _spacingForDirect;

        [SerializeField]
        private float _spacingForDiagonal;

        public void AddArrow(ArrowType arrow)
        {
            GameObject prefab = null;

            if (arrow == ArrowType.Direct)
            {
                prefab = _arrowDirectPrefab;
                // The spacing applies to the whole layout, so the last arrow added sets it for all
                // arrows.
                _verticalLayout.spacing = _spacingForDirect;
            }
            else if (arrow == ArrowType.DiagonalDown)
            {
                prefab = _arrowDiagonalDown;
                _verticalLayout.spacing = _spacingForDiagonal;
            }
            else if (arrow == ArrowType.DiagonalUp)
            {
                prefab = _arrowDiagonalUp;
                _verticalLayout.spacing = _spacingForDiagonal;
            }

            GameObject go = prefab.InstantiateInParent(gameObject, false);
            // The instance takes the prefab's local scale explicitly after it is placed under this
            // object.
            go.transform.localScale = prefab.transform.localScale;
        }
    }
}
