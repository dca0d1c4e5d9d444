/*
 * Builds a grid of filter toggles from the view model's Labels and reports the chosen label id
 * back to it. Each entry is cloned from a hidden sample under the grid, ordered by Weight, named
 * and registered with ButtonsController, and its image is loaded asynchronously. Turning a toggle
 * on clears the others and passes that entry's id to SetLabel. The clear button passes null
 * instead, and either way the tooltip then closes.
 */
using JetBrains.Annotations;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Tooltips {
    [Resource("Gui/Tooltips/FilterLabelsTooltip")]
    internal class FilterLabelTooltip : TooltipContentBase<FilterLabelsViewModel> {
        [SerializeField, UsedImplicitly]
        private FilterLabel _labelSample;
        [SerializeField, UsedImplicitly]
        private GridLayoutGroup _grid;
        [SerializeField, UsedImplicitly]
        private Button _clearSelection;

        /// <summary>
        /// Maps each spawned label to its entry Id; the keys are also the set of toggles scanned
        /// when one is turned on.
        /// </summary>
        private Dictionary<FilterLabel, string> _toggleIds = new Dictionary<FilterLabel, string>();

        public override void OnCreate() {
            base.OnCreate();
            _clearSelection.onClick.AddListener(ClearSelection);
        }

        protected override void PrepareBindings() {
            base.PrepareBindings();
            this.Bind(() => Labels, vm => vm.Labels);
        }
        
        /// <summary>
        /// Write-only: the binding pushes the array here to build the labels, and reading throws.
        /// </summary>
        public FilterLabelEntryData[] Labels {
            get { throw new NotSupportedException(); }
            set { CreateLabels(value); }
        }

        private void ClearSelection() {
            ChooseLabel(null);
        }

        private void CreateLabels(FilterLabelEntryData[] labels) {
            var sortedLabels = labels
                .OrderBy(l => l.Weight)
                .ToArray();
            // Sorting is by ascending Weight, so weights 3, 1, 2 create labels in the order 1, 2,
            // 3 within the grid.
            for (int i = 0; i < sortedLabels.Length; )
            {
                var label = InstantiateLabel(sortedLabels[i]);
                _toggleIds.Add(label, sortedLabels[i].Id);
                label.SpecialButton.SetButtonName($"FilterTooltipFilterButton-{sortedLabels[i].Id}");
                ButtonsController.Instance.RegisterButton(label.SpecialButton);
                // The change handler is attached only after the initial Active value is applied,
                // so restoring that state does not reach OnToggleChanged.
                label.Selected = sortedLabels[i].Active;
                label.onValueChanged += OnToggleChanged;
                i++;
            }
        }

        private void OnToggleChanged(FilterLabel label, bool val) {
            // Deselection is ignored; only turning a toggle on makes a choice.
            if (!val) {
                return;
            }

            _toggleIds.Keys
                .Where(l => l != label && l.Selected)
                .ForEach(l => l.Selected = false);

            // After the others are cleared only this label is selected, so SingleOrDefault yields
            // its id rather than throwing on several matches.
            var idWithSelectedLabel = GetSelectedId();
            ChooseLabel(idWithSelectedLabel);
        }

        private void ChooseLabel(string id) {
            ViewModel.SetLabel(id);
            Close();
        }

        FilterLabel InstantiateLabel(FilterLabelEntryData data) {
            var obj = Instantiate(_labelSample.gameObject, _grid.transform);
            var label = obj.GetComponent<FilterLabel>();
            obj.SetActive(true);
            LoadAndSetSprite(label.Image, data.ImageId);
            return label;
        }
        
        private static void LoadAndSetSprite(Image setTarget, string spriteName) {
            setTarget.SetLoadableSprite(spriteName).Then(sprite => {
                setTarget.SetNativeSize();
            });
        }
        
        private string GetSelectedId() {
            return _toggleIds
                .Where(toggle => toggle.Key.Selected)
                .Select(toggle => toggle.Value)
                .SingleOrDefault();
        }

        protected override void OnDispose() {
            _toggleIds = null;
            base.OnDispose();
        }
    }
}
