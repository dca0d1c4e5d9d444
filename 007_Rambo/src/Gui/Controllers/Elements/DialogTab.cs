using System;
using Rambo.Gui.Tabs;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A tab of a dialog's tab strip, set up in the dialog's prefab: a tap selects it, the tabs
    /// manager deselects the others; a disabled tab is greyed and takes no taps. Its id names it to
    /// the dialog.
    /// </summary>
    public class DialogTab : MonoBehaviour, ITab
    {
        [SerializeField] private Button _button;
        [SerializeField] private GameObject _selectedState;
        [SerializeField] private GameObject _deselectedState;
        [SerializeField] private bool _isReselectable;
        [SerializeField] private string _id;

        public event Action Selected;

        /// <summary>
        /// The name the dialog knows the tab by (a market type, a reward tab), set in the prefab.
        /// </summary>
        public string Id
        {
            get { return _id; }
        }

        public bool IsReselectable
        {
            get { return _isReselectable; }
        }

        protected virtual void Awake()
        {
            _button.onClick.AddListener(Select);
        }

        public void Enable()
        {
            _button.interactable = true;
            GuiEffect.Reset(gameObject, this);
        }

        public void Disable()
        {
            _button.interactable = false;
            GuiEffect.Desaturate(gameObject, this);
        }

        public void SetInteractable(bool interactable)
        {
            _button.interactable = interactable;
        }

        public void Select()
        {
            VisualizeSelection(true);
            if (Selected != null)
            {
                Selected();
            }
        }

        public void Deselect()
        {
            VisualizeSelection(false);
        }

        public void Close()
        {
            Dispose();
            Destroy(gameObject);
        }

        public void Dispose()
        {
            _button.onClick.RemoveListener(Select);
            Selected = null;
        }

        protected virtual void VisualizeSelection(bool selected)
        {
            _selectedState.SetActive(selected);
            _deselectedState.SetActive(!selected);
        }
    }
}
