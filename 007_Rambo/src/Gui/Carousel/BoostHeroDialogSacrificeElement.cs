/*
 * Shows one entry of a sacrifice list and keeps its selection mark in step with the entry's
 * Selected flag. The owner must call SetEnvironment before Init, because Init and the lock checks
 * read heroes and definitions through the data center. Init picks the icon and labels by the
 * entry's kind, and a tap flips Selected only when the hero is free. Clear and Close hide the
 * marks, and only Close also drops the owner's callback.
 */
using System;
using Rambo.Gui.Controllers.Heroes;
using Rambo.Services.ModelServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Carousel
{
    /// <summary>
    /// An entry of a sacrifice list: an own hero, a hero a recipe asks for or a consumable, with
    /// its selection mark. A tap switches the selection, unless the hero is locked or held by an
    /// npc chain; the owner hears of every tap.
    /// </summary>
    public class BoostHeroDialogSacrificeElement : MonoBehaviour, ICarouselItem<SacrificeEntry>
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _level;
        [SerializeField] private Text _fusion;
        [SerializeField] private GameObject _selected;
        [SerializeField] private GameObject _lockedMark;

        private IDataCenter _dataCenter;
        private Action<BoostHeroDialogSacrificeElement> _selectionChanged;

        public SacrificeEntry Data { get; private set; }

        public RectTransform Rect
        {
            get { return (RectTransform)transform; }
        }

        /// <summary>
        /// True only for an own-hero entry whose hero is found and has its locked flag set; a
        /// missing flag counts as not locked.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                var entry = Data as SacrificeEntryHero;
                var hero = entry != null ? _dataCenter.HeroesModel.GetOwnHero(entry.HeroId) : null;
                return hero != null && (hero.Data.locked ?? false);
            }
        }

        /// <summary>
        /// Asks the heroes model whether an npc chain holds this hero; recipe and consumable
        /// entries are never held.
        /// </summary>
        public bool IsNpcChainUsed
        {
            get
            {
                var entry = Data as SacrificeEntryHero;
                return entry != null && _dataCenter.HeroesModel.IsLockedByNpcChain(entry.HeroId);
            }
        }

        /// <summary>
        /// Must run before Init: Init, IsLocked and IsNpcChainUsed all read _dataCenter.
        /// </summary>
        public void SetEnvironment(IDataCenter dataCenter, Action<BoostHeroDialogSacrificeElement> selectionChanged)
        {
            _dataCenter = dataCenter;
            _selectionChanged = selectionChanged;
        }

        public void Init(SacrificeEntry data)
        {
            Data = data;

            // Only one of the three casts succeeds, so exactly one branch below fills the element;
            // an entry of any other kind keeps the previous icon and labels.
            var hero = data as SacrificeEntryHero;
            var heroDef = data as SacrificeEntryHeroDef;
            var consumable = data as SacrificeEntryConsmable;
            if (hero != null)
            {
                var model = _dataCenter.HeroesModel.GetOwnHero(hero.HeroId);
                _icon.SetLoadableSprite(model.Def.smallIcon);
                // The stored level counts from zero, so a hero stored at level 0 shows "1".
                SetLabel(_level, (model.Data.level + 1).ToString());
                // A null text hides the label, so the fusion count appears only when the entry
                // asks for it.
                SetLabel(_fusion, hero.ShowFuseData ? model.Data.fusionCounter.ToString() : null);
            }
            else if (heroDef != null)
            {
                _icon.SetLoadableSprite(_dataCenter.Defs.heroes[heroDef.DefId].smallIcon);
                SetLabel(_level, null);
                // Always shown for a recipe hero, since even "0" is a non-empty text.
                SetLabel(_fusion, heroDef.FusionCounter.ToString());
            }
            else if (consumable != null)
            {
                _icon.SetLoadableSprite(_dataCenter.Defs.heroBoostConsumables[consumable.ConsumableId].icon);
                SetLabel(_level, null);
                SetLabel(_fusion, null);
            }

            // Both checks return false for non-hero entries, so only own heroes can carry the lock
            // mark.
            _lockedMark.SetActive(IsLocked || IsNpcChainUsed);
            UpdateSelection();
        }

        public void OnSelectClick()
        {
            if (Data == null)
            {
                return;
            }

            // A locked or chain-held hero keeps its selection, but the callback below still runs
            // so the owner sees the tap.
            if (!IsLocked && !IsNpcChainUsed)
            {
                Data.Selected = !Data.Selected;
                UpdateSelection();
            }

            if (_selectionChanged != null)
            {
                _selectionChanged(this);
            }
        }

        /// <summary>
        /// Keeps the callback, so a pooled element can be filled again with Init.
        /// </summary>
        public void Clear()
        {
            Data = null;
            _selected.SetActive(false);
            _lockedMark.SetActive(false);
        }

        public void Close()
        {
            Clear();
            _selectionChanged = null;
        }

        /// <summary>
        /// Needs Data set; it is only called after Init or a tap on a filled element.
        /// </summary>
        private void UpdateSelection()
        {
            _selected.SetActive(Data.Selected);
        }

        /// <summary>
        /// An empty or null text hides the label's whole object instead of showing a blank.
        /// </summary>
        private static void SetLabel(Text label, string text)
        {
            label.gameObject.SetActive(!string.IsNullOrEmpty(text));
            label.text = text;
        }
    }
}
