/*
 * Shows one toggle per hero label and keeps the chosen labels in a static set shared by every view
 * model instance. The view builds its toggles from GetLabels, whose Active flag comes from that
 * set. It forwards each toggle change as SetSelected, and the clear button resets every toggle and
 * then the set. The view model raises SelectedFilterChanged only when the set really changes. As a
 * result, repeated or redundant input causes no refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Heroes.Select
{
    /// <summary>
    /// The hero label filter of the hero select screen: one toggle a label, by the labels' weight;
    /// the heroes of any chosen label are shown, or all of them while none is chosen.
    /// </summary>
    public class HeroSelectFilterSelectView : GuiView<HeroSelectFilterSelectViewModel>
    {
        [SerializeField] private FilterLabel _labelSample;
        [SerializeField] private Transform _labelsContainer;
        [SerializeField] private Button _clearSelection;

        /// <summary>
        /// Maps each created toggle to its label id. It is filled in CreateLabels and read when a
        /// toggle changes.
        /// </summary>
        private readonly Dictionary<FilterLabel, string> _labelIds = new Dictionary<FilterLabel, string>();

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _clearSelection.onClick.AddListener(ClearSelection);
            CreateLabels();
        }

        private void CreateLabels()
        {
            // Labels are laid out by ascending weight, so a lower weight comes first.
            foreach (var entry in ViewModel.GetLabels().OrderBy(l => l.Weight))
            {
                // The sample is cloned and each clone is activated. The sample is only a template
                // and is never used as a toggle itself.
                var label = _labelSample.gameObject.InstantiateInParent<FilterLabel>(_labelsContainer, false);
                label.gameObject.SetActive(true);
                label.Image.SetLoadableSprite(entry.ImageId);
                label.SpecialButton.SetButtonName("HeroFilterSelectButton-" + entry.Id);
                // The stored state is applied before the handler is attached, so restoring it does
                // not call back into the view model.
                label.Selected = entry.Active;
                label.onValueChanged += OnLabelChanged;
                _labelIds.Add(label, entry.Id);
            }
        }

        private void OnLabelChanged(FilterLabel label, bool selected)
        {
            ViewModel.SetSelected(_labelIds[label], selected);
        }

        private void ClearSelection()
        {
            foreach (var label in _labelIds.Keys)
            {
                // The handler is detached while a toggle is cleared, so clearing N toggles does
                // not cause N SetSelected calls. The single ClearSelection below raises at most
                // one change.
                label.onValueChanged -= OnLabelChanged;
                label.Selected = false;
                label.onValueChanged += OnLabelChanged;
            }

            ViewModel.ClearSelection();
        }

        protected override void OnDispose()
        {
            _clearSelection.onClick.RemoveListener(ClearSelection);
            // Only the map is emptied; the static selection survives disposal.
            _labelIds.Clear();
            base.OnDispose();
        }
    }

    public class HeroSelectFilterSelectViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept across screens, so the filter stays as the player left it.
        /// </summary>
        private static readonly HashSet<string> _selected = new HashSet<string>();

        public event Action SelectedFilterChanged;

        public HeroSelectFilterSelectViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// Shows every hero again, as the tutorial needs.
        /// </summary>
        public static void DropFilterSelection()
        {
            _selected.Clear();
        }

        public bool SelectionActive()
        {
            // An empty set means no filter is active and every hero is shown.
            return _selected.Count > 0;
        }

        public bool IsSelected(string label)
        {
            // A null label counts as not selected instead of reaching the set.
            return label != null && _selected.Contains(label);
        }

        internal FilterLabelEntryData[] GetLabels()
        {
            // Each entry's Active flag reflects the static set, so a rebuilt view shows the last
            // choice.
            return Logic.Defs.heroLabels
                .Select(p => new FilterLabelEntryData(p.Key, p.Value.icon, p.Value.weight, _selected.Contains(p.Key)))
                .ToArray();
        }

        public void SetSelected(string label, bool selected)
        {
            // HashSet Add and Remove report whether the set changed. Selecting a label that is
            // already selected therefore raises nothing.
            var changed = selected ? _selected.Add(label) : _selected.Remove(label);
            if (changed)
            {
                RaiseChanged();
            }
        }

        public void ClearSelection()
        {
            // Clearing an empty selection raises no event.
            if (_selected.Count == 0)
            {
                return;
            }

            _selected.Clear();
            RaiseChanged();
        }

        private void RaiseChanged()
        {
            if (SelectedFilterChanged != null)
            {
                SelectedFilterChanged();
            }
        }
    }
}
