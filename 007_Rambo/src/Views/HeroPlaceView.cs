/*
 * Shows a hero placed on the map and keeps its visuals in step with the hero's data. Once the map
 * object is ready it loads the hero model by its def id. While the view is selected it shows a
 * move effect, an optional damage-zone circle, highlighted boosted items and the hero's defense
 * set bonuses. Init subscribes to the hero's level, fusion, skill-slot and ability events, and
 * OnDispose removes those handlers again. The range-effect flag is recomputed whenever skill slots
 * or abilities change, and it is read on every selection change and when the hero finishes
 * loading. In a carrier game state Init checks whether this hero belongs to the local player,
 * which decides the name label and the button text.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Fx;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Views
{
    public class HeroPlaceView : MapItemView<HeroPlaceModel>
    {
        /// <summary>
        /// Created once, on the first map-object init, and anchored at the "EffectPoint" child;
        /// OnDispose stops any load still pending.
        /// </summary>
        private HeroLoader _loader;
        /// <summary>
        /// Ensures the hero model is requested only once, even if OnMapObjectInited runs again.
        /// </summary>
        private bool _inited;
        /// <summary>
        /// Set only in Init, in carrier state, when the first CurrentLocationHeroes key mapped to
        /// this hero equals the local player id; it drives the user-name label and GetButtonText.
        /// </summary>
        private bool _isOurCarrierHero;
        /// <summary>
        /// Cached result of HasRangedSkillEffect, first filled during Init and refreshed on every
        /// skill-slot or ability change; it decides whether a damage-zone circle is created.
        /// </summary>
        private bool _hasRangeEffect;

        /// <summary>
        /// Selecting creates the damage zone (for ranged heroes), refreshes boosted items and the
        /// zone indicator, and fills the defense bonus labels; deselecting destroys the zone and
        /// clears the map's boosted items. Both paths then update the user-name label.
        /// </summary>
        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);

            bool isVisible = IsThisSelected;
            if (isVisible)
            {
                if (_hasRangeEffect)
                {
                    CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
                }
                UpdateMovingEffects();

                UpdateBonusIcon();
            }
            else
            {
                if (_hasRangeEffect)
                {
                    DestroyEffect(EffectType.DamageZone);
                }
                // Removes the highlights that UpdateMovingEffects registered through
                // SetBoostedItems.
                DataCenter.MapView.ClearBoostedItems();
            }

            UpdateUserName();
        }

        /// <summary>
        /// Keeps only those ability-set bonuses whose def reports IsDefense, pairs each icon with
        /// its localized name, and writes the same list to the current stats and to the menu
        /// labels; with no matching bonus an empty list replaces earlier effects.
        /// </summary>
        private void UpdateBonusIcon()
        {
            var abilitySetBonuses = new List<MapItemMenuLabels.EffectData>();
            var heroBonuses = _model.Hero.GetAbilitySetBonuses();
            foreach (var bonus in heroBonuses)
            {
                var abilitySetBonus = DataCenter.Defs.heroAbilitySetBonuses[bonus.id];
                if (abilitySetBonus.IsDefense())
                {
                    abilitySetBonuses.Add(new MapItemMenuLabels.EffectData
                    {
                        Icon = abilitySetBonus.icon,
                        Text = abilitySetBonus.name.Localize()
                    });
                }
            }

            _currentStats.Effects = abilitySetBonuses;
            _menuManager.SetEffectData(abilitySetBonuses);
        }

        /// <summary>
        /// Has an effect only for the local player's carrier hero: the name label is removed while
        /// the hero is selected and added back otherwise.
        /// </summary>
        private void UpdateUserName()
        {
            if (!_isOurCarrierHero)
            {
                return;
            }
            if (IsThisSelected)
                _menuManager.RemoveUserName();
            else
                _menuManager.AddUserName();
        }

        /// <summary>
        /// The current position is cast to int, truncating it to grid coordinates, so (3.7, 5.2)
        /// queries cell (3, 5). The items this hero affects from that cell are registered with the
        /// map view under the hero id, and the zone indicator shows whenever map-zone effects apply
        /// at this position.
        /// </summary>
        protected override void UpdateMovingEffects()
        {
            var affectedItems = DataCenter.MapModel.HeroEffectManager.GetAffectedItems(_model.Hero, (int)_curPos.x, (int)_curPos.y);
            DataCenter.MapView.SetBoostedItems(_model.HeroId, affectedItems);
            var hasAffectedMapZoneEffects = _model.GetAffectedMapZoneEffects(false, _curPos).HasEffects;
            SetZoneEffectVisible(hasAffectedMapZoneEffects);
        }

        /// <summary>
        /// Empty overrides, so requests to add or remove a boost highlight on this view do nothing.
        /// </summary>
        public override void AddBoostedEffect(List<Rambo.Models.HeroEffectManager.EffectSources.HeroEffectSource> heroes)
        {

        }

        public override void RemoveBoostedEffect()
        {

        }

        protected override string GetObjectLevelText()
        {
            return _model.GetObjectLevelText();
        }

        /// <summary>
        /// base.Init runs first because it sets _model; calling the skill-slot handler directly
        /// then fills _hasRangeEffect before any selection occurs.
        /// </summary>
        public override void Init(IMapItemModel model, Elravan.Common.ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable);
            OnHeroSkillSlotsChanged(_model.Hero.Data.skillSlots);
            _model.Hero.Data.levelChanged += OnModelLevelChanged;
            _model.Hero.Data.fusionCounterChanged += OnFusionCounterChanged;
            _model.Hero.Data.skillSlotsChanged += OnHeroSkillSlotsChanged;
            _model.Hero.AbilitiesChanged += OnHeroAbilitiesChanged;
            if (GameStateTools.IsOurCarrier(GameStateManager.GameState))
            {
                // Collects every player key whose current-location hero is this hero, and only the
                // first key is compared with the local player id.
                var ourHero = DataCenter.HeroesModel.CurrentLocationHeroes.Where(kvp => kvp.Value == _model.Hero).Select(kvp => kvp.Key).ToArray();
                if (ourHero.Length > 0)
                {
                    string id = ourHero[0].ToString();
                    if (id == DataCenter.PlayerModel.PlayerId)
                        _isOurCarrierHero = true;
                }
            }
        }

        private void UpdateRangeEffect()
        {
            _hasRangeEffect = _model.Hero.HasRangedSkillEffect();
        }

        private void OnHeroAbilitiesChanged()
        {
            UpdateRangeEffect();
        }

        private void OnHeroSkillSlotsChanged(SlotSkillItem[] skillSlots)
        {
            UpdateRangeEffect();
        }

        /// <summary>
        /// Level and fusion changes both rebuild and show the menu, so it reflects the new values.
        /// </summary>
        private void OnModelLevelChanged(int level)
        {
            InitAndShowMenu();
        }

        private void OnFusionCounterChanged(int value)
        {
            InitAndShowMenu();
        }

        /// <summary>
        /// Callback for the damage-zone effect; it expects a CircleRange component on the spawned
        /// object and stretches the circle from 0 to the hero's effect radius.
        /// </summary>
        private void OnRangeEffectCreated(GameObject effectObject)
        {
            var effectCircle = effectObject.GetComponent<CircleRange>();
            effectCircle.SetRange(0, _model.Hero.GetEffectRadius());
        }

        /// <summary>
        /// Runs its body once, and only after _mapObject exists. The Complete handler caches the
        /// render helper (searching inactive children too) and, if this view is still the selected
        /// one when loading ends, creates the move effect sized to the item plus the range circle.
        /// This covers a selection made while the model was still loading.
        /// </summary>
        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();

            if (!_inited && _mapObject != null)
            {
                _inited = true;
                if (_loader == null)
                {
                    _loader = new HeroLoader(DataCenter, transform.Find("EffectPoint"));
                    _loader.Complete += hero =>
                    {
                        _renderHelper = hero.GetComponentInChildren<RenderHelper>(true);
                        if (EventProvider.Selected == this && gameObject != null)
                        {
                            CreateEffect(EffectType.Move, effect =>
                            {
                                var moveEffect = effect.GetComponent<MoveEffect>();
                                if (moveEffect != null)
                                    moveEffect.SetSize(Size);
                            });

                            if (_hasRangeEffect)
                                CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
                        }
                    };
                }

                string skinId = _model.Hero.Data.defId;
                _loader.LoadHero(skinId);
            }
        }

        /// <summary>
        /// The local carrier hero shows the player's own name. In carrier state any other hero
        /// shows the name of the matching member in the cached info of the player's own clan. It
        /// returns null when no key matches, the clan is not cached, the member is absent or has no
        /// player info, and outside carrier state.
        /// </summary>
        protected override string GetButtonText()
        {
            if (_isOurCarrierHero)
                return DataCenter.PlayerModel.Name;
            if (GameStateTools.IsOurCarrier(GameStateManager.GameState) && DataCenter.HeroesModel.CurrentLocationHeroes != null)
            {
                var ourHero = DataCenter.HeroesModel.CurrentLocationHeroes.Where(kvp => kvp.Value == _model.Hero).Select(kvp => kvp.Key).ToArray();
                if (ourHero.Length == 0)
                    return null;
                string id = ourHero[0].ToString();
                var clan = DataCenter.ClanManager.GetCachedClanInfo(DataCenter.ClanManager.OwnClan.id);
                if (clan == null || !clan.memberInfos.ContainsKey(id) || clan.memberInfos[id].playerInfo == null)
                    return null;
                else
                    return clan.memberInfos[id].playerInfo.Name;
            }
            return null;
        }

        /// <summary>
        /// Does not call the base. Info is always added, BoostHero only on the primary owned map,
        /// and Cancel (move to storage) only when the model is removable.
        /// </summary>
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
        {
            buttons.Add(CanvasButtonType.Info, ViewInfo);
            if (DataCenter.MapModel.IsPrimaryOwnedMap())
            {
                buttons.Add(CanvasButtonType.BoostHero, Upgrade);
            }

            if (_model.IsRemovable)
            {
                buttons.Add(CanvasButtonType.Cancel, MoveToStorage);
            }
        }

        protected override void InitMenu()
        {
            base.InitMenu();

            // Reapplies the name label after the base rebuilds the menu.
            UpdateUserName();
        }

        private void Upgrade()
        {
            lanvetor.rambo.client.queries.ReturnType_getMaxHeroLevel levelData;
            var tab = BoostHeroDialog.DialogTab.Boost;
            // Opens the dialog on the first tab that applies: Boost if possible, otherwise Fuse,
            // otherwise SkillSlots.
            if (!_model.Hero.CanBoost(out levelData))
            {
                tab = _model.Hero.CanFuse() ? BoostHeroDialog.DialogTab.Fuse : BoostHeroDialog.DialogTab.SkillSlots;
            }
            // TryCreate can return null, in which case no dialog opens.
            BoostHeroDialog heroUpgradeDialog = BoostHeroDialog.TryCreate(DataCenter, _guiManager);
            if (heroUpgradeDialog != null)
            {
                heroUpgradeDialog.Init(_model.HeroId, tab);
            }
        }

        /// <summary>
        /// Hands the move to the model, then shows a localized hint alert.
        /// </summary>
        private void MoveToStorage()
        {
            _model.MoveToStorage();
            _guiManager.ShowAlert("hero_place_remove_hint".Localize());
        }

        /// <summary>
        /// In carrier state the dialog lists the clan heroes keyed by this place's owner id and
        /// passes _isOurCarrierHero. Otherwise it lists all of the player's heroes and passes true.
        /// </summary>
        private void ViewInfo()
        {
            IEnumerable<Hero> heroes = null;
            if (GameStateTools.IsCarrier(GameStateManager.GameState))
            {
                heroes = DataCenter.HeroesModel.ClanHeroes.Where(h => h.Key == _model.OwnerId).Select(h => h.Value.Data);
                _guiManager.ShowDialog<InfoHeroDialog>(true).Init(_model.Hero.Id, heroes.ToList(), _isOurCarrierHero);
            }
            else
            {
                heroes = DataCenter.HeroesModel.Heroes.Select(h => h.Value.Data);
                _guiManager.ShowDialog<InfoHeroDialog>(true).Init(_model.HeroId, heroes, true);
            }
        }

        /// <summary>
        /// Undoes what Init and selection set up: it removes the four hero event handlers, stops a
        /// pending model load and clears boosted items if this view is selected, all before base
        /// disposal.
        /// </summary>
        protected override void OnDispose()
        {
            if (_model != null)
            {
                _model.Hero.Data.levelChanged -= OnModelLevelChanged;
                _model.Hero.Data.fusionCounterChanged -= OnFusionCounterChanged;
                _model.Hero.Data.skillSlotsChanged -= OnHeroSkillSlotsChanged;
                _model.Hero.AbilitiesChanged -= OnHeroAbilitiesChanged;
            }

            if (_loader != null)
            {
                _loader.StopLoadingHero();
            }

            if (IsThisSelected)
            {
                DataCenter.MapView.ClearBoostedItems();
            }

            base.OnDispose();
        }
    }
}
