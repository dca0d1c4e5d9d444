/*
 * Lists the top point entries of an event chain in a container whose rows are rebuilt whenever the
 * bound view model publishes TopEntries. Init hides the container, clears the old rows and passes
 * the event id to the view model. CreateItems shows the container again only after building at
 * least one row.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Server;
using UnityEngine;
using lanvetor.rambo.defData;
using Rambo.Server;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class NpcChainScreenTopPointsView : GuiView<NpcChainScreenTopPointsViewModel>
    {
        [SerializeField] private RectTransform _previewContainer;
        [SerializeField] private TopDamageElement _itemPrefab;

        private IEnumerable<NpcChainTopEntry> TopEntries
        {
            get => throw new System.NotImplementedException();
            // The binding uses only the setter, and each assignment rebuilds the rows.
            set => CreateItems(value.ToList());
        }
        
        public void Init(string eventId)
        {
            _previewContainer.gameObject.SetActive(false);
            gameObject.SetActive(true);
            Clear();
            ViewModel.SetEventId(eventId);
        }

        private void Clear()
        {
            _previewContainer.RemoveAllChildren(z => z.activeSelf);
        }

        private void CreateItems(List<NpcChainTopEntry> entries)
        {
            // The this == null check catches a destroyed Unity object. Null or empty entries
            // return early, so the container stays hidden after Init.
            if (this == null || gameObject == null || !gameObject.activeSelf || entries == null || entries.Count <= 0)
                return;
            
            Clear();

            foreach (var def in entries)
            {
                var item = _itemPrefab.gameObject.InstantiateInParent<TopDamageElement>(_previewContainer, false);
                item.Init(def.Name, def.Points, false);
            }

            _previewContainer.gameObject.SetActive(true);
        }
        
        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            // The binding routes the view model's TopEntries into the setter above, so each new
            // value rebuilds the rows.
            Bind(() => TopEntries, vm => vm.TopEntries);
        }
    }
}
