/*
 * Tooltip for map items that only sets the text of its one label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class MapItemTooltip : MonoBehaviour
    {
        #region Fields

        [SerializeField] private Text _text;

        #endregion

        #region Setters

        public void SetText(string text)
        {
            _text.text = text;
        }

        #endregion
    }
}
