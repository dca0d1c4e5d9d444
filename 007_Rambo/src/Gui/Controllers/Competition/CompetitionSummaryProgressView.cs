using System.Collections.Generic;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Gui.Controllers.Competition
{
    /// <summary>
    /// Take into account that behaviour depends on the event behaviour.
    /// This view is part of the common design, but is still specialized from
    /// the game perspective and cannot be used by the other game that uses
    /// the same design.
    /// </summary>
    [Resource("Gui/Competition/SummaryProgress")]
    public class CompetitionSummaryProgressView : GuiView<CompetitionSummaryProgressViewModel>
    {
        /// <summary>
        /// Owns every item view created for the current list; each one is closed before the list is
        /// rebuilt.
        /// </summary>
        private readonly ICollection<IView> _items = new LinkedList<IView>();

        /// <summary>
        /// Write-only binding target: the getter always returns null, and each assignment replaces
        /// all item views.
        /// </summary>
        private IEnumerable<CompetitionSummaryProgressItemViewModel> Items
        {
            get => null;
            set
            {
                // Old views are closed first so a rebuild never leaves items from an earlier
                // reward list under this transform.
                DisposeItems();
                CreateItems(value);
            }
        }

        private void CreateItems(IEnumerable<CompetitionSummaryProgressItemViewModel> viewModels)
        {
            var guiManager = Use<IGuiManager>();
            foreach (var viewModel in viewModels)
            {
                // Items are parented to this view's transform in enumeration order, so the reward
                // definition order decides the layout order.
                var view = guiManager.ShowComponent<CompetitionSummaryProgressItemView>(transform, viewModel);
                _items.Add(view);
            }
        }

        private void DisposeItems()
        {
            _items.ForEach(i => i.Close());
            _items.Clear();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            //Array of items
            Bind(() => Items, vm => vm.Items);
        }
    }
}
