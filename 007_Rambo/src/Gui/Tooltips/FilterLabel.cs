/*
 * A checkable label: setting Selected shows or hides the check mark and raises onValueChanged on
 * every set, even when the value is unchanged.
 */
using System;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Tooltips
{
    [Serializable]
    class FilterLabel : MonoBehaviour
    {
        public event Action<FilterLabel, bool> onValueChanged;
        [SerializeField]
        public Image CheckMark;
        [SerializeField]
        public Image Image;

        [SerializeField]
        public SpecialButton SpecialButton;

        bool _selected;
        public bool Selected
        {
            set
            {
                _selected = value;
                CheckMark.gameObject.SetActive(value);
                if (onValueChanged != null) onValueChanged(this, _selected);
            }
            get { return _selected; }
        }

        public void ButtonClick()
        {
            // A click only ever selects; clearing the selection is left to code that sets Selected
            // to false.
            Selected = true;
        }
    }
}
