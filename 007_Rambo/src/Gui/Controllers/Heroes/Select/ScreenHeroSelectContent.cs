/*
 * Declares the contract the hero selection screen uses for its tab panels, plus a base class for
 * those panels. The base keeps the hero action data and card disabler handed over by the screen,
 * applies the grid layout before the carousel initialises, and offers helpers for the title, the
 * select or no-items text and scrolling to a hero. Subclasses raise ReturnHome and Refresh through
 * protected methods; Clear drops all their subscribers, so the owner subscribes again after every
 * Init.
 */
using Elravan.Common;
using Elravan.Locale;
using Elravan.Gui;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Controllers.Lottery;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Elravan.Utils;
using lanvetor.rambo.gameData;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Heroes.Select
{
    interface IScreenHeroSelectContent : IScreenCarouselContent
    {
        event Action ReturnHome;

        event Action Refresh;

        bool IsClosing { get; set; }

        /// <summary>
        /// Through the interface heroDisabler defaults to null, which the base stores as given.
        /// </summary>
        void SetHeroActionData(HeroActionData data, Func<HeroData, DisabledHeroCardParams> heroDisabler = null);

        void UpdateElement(string element);
    }

    abstract class ScreenHeroSelectContent<T> : ScreenCarouselContent<T>, IScreenHeroSelectContent
        where T : ScreenHeroSelectData
    {
        protected HeroActionData _targetHeroActionData;
        protected Func<HeroData, DisabledHeroCardParams> _heroDisabler;

        [SerializeField]
        protected Text _noItemsText;
        [SerializeField]
        private GridLayoutSettings _layoutSettings;
        [SerializeField]
        private Text _heroesLabelText;
        [SerializeField]
        private Text _heroesSelectText;

        protected ScreenHeroSelectContent()
        {
        }

        public bool IsClosing { get; set; }

        public event Action ReturnHome;

        public event Action Refresh;

        public void SetHeroActionData(HeroActionData data, Func<HeroData, DisabledHeroCardParams> heroDisabler)
        {
             _heroDisabler = heroDisabler;
            _targetHeroActionData = data;
        }

        /// <summary>
        /// The grid settings go onto the content's GridLayoutGroup before the base initialisation.
        /// </summary>
        public override void Init()
        {
            _layoutSettings.Apply(_scrollRect.Content.GetComponent<GridLayoutGroup>());
            base.Init();
        }

        /// <summary>
        /// Matches on a substring of the item name, so "Hero1" also updates an item named "Hero12".
        /// </summary>
        public void UpdateElement(string elementName)
        {
            _scrollRect.Content.GetChildren<HeroSelectItem>(item => item.name.Contains(elementName) || item.name == elementName, item =>
            {
                item.UpdateContent();
            });
        }

        /// <summary>
        /// Also drops every ReturnHome and Refresh subscriber, so the screen must subscribe again
        /// after each Init.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            if (_noItemsText != null) { _noItemsText.gameObject.SetActive(false); }
            ReturnHome = null;
            Refresh = null;
        }

        public void ShowHeroItemById(int id, bool higlight = true, Action callback = null)
        {
            // Only entries that are HeroData can match; with no match nothing is highlighted or
            // scrolled and callback is not called.
            var heroData = _entries.FirstOrDefault(z => (z as HeroData)?.HeroId == id);
            if (heroData != null)
            {
                heroData.Highlight = higlight;
                _carousel.ScrollTo(heroData, callback);
            }
        }

        protected void SetTitle(string title)
        {
            _heroesLabelText.text = title.ToUpperInvariant();
        }

        /// <summary>
        /// With no entries the select prompt is hidden and the no-items text is shown; the Button
        /// under that text shows only when showGotoButton is true.
        /// </summary>
        protected void SetSelectText(string selectKey, string noItemsKey, bool showGotoButton = true)
        {
            // no heroes text logic
            if (_entries.Count == 0)
            {
                _heroesSelectText.gameObject.SetActive(false);
                _noItemsText.gameObject.SetActive(true);
                _noItemsText.text = LocalizedStringExtensions.Localize(noItemsKey);
                _noItemsText.gameObject.GetComponentInChildren<Button>().gameObject.SetActive(showGotoButton);
            }
            else
            {
                _heroesSelectText.gameObject.SetActive(true);
                _heroesSelectText.text = LocalizedStringExtensions.Localize(selectKey);
            }
        }

        /// <summary>
        /// Raises ReturnHome only when it has a subscriber.
        /// </summary>
        protected void ConfirmReturningHome()
        {
            if (ReturnHome != null) { ReturnHome(); }
        }

        /// <summary>
        /// Raises Refresh only when it has a subscriber.
        /// </summary>
        protected void OnRefresh()
        {
            if (Refresh != null) { Refresh(); }
        }
    }
}
