/*
 * Runs a horizontal chest item carousel that scrolls itself one page of constraintCount items at a
 * time. Init applies the layout settings, measures the scroller in world space, builds a Carousel
 * over the items with this object as its item factory, and starts the Autoscroll coroutine. Items
 * are sized relative to _center, a tracked world x that usually equals the scroller's middle. It
 * drifts while scrolling at either end, and DeoffsetCenter eases it back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Carousel;
using Rambo.SharedLogic;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.ChestInfo
{
    public class ChestInfoCarousel : MonoBehaviour, ICarouselFactory<ChestItemData>
    {
        private const float AutoScrollDelay = 2f;
        private const float AutoScrollDuration = 1f;
        /// <summary>
        /// World distance under which _center counts as back at the scroller's middle.
        /// </summary>
        private const float ScrollPrecision = 0.01f;

        [SerializeField] private CarouselHorizontalScroller _scroller;
        [SerializeField] private GridLayoutGroup _layout;
        private Carousel<ChestItemData> _carousel;
        private ISharedLogic _sharedLogic;
        private IGuiManager _guiManager;
        private GameObject _prefab;

        public List<ChestInfoCarouselItem> VisibleItems { get; private set; }
        public float ScrollerWidth { get; private set; }
        public Vector2 WorldCenter { get; private set; }

        private List<ChestItemData> _items;

        /// <summary>
        /// World x that items are sized against; it moves away from WorldCenter.x only during edge
        /// moves.
        /// </summary>
        private float _center;


        /// <summary>
        /// Geometry and VisibleItems are set up before the carousel is built, because Create, the
        /// carousel's factory method, needs ScrollerWidth and adds to VisibleItems. An existing
        /// carousel is kept and not given the new items, so call Clear before re-initializing with
        /// another list.
        /// </summary>
        public void Init(ISharedLogic sharedLogic, IGuiManager guiManager, List<ChestItemData> items,
            GameObject prefab, GridLayoutSettings layoutSettings)
        {
            _prefab = prefab;
            layoutSettings.Apply(_layout);

            CalculateGeometry();
            if (VisibleItems == null)
            {
                VisibleItems = new List<ChestInfoCarouselItem>();
            }

            _sharedLogic = sharedLogic;
            _guiManager = guiManager;
            _items = items;

            if (_carousel == null)
            {
                _carousel = new Carousel<ChestItemData>(
                    _scroller,
                    this);
                _carousel.Init(_items);
            }

            _center = WorldCenter.x;
            StartAutoscroll();
        }

        /// <summary>
        /// Nulls the carousel and the item list and stops every coroutine, so the next Init builds
        /// everything afresh.
        /// </summary>
        public void Clear()
        {
            if (_carousel != null)
            {
                _carousel.Clear();
                _carousel = null;
            }

            if (VisibleItems != null)
            {
                VisibleItems.Clear();
                VisibleItems = null;
            }

            StopAllCoroutines();
        }

        public void StartAutoscroll()
        {
            StartCoroutine(Autoscroll());
        }

        /// <summary>
        /// Resets the tracked center to the scroller's middle and stops all coroutines, including
        /// Autoscroll.
        /// </summary>
        public void StopAutoscroll()
        {
            _center = WorldCenter.x;
            StopAllCoroutines();
            StartCoroutine(DeoffsetCenter());
        }

        private IEnumerator Autoscroll()
        {
            // With no more items than constraintCount there is nothing to page through, so the
            // coroutine ends.
            if (_items.Count <= _layout.constraintCount)
            {
                yield break;
            }

            yield return new WaitForSeconds(AutoScrollDelay);
            _scroller.StopMovement();

            // Starts from the visible item closest to the tracked center and heads toward the side
            // it lies on; an item exactly at the center gives direction 1.
            ChestInfoCarouselItem nearestItem =
                VisibleItems.SelectMinArg(x => Mathf.Abs(x.View.position.x - _center));
            int direction = (int) Mathf.Sign(nearestItem.View.position.x - _center);

            ChestInfoCarouselItem target = nearestItem;
            int targetIdx = _items.IndexOf(target.Data);

            while (true)
            {
                // Edge indices are the first and last constraintCount items; with 10 items and 3
                // per page they are 0–2 and 7–9. A drifted center is eased back before any
                // non-edge move.
                bool isEdge = targetIdx <= _layout.constraintCount - 1 ||
                              targetIdx >= _items.Count - _layout.constraintCount;
                bool isCenterOffsetted = Mathf.Abs(_center - WorldCenter.x) > ScrollPrecision;
                if (!isEdge && isCenterOffsetted)
                {
                    yield return StartCoroutine(DeoffsetCenter());
                }

                yield return StartCoroutine(MoveLayout(target.View, isEdge));
                yield return new WaitForSeconds(AutoScrollDelay);

                int itemIdx = _items.IndexOf(target.Data);
                // Direction reverses at the ends, so with 10 items and 3 per page the targets run
                // 2, 5, 8, 5, 2 and so on. The clamp keeps the index within 0 to 9.
                if (itemIdx <= _layout.constraintCount - 1)
                {
                    direction = 1;
                }

                if (itemIdx >= _items.Count - _layout.constraintCount)
                {
                    direction = -1;
                }

                targetIdx = Mathf.Clamp(itemIdx + direction * _layout.constraintCount, 0, _items.Count - 1);

                ChestItemData nextItem = _items[targetIdx];
                // Falls back to the visible item nearest in index when the next item has no
                // visible view.
                target = VisibleItems.FirstOrDefault(x => x.Data == nextItem);
                if (target == null)
                {
                    target = VisibleItems.SelectMinArg(x => Mathf.Abs(_items.IndexOf(x.Data) - targetIdx));
                    // targetIdx follows the substitute, so the next edge check uses the item
                    // actually moved to.
                    targetIdx = _items.IndexOf(target.Data);
                }
            }
        }

        /// <summary>
        /// Each frame moves by deltaTime times the starting offset over AutoScrollDuration, so at
        /// full speed the offset is covered in about one second. At an edge, the layout moves half
        /// of each step and _center moves the other half toward the target. The loop ends once the
        /// remaining gap is under one scaled step.
        /// </summary>
        private IEnumerator MoveLayout(Transform target, bool edge)
        {
            float coeff = 1f;
            if (edge)
            {
                coeff = 0.5f;
            }

            float offset = _center - target.position.x;
            while (true)
            {
                float step = Time.deltaTime * offset / AutoScrollDuration;
                if (Mathf.Abs(_center - target.position.x) < Mathf.Abs(step * coeff))
                {
                    break;
                }

                _layout.transform.Translate(step * coeff, 0, 0);
                if (edge)
                {
                    _center -= step * coeff;
                }

                yield return 0;
            }
        }

        /// <summary>
        /// Moves _center back to WorldCenter.x in about AutoScrollDuration, resizing items after
        /// each frame; it ends at once when already within ScrollPrecision.
        /// </summary>
        private IEnumerator DeoffsetCenter()
        {
            float offset = WorldCenter.x - _center;

            if (Mathf.Abs(offset) < ScrollPrecision)
            {
                yield break;
            }

            while (true)
            {
                float step = Time.deltaTime * offset / AutoScrollDuration;
                if (Mathf.Abs(WorldCenter.x - _center) < Mathf.Abs(step))
                {
                    break;
                }

                _center += step;
                yield return 0;
                UpdateItemsSize();
            }
        }

        /// <summary>
        /// Instantiates the prefab under parent and wraps its IChestInfoItem component with the
        /// scroller width and the items per page. The wrapper is then recorded in VisibleItems.
        /// </summary>
        public ICarouselItem<ChestItemData> Create(RectTransform parent)
        {
            var viewModel = _prefab.InstantiateInParent(parent, false).GetComponent<IChestInfoItem>();
            var item = new ChestInfoCarouselItem(viewModel, _sharedLogic, _guiManager, ScrollerWidth,
                _layout.constraintCount);
            VisibleItems.Add(item);
            return item;
        }

        public void OnScrollValueChanged(Vector2 position)
        {
            UpdateItemsSize();
        }

        private void UpdateItemsSize()
        {
            foreach (var item in VisibleItems)
            {
                item.UpdateSize(_center);
            }
        }

        /// <summary>
        /// GetWorldCorners fills bottom-left, top-left, top-right and bottom-right. Width is
        /// therefore bottom-right x minus bottom-left x, and WorldCenter is the middle of the
        /// bottom edge; only its x is used here.
        /// </summary>
        private void CalculateGeometry()
        {
            Vector3[] corners = new Vector3[4];
            ((RectTransform) _scroller.transform).GetWorldCorners(corners);

            ScrollerWidth = corners[3].x - corners[0].x;
            WorldCenter = (corners[3] + corners[0]) / 2;
        }

        /// <summary>
        /// Decrements i after a removal so the element shifted into that slot is checked next.
        /// </summary>
        private void ClearDisposedItems()
        {
            for (int i = 0; i < VisibleItems.Count; i++)
            {
                ChestInfoCarouselItem item = VisibleItems[i];
                if (item.IsDisposed)
                {
                    VisibleItems.RemoveAt(i);
                    i--;
                }
            }
        }
    }
}
