/*
 * Base for carousel screens: subclasses supply item views through Create, map ids to entries in
 * GetScrollEntry and fill _entries before Init builds a Carousel over that list. Clear tears the
 * carousel down, resets the scroll position and empties the entries, so the next Init builds a
 * fresh one. The services are looked up through the container on each access, so SetContainer must
 * run before any of them is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Elravan.Log;
using Elravan.Auth;
using Elravan.Social;
using Elravan.Common;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    abstract class ScreenCarouselContent<T> : MonoBehaviour, IScreenCarouselContent, ICarouselFactory<T>, IContainerDependent where T : CarouselContentData
    {
        [SerializeField] protected GameObject _itemPrefab;
        [SerializeField] protected CarouselScroller _scrollRect;

        protected Carousel<T> _carousel;
        /// <summary>
        /// The same list object is handed to the carousel in Init, so the entries added before Init
        /// are what it shows.
        /// </summary>
        protected readonly List<T> _entries = new List<T>();
        protected ListAnimator _animator;
        protected IServiceContainer _container;

        protected ISharedLogic _logic { get { return _container.Use<ISharedLogic>(); } }
        protected IDataCenter _dataCenter { get { return _container.Use<IDataCenter>(); } }
        protected IGuiManager _guiManager { get { return _container.Use<IGuiManager>(); } }

        #region ICarouselFactory

        public abstract ICarouselItem<T> Create(RectTransform parent);

        #endregion

        public void SetAnimator(ListAnimator animator)
        {
            _animator = animator;
        }

        public virtual void Init()
        {
            if (_carousel == null)
            {
                // Guarded so that repeated Init calls keep the existing carousel; Clear must run
                // first to rebuild it.
                _carousel = new Carousel<T>(_scrollRect, this);
                _carousel.Init(_entries);
            }
        }

        public virtual void Clear()
        {
            if (_carousel != null)
                _carousel.Clear();
            // Set to null so that the next Init constructs a new carousel.
            _carousel = null;

            _scrollRect.StopMovement();
            _scrollRect.Content.anchoredPosition = Vector2.zero;
            _entries.Clear();

            if (_animator != null)
                _animator.Clear();
        }

        public virtual void ShowItem(string element, bool highlight = true, Action cb = null)
        {
            var entry = GetScrollEntry(element);
            // When no entry matches, null is still passed to ScrollTo.
            if (entry != null)
                entry.Highlight = highlight;
            _carousel.ScrollTo(entry, cb);
        }

        protected abstract T GetScrollEntry(string defId);

        public void TryAnimate(bool isDialogOpened)
        {
            // The item list is rebuilt on each call from the IListAnimatedItem components
            // currently under the scroll content, with a callback that always returns 0;
            // SetAnimator must have been called first.
            _animator.Init(_scrollRect.Content.GetComponentsInChildren(typeof(IListAnimatedItem)).Cast<IListAnimatedItem>(), () => { return 0; });
            _animator.TryAnimate(isDialogOpened);
        }

        public void LockScroll(bool value)
        {
            // Disabling the scroller component stops user scrolling.
            _scrollRect.enabled = !value;
        }

        public void SetContainer(IServiceContainer container)
        {
            _container = container;
            // The hook runs right after the container is stored, so overrides can already use the
            // service properties.
            OnContainerSet();
        }

        public virtual void OnContainerSet() { }

        public bool HasContainer
        {
            get { return _container != null; }
        }

        public void ShareContainer(IContainerDependent to)
        {
            to.SetContainer(_container);
        }
    }
}
