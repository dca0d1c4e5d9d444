/*
 * Base for progress widgets that holds a value, a capacity, a format string and an optional icon,
 * with no drawing of its own. Subclasses override SetValue, SetCapacity and Reset to redraw.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class ProgresBase : MonoBehaviour
    {
        [SerializeField]
        protected Text _valueText;

        [SerializeField] 
        protected Image _valueImage;

        [SerializeField] 
        protected string _format = "{0}";

        /// <summary>
        /// -1 marks a value or capacity that has not been set yet; Reset restores both to -1.
        /// </summary>
        protected long _capacity = -1;
        protected long _currentValue = -1;

        public void SetFormat(string format)
        {
            _format = format;
        }

        public virtual void SetValue(long value, bool immediate = false)
        {
            _currentValue = value;
        }

        public virtual void SetCapacity(long value)
        {
            _capacity = value;
        }

        public virtual void Reset()
        {
            _capacity = _currentValue = -1;
        }

        public Text Text { get { return _valueText; } }

        public void SetIcon(Sprite icon)
        {
            if(_valueImage == null)
                return;
            _valueImage.sprite = icon;
        }
    }
}
