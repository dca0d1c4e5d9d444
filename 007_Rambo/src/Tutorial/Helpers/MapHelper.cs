/*
 * Tutorial helper whose methods are chosen through ActionHandler and SkipHandler attributes. An
 * item string that parses as an int is an item id; anything else is compared with the model's
 * DefId. Each skip handler first clears any earlier wait, then subscribes to item selection, a
 * ground tap action or item creation. Every completion clears all waits before FireSkipAction.
 * ClearSkipEvents is the single teardown for the shared state in _watchedViews, _groundTap and
 * _awaitedItem, so at most one wait is live at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rambo.Input;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// The tutorial's work on the base map: highlighting, selecting and unlocking map items (named
    /// by their def id, or by their id), and waiting for the player to tap an item, a point of the
    /// ground, or for an item to be there.
    /// </summary>
    public class MapHelper : BaseHelper
    {
        /// <summary>
        /// Used when the step gives no "radius" value.
        /// </summary>
        private const float DefaultTapRadius = 2f;

        private readonly ITapProvider _tapProvider;
        /// <summary>
        /// Views whose ObjectSelected is subscribed, kept so ClearSkipEvents can unsubscribe
        /// exactly them.
        /// </summary>
        private readonly List<IMapItemView> _watchedViews = new List<IMapItemView>();
        /// <summary>
        /// The handle returned by the tap provider; disposing it cancels the ground tap wait.
        /// </summary>
        private WorldTargetTapHandler _groundTap;
        /// <summary>
        /// The item string a wait is matching against, or null when no item wait is live.
        /// </summary>
        private string _awaitedItem;

        public MapHelper(IDataCenter dataCenter, ITapProvider tapProvider) : base(dataCenter)
        {
            _tapProvider = tapProvider;
        }

        /// <summary>
        /// The view of the item named by an id (a number) or by a def id (the first such item).
        /// </summary>
        public static IMapItemView FindItemView(IDataCenter dataCenter, string item)
        {
            int itemId;
            // "42" is looked up as item id 42, and "-1" also parses as an id. Any other text
            // returns the first view in GetMapItemViews order whose model's DefId equals it, or
            // null.
            if (int.TryParse(item, out itemId))
            {
                return dataCenter.MapView.GetMapItemView(itemId);
            }

            return dataCenter.MapView.GetMapItemViews().FirstOrDefault(view => view.Model != null && view.Model.DefId == item);
        }

        public IMapItemView FindItemView(string item)
        {
            return FindItemView(_dataCenter, item);
        }

        [ActionHandler(TutorStartActionType.UnlockObject)]
        protected void UnlockObject(string value, Dictionary<string, string> additionalParams)
        {
            var view = FindItemView(value);
            // With no extended input module nothing changes. When no item matches, null is passed
            // as the clickable object. A found view must be a Component, or the cast throws.
            var inputModule = EventSystemManager.ExtendedInputModule;
            if (inputModule != null)
            {
                inputModule.SetClickableObject(view != null ? ((Component)view).gameObject : null);
            }
        }

        [ActionHandler(TutorStartActionType.HiglightObjectOn)]
        protected void HiglightObjectOn(string value, Dictionary<string, string> additionalParams)
        {
            // Affects every matching item, while HiglightMapItemOn affects only the first match
            // and also shows an arrow.
            SetHighlight(value, true);
        }

        [ActionHandler(TutorStartActionType.HiglightObjectOff)]
        protected void HiglightObjectOff(string value, Dictionary<string, string> additionalParams)
        {
            SetHighlight(value, false);
        }

        /// <summary>
        /// An item's arrow and highlight together.
        /// </summary>
        [ActionHandler(TutorStartActionType.HiglightMapItemOn)]
        protected void HiglightMapItemOn(string value, Dictionary<string, string> additionalParams)
        {
            var view = FindItemView(value);
            if (view != null)
            {
                // Only the first match gets the highlight and the arrow, even when several items
                // share the def id.
                _dataCenter.MapView.HighlightMapItem(view.ItemId, true);
                _dataCenter.MapView.ShowMapItemArrow(view.ItemId);
            }
        }

        [ActionHandler(TutorStartActionType.HiglightMapItemOff)]
        protected void HiglightMapItemOff(string value, Dictionary<string, string> additionalParams)
        {
            var view = FindItemView(value);
            if (view != null)
            {
                _dataCenter.MapView.HighlightMapItem(view.ItemId, false);
                _dataCenter.MapView.HideMapItemArrow(view.ItemId);
            }
        }

        [ActionHandler(TutorStartActionType.SelectObject)]
        protected void SelectObject(string value, Dictionary<string, string> additionalParams)
        {
            // Views that aren't MapItemBase are skipped without notice.
            var view = FindItemView(value) as MapItemBase;
            if (view != null)
            {
                view.SetSelected();
            }
        }

        [ActionHandler(TutorStartActionType.ClearSelection)]
        protected void ClearSelection(string value, Dictionary<string, string> additionalParams)
        {
            MapItemBase.ClearSelection();
        }

        [SkipHandler(TutorSkipActionType.ObjectTap)]
        protected void WaitObjectTap(string value, Dictionary<string, string> additionalParams)
        {
            // Clearing first drops any earlier wait, so a tap on a previously watched item no
            // longer counts.
            ClearSkipEvents();
            _awaitedItem = value;
            foreach (var view in _dataCenter.MapView.GetMapItemViews())
            {
                // A def id can match several views. All of them are watched, and a tap on any one
                // ends the wait.
                if (Matches(view, value))
                {
                    view.ObjectSelected += OnObjectSelected;
                    _watchedViews.Add(view);
                }
            }
        }

        /// <summary>
        /// The value is the map point "x,y"; the step's "radius" (2 by default) is how far from it a
        /// tap counts.
        /// </summary>
        [SkipHandler(TutorSkipActionType.GroundTap)]
        protected void WaitGroundTap(string value, Dictionary<string, string> additionalParams)
        {
            ClearSkipEvents();
            // The value "3.5, 7" gives [3.5, 7], with the parts trimmed and parsed in the
            // invariant culture. Text that isn't a number throws here. Fewer than two parts throws
            // when parts[1] is read below, and extra parts are ignored.
            var parts = value.Split(',').Select(p => float.Parse(p.Trim(), CultureInfo.InvariantCulture)).ToArray();
            var radius = DefaultTapRadius;
            string radiusValue;
            if (additionalParams != null && additionalParams.TryGetValue("radius", out radiusValue))
            {
                radius = float.Parse(radiusValue, CultureInfo.InvariantCulture);
            }

            // The 2D map point is converted into a Vector3 by Converter, then handed to the tap
            // provider with the radius. OnGroundTapped runs when the provider reports a tap.
            var point = Converter.Vector2ToVector3(new Vector2(parts[0], parts[1]));
            _groundTap = _tapProvider.SetAction(OnGroundTapped, point, radius);
        }

        [SkipHandler(TutorSkipActionType.ObjectAvailable)]
        protected void WaitObjectAvailable(string value, Dictionary<string, string> additionalParams)
        {
            ClearSkipEvents();
            // If the item already exists, the skip fires at once and no subscription is made.
            if (FindItemView(value) != null)
            {
                FireSkipAction();
                return;
            }

            _awaitedItem = value;
            // Otherwise each newly created item is checked against the awaited string in
            // OnMapItemCreated.
            _dataCenter.MapView.OnMapItemCreated += OnMapItemCreated;
        }

        public override void ClearSkipEvents()
        {
            // Works with nothing registered. The list is empty, _groundTap is checked for null,
            // and _awaitedItem is simply reset.
            foreach (var view in _watchedViews)
            {
                view.ObjectSelected -= OnObjectSelected;
            }

            _watchedViews.Clear();
            _dataCenter.MapView.OnMapItemCreated -= OnMapItemCreated;
            _awaitedItem = null;

            if (_groundTap != null)
            {
                _groundTap.Dispose();
                _groundTap = null;
            }
        }

        private void SetHighlight(string item, bool highlight)
        {
            foreach (var view in _dataCenter.MapView.GetMapItemViews().Where(v => Matches(v, item)))
            {
                _dataCenter.MapView.HighlightMapItem(view.ItemId, highlight);
            }
        }

        /// <summary>
        /// The same rule as FindItemView. A number matches the item id, and other text matches
        /// DefId, never matching a view with no model.
        /// </summary>
        private static bool Matches(IMapItemView view, string item)
        {
            int itemId;
            return int.TryParse(item, out itemId)
                ? view.ItemId == itemId
                : view.Model != null && view.Model.DefId == item;
        }

        private void OnObjectSelected(IMapItemView view)
        {
            // Clearing happens before firing, so every watched view is unsubscribed and a later
            // tap on another one can't fire a second time.
            ClearSkipEvents();
            FireSkipAction();
        }

        private void OnGroundTapped()
        {
            ClearSkipEvents();
            FireSkipAction();
        }

        private void OnMapItemCreated(IMapItemView view)
        {
            // A created item that doesn't match is ignored and the wait goes on. The null check
            // also covers a call after the wait was cleared.
            if (_awaitedItem != null && Matches(view, _awaitedItem))
            {
                ClearSkipEvents();
                FireSkipAction();
            }
        }
    }
}
