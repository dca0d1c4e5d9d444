/*
 * Finds a swap target while a map item is being dragged. HandleDrag runs during the drag, and
 * IsSwapAvailable and Swap run on the drop. The only state is _target, the one item that stays
 * highlighted until it is replaced, swapped or cleared. The map model does the swap itself.
 */
using System.Linq;
using Rambo.Common;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Fx.Libraries
{
    /// <summary>
    /// While a map item is dragged, finds the movable item of the same size standing where the
    /// dragged one would be put, and highlights it: dropped there, the two swap places.
    /// </summary>
    public class SwapDragManager
    {
        private readonly IDataCenter _dataCenter;
        private readonly IMapItemView _view;
        /// <summary>
        /// The item highlighted as the swap target, or null when the dragged item stands over none.
        /// </summary>
        private IMapItemModel _target;

        public SwapDragManager(IDataCenter dataCenter, IMapItemView view)
        {
            _dataCenter = dataCenter;
            _view = view;
        }

        public void HandleDrag()
        {
            var model = _view.Model;
            var position = _view.CurrentPosition;
            // Matches on rounded coordinates, so a drag position of (3.4, 7.6) finds an item at
            // (3, 8). The dragged item itself and items with a SlotId are skipped, and the first
            // match wins.
            var target = _dataCenter.MapModel.GetMapItems()
                .FirstOrDefault(item => item.ItemId != model.ItemId
                                        && item.IsMovable
                                        && item.Size == model.Size
                                        && string.IsNullOrEmpty(item.SlotId)
                                        && Mathf.RoundToInt(item.Coords.x) == Mathf.RoundToInt(position.x)
                                        && Mathf.RoundToInt(item.Coords.y) == Mathf.RoundToInt(position.y));

            // Also covers null against null, so nothing is highlighted again every frame.
            if (target == _target)
            {
                return;
            }

            // Clearing the old highlight first keeps at most one item lit.
            SetHighlight(_target, false);
            _target = target;
            SetHighlight(_target, true);
        }

        public bool IsSwapAvailable()
        {
            return _target != null;
        }

        /// <summary>
        /// The dragged item takes the target's place and the target the dragged item's.
        /// </summary>
        public void Swap()
        {
            if (_target == null)
            {
                return;
            }

            var model = _view.Model;
            // The target gets the dragged model's stored coordinates, not the view's current
            // position.
            _dataCenter.MapModel.SwapMapItems(
                model.ItemId, (int)_target.Coords.x, (int)_target.Coords.y,
                _target.ItemId, (int)model.Coords.x, (int)model.Coords.y);

            SetHighlight(_target, false);
            _target = null;
        }

        private void SetHighlight(IMapItemModel item, bool highlight)
        {
            if (item == null)
            {
                return;
            }

            // Views that are not IHighlightable stay unmarked.
            var highlightable = _dataCenter.MapView.GetMapItemView(item.ItemId) as IHighlightable;
            if (highlightable != null)
            {
                highlightable.Highlight(highlight);
            }
        }
    }
}
