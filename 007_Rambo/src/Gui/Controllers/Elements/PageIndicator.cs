/*
 * Builds one clone of a template button per page inside a layout group and tracks which page is
 * selected. Setting TotalPages to a new count destroys the old buttons and creates fresh ones
 * whose clicks set CurrentPage. Setting CurrentPage raises Changed and moves the selected sprite
 * onto the matching button. TotalPages must be set before CurrentPage, because the page setter
 * walks the button array.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PageIndicator : MonoBehaviour
    {
        [SerializeField] private HorizontalOrVerticalLayoutGroup _layout;
        [SerializeField] private Button _back;
        [SerializeField] private Sprite _selected;

        public event Action<int> Changed;
        
        private Button[] _buttons;
        /// <summary>
        /// -1 means no page is selected, so freshly built buttons all show the normal sprite until
        /// CurrentPage is set.
        /// </summary>
        private int _currentPage = -1;

        public int TotalPages
        {
            get
            {
                return _buttons != null ? _buttons.Length : 0;
            }
            set
            {
                // Buttons are rebuilt only when the count changes; setting the same value keeps
                // the existing buttons and the selection.
                if (_buttons == null || _buttons.Length != value)
                {
                    Clear();
                    _buttons = new Button[value];
                    for (int i = 0; i < value; i++)
                    {
                        var newButton = _back.gameObject.InstantiateInParent<Button>(_layout.transform, false);

                        var clickEvent = new Button.ButtonClickedEvent();
                        // Copies the loop index so each listener keeps its own page number instead
                        // of the shared loop variable's final value.
                        var indx = i;
                        clickEvent.AddListener(()=>{
                            CurrentPage = indx;
                        });
                        newButton.onClick = clickEvent;
                        newButton.image.overrideSprite = i == _currentPage ? _selected : null;
                        _buttons[i] = newButton;
                    }
                }
            }
        }

        public int CurrentPage
        {
            get
            {
                return _currentPage;
            }
            set
            {
                // Setting the current page again does nothing, so Changed fires only on a real
                // change.
                if (_currentPage != value)
                {
                    _currentPage = value;
                    // Changed fires before the button sprites are updated.
                    if (Changed != null)
                        Changed(_currentPage);
                    for (int i = 0; i < _buttons.Length; i++)
                    {
                        _buttons[i].image.overrideSprite = i == _currentPage ? _selected : null;
                    }
                }
            }
        }

        private void Clear()
        {
            if (_buttons != null)
            {
                foreach(var button in _buttons)
                    UnityEngine.Object.Destroy(button.gameObject);
                _buttons = null;
            }
        }

        private void OnDestroy()
        {
            Changed = null;
        }
    }
}
