/*
 * Handles a tab's selection visuals and its interactivity. The button's click runs Select, which
 * shows the selected state and then raises Selected. Deselect only swaps the visuals back and
 * raises nothing. Enable and Disable set the button's interactable flag and the greyed look
 * together, so a disabled tab both looks and acts inactive.
 */
using System;
using Elravan.Common;
using Rambo.Gui.Tabs;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A tab bound to its view model: a tap selects it, the tabs manager deselects the others, and
    /// the subclass draws the two states.
    /// </summary>
    public abstract class Tab<T> : GuiView<T>, ITab where T : class, IViewModel
    {
        [SerializeField] private Button _button;
        [SerializeField] private GameObject _selectedState;
        [SerializeField] private GameObject _deselectedState;

        public event Action Selected;

        public abstract bool IsReselectable { get; }

        protected virtual void Awake()
        {
            // Hooked once per component; OnDispose removes this same listener.
            _button.onClick.AddListener(Select);
        }

        public void Enable()
        {
            _button.interactable = true;
            // Enable and Disable pass this tab as the effect owner, so Reset undoes the Desaturate
            // applied here.
            GuiEffect.Reset(gameObject, this);
        }

        public void Disable()
        {
            _button.interactable = false;
            GuiEffect.Desaturate(gameObject, this);
        }

        public void Select()
        {
            // The visuals change before the event is raised, so listeners already find this tab
            // drawn as selected.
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

        protected virtual void VisualizeSelection(bool selected)
        {
            // The two state objects are always set opposite, so exactly one of them is active.
            _selectedState.SetActive(selected);
            _deselectedState.SetActive(!selected);
        }

        protected override void OnDispose()
        {
            _button.onClick.RemoveListener(Select);
            // Drops every subscriber at once, so the disposed tab keeps no references to its
            // listeners.
            Selected = null;
            base.OnDispose();
        }
    }
}
