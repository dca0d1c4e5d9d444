/*
 * Base for hero-selection lists shown in a carousel. SetEnvironment must come first to supply
 * data, logic, managers and the list animator. Init then applies the grid layout, builds the
 * carousel over _entries, which subclasses fill, and starts the animator on the items created.
 * Subclasses supply Create for carousel items and GetScrollEntry to map a def id to an entry.
 * Clear tears down the carousel, scroll position, entries and animator, and drops all ReturnHome
 * and Refresh subscribers, so callers must subscribe again after each Clear.
 */
namespace Rambo.Gui.Controllers.Heroes.Select
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    using Rambo.Models;
    using Rambo.Gui.Data;
    using Elravan.Locale;

    abstract class ScreenHeroSelectContent : MonoBehaviour, ICarouselFactory<ScreenHeroSelectEntry>
    {
        protected Carousel<ScreenHeroSelectEntry> _carousel;
        protected HeroActionData _targetHeroActionData;
        protected readonly List<ScreenHeroSelectEntry> _entries = new List<ScreenHeroSelectEntry>();

        [SerializeField]
        protected GameObject _itemPrefab;
        [SerializeField]
        protected GridLayoutGroup _container;
        [SerializeField]
        private GridLayoutSettings _layoutSettings;
        [SerializeField]
        private Text _noItemsText;
        [SerializeField]
        private Text _heroesLabelText;
        [SerializeField]
        private Text _heroesSelectText;
        [SerializeField]
        protected Carousel.CarouselScroller _scrollRect;

        public event Action ReturnHome;
        public event Action Refresh;

        public bool IsClosing { get; set; }

        protected Rambo.SharedLogic.ISharedLogic _logic;
        protected DataCenter _dataCenter;
        protected GuiManager _guiManager;
        private ListAnimator _animator;

        public void SetEnvironment(HeroActionData data, Rambo.SharedLogic.ISharedLogic logic, DataCenter dataCenter, GuiManager guiManager, ListAnimator animator)
        {
            _targetHeroActionData = data;
            _logic = logic;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _animator = animator;
        }

        public abstract ICarouselItem<ScreenHeroSelectEntry> Create();

        public virtual void Clear()
        {
            if (_carousel != null)
            {
                _carousel.Clear();
            }
            // With the carousel nulled, a second Clear skips the carousel step.
            _carousel = null;

            // reset scroll
            _scrollRect.StopMovement();
            _scrollRect.Content.anchoredPosition = Vector2.zero;
            _noItemsText.gameObject.SetActive(false);

            _entries.Clear();
            _animator.Clear();

            // Handlers attached before Clear won't fire once the content is reused.
            ReturnHome = null;
            Refresh = null;
        }

        public virtual void Init()
        {
            _layoutSettings.Apply(_container);
            _heroesSelectText.gameObject.SetActive(true);

            _carousel = new Carousel<ScreenHeroSelectEntry>(_scrollRect, this);
            // Builds the carousel over the current _entries, starting at index 0.
            _carousel.Init(_entries, 0);

            InitAnimator();
        }

        private void InitAnimator()
        {
            // Gathers every IListAnimatedItem under the scroll content at this moment, with a
            // function that always returns 0. ShowItem calls this again after scrolling so the
            // animator sees the children present then.
            _animator.Init(_scrollRect.Content.GetComponentsInChildren(typeof(IListAnimatedItem)).Cast<IListAnimatedItem>(), () => 0);
        }

        public void TryAnimate(bool isDialogOpened)
        {
            _animator.TryAnimate(isDialogOpened);
        }

        public void UpdateElement(string elementName)
        {
            // The equality test is already covered by Contains, so any child whose name contains
            // elementName matches. Each match is expected to carry a MarketElementBase.
            _scrollRect.Content.GetChildren(
                child => child.name.Contains(elementName) || (child.name == elementName),
                go => go.GetComponent<Rambo.Gui.Controllers.Elements.MarketElementBase>().UpdateContent());
        }

        /// <summary>
        /// Scrolls the carousel to the item.
        /// </summary>
        /// <param name="element">Item.</param>
        public void ShowItem(string element)
        {
            _carousel.ScrollTo(GetScrollEntry(element));
            InitAnimator();
        }


        /// <summary>
        /// Disables the scroll view.
        /// </summary>
        /// <param name="value">
        /// If set to <c>true</c> Scroll view scroll impossible.
        /// </param>
        public void LockScroll(bool value)
        {
            // The flag is inverted: true disables the scroll rect.
            _scrollRect.enabled = !value;
        }


        /// <summary>
        /// Scrolls view to the item.
        /// </summary>
        /// <param name="elementName">Item.</param>
        public void ScrollToItem(string elementName, bool hightlight = false)
        {
            // Every matching child repositions the container, so with several matches the last one
            // decides the offset.
            _scrollRect.Content.GetChildren(
                child => child.name.Contains(elementName) || (child.name == elementName),
                go =>
                {
                    var rect = (RectTransform)go.transform;

                    // Only x changes. For example, a child at localPosition.x 400 with width 200
                    // gives -(400 - 100) - 15 = -315; y is kept.
                    _container.GetComponent<RectTransform>().anchoredPosition = new Vector2(
                        -(rect.localPosition.x - rect.sizeDelta.x / 2.0f) - 15,
                        _container.GetComponent<RectTransform>().anchoredPosition.y
                    );

                    if (hightlight)
                    {
                        HighlightItem(go);
                    }
                });
        }


        /// <summary>
        /// Highlight specific item.
        /// </summary>
        /// <param name="item">Item.</param>
        private void HighlightItem(GameObject item)
        {
            var itemImage = item.GetComponentInChildren<Image>();
            if (itemImage != null)
            {
                // The glow material is loaded from Resources on each call and replaces the image's
                // material.
                Material glowMaterial = Resources.Load<Material>("Materials/TutorialButtonGlow");
                itemImage.material = glowMaterial;
            }
            else
            {
                Elravan.Log.Tracer.LogError("cant find image on item: " + item.name, Elravan.Log.TagType.UI);
            }
        }

        protected void SetSelectText(string selectKey, string noItemsKey)
        {
            // With no entries, the select prompt is hidden and the no-items text is shown instead.
            // Init is what re-activates the prompt.
            if (_entries.Count == 0)
            {
                _heroesSelectText.gameObject.SetActive(false);
                _noItemsText.gameObject.SetActive(true);
                _noItemsText.text = Locale.TryGet(noItemsKey);
            }
            else
            {
                _heroesSelectText.text = Locale.TryGet(selectKey);
            }
        }

        protected void SetTitle(string key, int count)
        {
            // The title is localized with the count and upper-cased culture-invariantly.
            _heroesLabelText.text = Locale.TryGet(key, count).ToUpperInvariant();
        }

        protected abstract ScreenHeroSelectEntry GetScrollEntry(string defId);

        protected void ConfirmReturningHome()
        {
            if (ReturnHome != null)
            {
                ReturnHome();
            }
        }

        protected void OnRefresh()
        {
            if (Refresh != null)
            {
                Refresh();
            }
        }
    }
}
