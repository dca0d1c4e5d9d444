/*
 * Lays out active indicators in pages of up to three icons, shows one page at a time with a marker
 * dot per page, and rotates pages on a swipe or on a timer. Indicators passed to AddIndicator are
 * kept in _indicators, and their active-state events maintain the priority-sorted
 * _activeIndicators list. Every change rebuilds the pages in UpdateGroups, which creates or closes
 * SwipingOneLineContainer pages along with their markers. SetActiveGroup moves the page to show
 * under _activeGroupParent and fades it in, while the previous page fades out back under this
 * transform. OnContainerSet must run before any page is shown, because it caches the layout
 * components and subscribes to swipe gestures.
 */
using System;
using System.Collections.Generic;
using Elravan.Log;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/SwipingIndicatorsRow")]
    public class SwipingContainer : BaseIndicatorContainer
    {
        private readonly int _groupIconsMaxCount = 3;    // used to convert list of icons into groups
        private float _fadeTime = 0.4f;
        /// <summary>
        /// Both delays are fractions of _fadeTime. The outgoing page starts fading at once, while
        /// the incoming page waits 0.4 × 0.75 = 0.3 s.
        /// </summary>
        private float _fadeScaleDelay = 0;
        private float _appearScaleDelay = 0.75f;
        /// <summary>
        /// Starting at double.MaxValue means no auto swap happens until OnOpened or OnEnable loads
        /// the view model's delay.
        /// </summary>
        private double _timeBeforeNextAutoSwap = double.MaxValue;

        [SerializeField]
        private SwipableIconsParent _activeGroupParent;

        [SerializeField]
        private Transform _swipeMarkersParent;

        /// <summary>
        /// The value -1 means no page is shown, and SetActiveGroup is the only place that assigns
        /// this field.
        /// </summary>
        private int _currentShowingGroup = -1;

        private List<SwipingOneLineContainer> _currentGroups = new List<SwipingOneLineContainer>();

        /// <summary>
        /// CreateGroup creates each page together with one marker, and DestroyGroup closes the two
        /// together.
        /// </summary>
        private Dictionary<SwipingOneLineContainer, SwipingGroupMarkerView> _groupMarkers
                                                                = new Dictionary<SwipingOneLineContainer, SwipingGroupMarkerView>();
        /// <summary>
        /// Holds every indicator given to this container, active or not; GetIndicators searches
        /// this list.
        /// </summary>
        private List<IIndicatorView> _indicators = new List<IIndicatorView>(20);

        // indicators are sorted by priority
        private List<IIndicatorView> _activeIndicators = new List<IIndicatorView>(20);
        /// <summary>
        /// Used with BinarySearch so that insertions keep _activeIndicators in comparer order.
        /// </summary>
        private IIndicatorViewComparer indicatorViewComparer = new IIndicatorViewComparer();

        private LayoutGroup _activeGroupParentLayoutGroup;
        private ContentSizeFitter _activeGroupParentSizeFitter;


        private double AutoSwapDelay
        {
            get { return ViewModel.AutoSwapDelay; }
        }


        public override void OnContainerSet()
        {
            base.OnContainerSet();
            
            // SetActiveGroupParentConstraints reads these cached components, so no page can be
            // activated before this runs.
            _activeGroupParentLayoutGroup = _activeGroupParent.GetComponent<LayoutGroup>();
            _activeGroupParentSizeFitter = _activeGroupParent.GetComponent<ContentSizeFitter>();
            _activeGroupParent.OnSwipeAction += OnGroupSwipe;
        }


        protected override void OnOpened()
        {
            base.OnOpened();

            _timeBeforeNextAutoSwap = AutoSwapDelay;
        }

        private void Update()
        {
            if (!ContainsViewModel)   return;
            // Auto swapping needs a view model to supply the delay and at least two pages to
            // rotate between.
            if (_currentGroups.Count < 2) return;

            // The countdown uses Time.deltaTime, so AutoSwapDelay is counted in seconds. It
            // restarts after each auto swap and after each manual swipe in OnGroupSwipe.
            _timeBeforeNextAutoSwap -= Time.deltaTime;
            if (_timeBeforeNextAutoSwap < 0)
            {
                _timeBeforeNextAutoSwap = AutoSwapDelay;
                Swipe(true);
            }
        }


        private void OnEnable()
        {
            if (ContainsViewModel)
            {
                _timeBeforeNextAutoSwap = AutoSwapDelay;
            }
        }

        protected override void UpdateContainerView()
        {
            base.UpdateContainerView();

            // An inactive object can't run fade coroutines, so pending fades jump straight to
            // their target alpha.
            if (gameObject.activeSelf == false)
                FlushGroupsAlpha();
        }


        public override void AddIndicator(IIndicatorView indicator)
        {
            _indicators.Add(indicator);
            indicator.Transform.SetParent(transform);
            // Calling the handler at once files an indicator that is already active into a page
            // without waiting for an event. An inactive one just stays parented here.
            OnIndicatorActiveChange(indicator, indicator.IsActive);

            indicator.OnActiveChange += OnIndicatorActiveChange;
        }

        public override void RemoveIndicator(IIndicatorView indicator)
        {
            indicator.OnActiveChange -= OnIndicatorActiveChange;
            _indicators.Remove(indicator);
            // The indicator leaves both lists before the pages are rebuilt, so the indicators
            // after it move up to fill its slot.
            _activeIndicators.Remove(indicator);

            UpdateGroups();
        }

        public override bool HasActiveIndicators()
        {
            return _activeIndicators.Count > 0;
        }

        public override int ActiveIndicatorsCount
        {
            get { return _activeIndicators.Count; }
        }

        public void Swipe(bool right)
        {
            if (_currentGroups.Count < 2)
                return;

            int index = _currentShowingGroup + (right ? 1 : -1);

            // Wraps around at the ends. With 3 pages, moving right from page 2 gives 3, which
            // becomes 0; moving left from page 0 gives -1, which becomes 2.
            index += index < 0 ? _currentGroups.Count : (index >= _currentGroups.Count ? -_currentGroups.Count : 0);

            SetActiveGroup(index);
        }

        private void OnIndicatorActiveChange(IIndicatorView indicator, bool active)
        {
            if (active)     // active state changed to true
            {
                int index = _activeIndicators.BinarySearch(indicator, indicatorViewComparer);
                // When no equal item exists, BinarySearch returns the bitwise complement of the
                // insertion point, which ~index recovers. When an equal-priority item exists, the
                // new indicator is inserted at that item's index.
                index = index < 0 ? ~index : index;
                _activeIndicators.Insert(index, indicator);
            }
            else            // active state changed to false
            {
                _activeIndicators.Remove(indicator);
                
                // Moving the view back under this transform takes it out of its page, so a page's
                // child count only counts shown indicators.
                indicator.Transform.SetParent(transform);
            }

            UpdateGroups();
        }


        private void FlushGroupsAlpha()
        {
            for (int i = 0; i < _currentGroups.Count; i++)
            {
                _currentGroups[i].SkipAnimation();
            }
        }

        // Dispatch icons by groups (icons per group are limited by _groupIconsMaxCount)
        private void UpdateGroups()
        {
            // Refreshing the view first makes an inactive container finish its pending fades
            // before the pages change.
            UpdateContainerView();

            for (int i = 0; i < _activeIndicators.Count; i++)
            {
                // For example, with 7 active indicators, indices 0-2 go to page 0, 3-5 to page 1
                // and 6 to page 2.
                int groupNumber = i / _groupIconsMaxCount;

                if (_currentGroups.Count < groupNumber + 1)
                {
                    CreateGroup();
                }
                // A page's AddIndicator reparents the view as the last sibling. Reapplying the
                // whole sorted list therefore restores priority order inside each page.
                _currentGroups[groupNumber].AddIndicator(_activeIndicators[i]);
            }

            // fromIndex is the number of pages needed, found by rounding the division up: 7
            // indicators give 7 / 3 = 2, plus 1 for the remainder, so pages from index 3 on are
            // closed.
            int fromIndex    = _activeIndicators.Count / _groupIconsMaxCount + (_activeIndicators.Count % _groupIconsMaxCount > 0 ? 1 : 0);
            int indicatorsIn = _currentGroups.Count;
            // Pages are removed from the end so that lower indices stay valid while the loop runs.
            for (int i = indicatorsIn - 1; i >= fromIndex; i--)
            {
                DestroyGroup(_currentGroups[i]);
                _currentGroups.RemoveAt(i);
            }

            _swipeMarkersParent.gameObject.SetActive(_currentGroups.Count > 1);
            _activeGroupParent.gameObject.SetActive(_currentGroups.Count > 0);

            if (_currentGroups.Count > 0)
            {
                // If the shown page no longer exists, the last page is shown instead; if no page
                // was shown yet, the first page is chosen.
                if (_currentShowingGroup >= _currentGroups.Count || _currentShowingGroup < 0)
                {
                    SetActiveGroup(_currentShowingGroup < 0 ? 0 : _currentGroups.Count - 1);
                }
            }
            else
            {
                SetActiveGroup(-1);
            }

            // Rebuilding at once applies the new parenting and size constraints in this frame
            // instead of waiting for the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_activeGroupParent.RectTransform());
        }

        private void CreateGroup()
        {
            SwipingOneLineContainer group = GuiManager.ShowComponent<SwipingOneLineContainer>(transform);
            _currentGroups.Add(group);
            // New pages start invisible and ignore raycasts; only SetActiveGroup makes a page
            // visible and clickable.
            group.Hide();
            group.BlockRayCast = false;

            SwipingGroupMarkerView swipingMarker = GuiManager.ShowComponent<SwipingGroupMarkerView>(_swipeMarkersParent.transform);
            swipingMarker.HighLight(false);
            _groupMarkers.Add(group, swipingMarker);
        }

        private void OnGroupSwipe(SwipableIconsParent.DragDirection direction)
        {
            _timeBeforeNextAutoSwap = AutoSwapDelay;

            // A leftward drag calls Swipe(true), which moves to the next page; a rightward drag
            // moves to the previous page.
            Swipe(direction == SwipableIconsParent.DragDirection.left);
        }

        private void DestroyGroup(SwipingOneLineContainer container)
        {
            if (container != null)
                container.Close();
            if (_groupMarkers[container] != null)
                _groupMarkers[container].Close();
        }

        private void SetActiveGroup(int index)
        {
            // Returning early also stops a repeated call for the current page from restarting its
            // fade.
            if (index == _currentShowingGroup) return;

            // Only indices past the end are refused; -1 is allowed and means that no page is
            // shown.
            if (index >= _currentGroups.Count)
            {
                Tracer.LogError("Active group index out of range", TagType.CORE);
                return;
            }

            // The old index may point past pages that UpdateGroups has just closed, and then there
            // is nothing to fade out.
            if (_currentShowingGroup >= 0 && _currentShowingGroup < _currentGroups.Count)
            {
                _currentGroups[_currentShowingGroup].transform.SetParent(transform);

                _currentGroups[_currentShowingGroup].Fade(1, 0, _fadeTime, _fadeTime * _fadeScaleDelay);
                _currentGroups[_currentShowingGroup].BlockRayCast = false;

                _groupMarkers[_currentGroups[_currentShowingGroup]].HighLight(false);
            }

            if (index >= 0)
            {
                // Fitting to content and aligning right is used for a lone page or a full page of
                // three. A partial page among several keeps the parent's size and aligns left.
                bool fitContent = _currentGroups.Count < 2 || _currentGroups[index].ActiveIndicatorsCount >= _groupIconsMaxCount;
                SetActiveGroupParentConstraints(fitContent);
                
                _currentGroups[index].transform.SetParent(_activeGroupParent.transform);

                _currentGroups[index].Fade(0, 1, _fadeTime, _fadeTime * _appearScaleDelay);
                _currentGroups[index].BlockRayCast = true;

                _groupMarkers[_currentGroups[index]].HighLight(true);
            }

            _currentShowingGroup = index;
        }

        public override IEnumerable<IIndicatorView> GetIndicators(Predicate<IIndicatorView> predicate)
        {
            return _indicators.FindAll(predicate);
        }

        private void SetActiveGroupParentConstraints(bool fitContent)
        {
            _activeGroupParentSizeFitter.enabled = fitContent;
            _activeGroupParentLayoutGroup.childAlignment = fitContent ? TextAnchor.MiddleRight : TextAnchor.MiddleLeft;
        }
    }

}
