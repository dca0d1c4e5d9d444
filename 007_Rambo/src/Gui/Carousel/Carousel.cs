using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rambo.Gui.Carousel
{
    /// <summary>
    /// A list of data shown as items of a scroller, one item made by the factory for each entry.
    /// An object pinned to the top stays first, before the items.
    /// </summary>
    public class Carousel<TData>
    {
        private readonly CarouselScroller _scroller;
        private readonly ICarouselFactory<TData> _factory;
        private readonly List<TData> _data = new List<TData>();
        private readonly List<ICarouselItem<TData>> _items = new List<ICarouselItem<TData>>();
        private GameObject _pinned;

        /// <summary>
        /// Raised after the items were made anew or refreshed.
        /// </summary>
        public event Action swapUpdate;

        /// <summary>
        /// With an item size, every item is laid out at that size whatever its own; a pinned
        /// object given here is pinned to the top at once.
        /// </summary>
        public Carousel(CarouselScroller scroller, ICarouselFactory<TData> factory, GameObject pinned = null, Vector2? itemSize = null)
        {
            _scroller = scroller;
            _factory = factory;
            if (itemSize.HasValue)
                _scroller.ItemSize = itemSize;
            if (pinned != null)
                PinToTop(pinned);
        }

        public void Init(IEnumerable<TData> data)
        {
            ClearItems();
            _data.Clear();
            _data.AddRange(data);

            foreach (var entry in _data)
            {
                var item = _factory.Create(_scroller.Content);
                item.Init(entry);
                _items.Add(item);
            }

            _scroller.Arrange();
            OnSwapUpdate();
        }

        /// <summary>
        /// Makes the items anew, then scrolls to the entry at the start index, if there is one,
        /// and then runs the callback (which may set the scroll position itself).
        /// </summary>
        public void Init(IEnumerable<TData> data, Action onInit, int? startIndex)
        {
            Init(data);

            if (startIndex.HasValue && startIndex.Value >= 0 && startIndex.Value < _items.Count)
                _scroller.ScrollToItem(_items[startIndex.Value].Rect);

            if (onInit != null)
                onInit();
        }

        /// <summary>
        /// Takes the new data: with as many entries as items, the items are bound to them again;
        /// else the items are made anew.
        /// </summary>
        public void Update(IEnumerable<TData> data)
        {
            var entries = data.ToList();
            if (entries.Count != _items.Count)
            {
                Init(entries);
                return;
            }

            _data.Clear();
            _data.AddRange(entries);
            Update();
        }

        /// <summary>
        /// Binds each item to its entry again, for data that changed in place.
        /// </summary>
        public void Update()
        {
            for (var i = 0; i < _items.Count; i++)
                _items[i].Init(_data[i]);

            OnSwapUpdate();
        }

        public void ScrollTo(TData data, Action callback = null)
        {
            var item = _items.FirstOrDefault(i => EqualityComparer<TData>.Default.Equals(i.Data, data));
            if (item != null)
                _scroller.ScrollToItem(item.Rect);

            if (callback != null)
                callback();
        }

        public void ResetScroller()
        {
            _scroller.StopMovement();
            _scroller.Content.anchoredPosition = Vector2.zero;
        }

        /// <summary>
        /// The index of the first entry whose item starts in the view, -1 with no items.
        /// </summary>
        public int GetFirstIndex()
        {
            var offset = _scroller.Content.anchoredPosition;
            for (var i = 0; i < _items.Count; i++)
            {
                var position = _items[i].Rect.anchoredPosition + offset;
                if (position.x >= 0f && position.y <= 0f)
                    return i;
            }

            return _items.Count > 0 ? 0 : -1;
        }

        public void PinToTop(GameObject pinned)
        {
            ClearPinned();
            _pinned = pinned;
            pinned.transform.SetParent(_scroller.Content, false);
            pinned.transform.SetAsFirstSibling();
            _scroller.Arrange();
        }

        /// <summary>
        /// Lets go of the pinned object; its owner closes it.
        /// </summary>
        public void ClearPinned()
        {
            if (_pinned != null)
                _pinned.transform.SetParent(null, false);
            _pinned = null;
        }

        /// <summary>
        /// Closes the items and keeps the data.
        /// </summary>
        public void ClearItems()
        {
            foreach (var item in _items)
            {
                item.Clear();
                item.Close();
            }

            _items.Clear();
        }

        public void Clear()
        {
            ClearItems();
            ClearPinned();
            _data.Clear();
            _scroller.Clear();
        }

        private void OnSwapUpdate()
        {
            if (swapUpdate != null)
                swapUpdate();
        }
    }
}
