/*
 * A market carousel entry for a buildable map item. SetEnvironment must supply the data center,
 * GUI manager, market manager and shared logic before Init runs. Init computes the cost and the
 * resource deficit: clan resources are used in carrier state and player resources otherwise, plus
 * any material deficit. It then sets the item limit and required headquarters level, recomputes
 * the lock state and renders either the locked or the normal view. Locked-area definitions take a
 * separate path that replaces the click handler and derives cost, count, limit and lock from the
 * clan locked-area model. Subclasses can change limits, counts, costs and texts through the
 * virtual getters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Extension;
using Rambo.Gui.Data;
using Rambo.Locales;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Tutorial;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Market
{
    internal class MapItemElement : MarketElement
    {
        /// <summary>
        /// This is a plain delegate field, so Init can reset it with null before adding a handler.
        /// OnClick invokes it with this element.
        /// </summary>
        public Action<MapItemElement> Clicked;

        #region Fields

        [SerializeField]
        protected Text _nameText;
        [SerializeField]
        protected Text _descText;
        [SerializeField]
        private Text _countText;
        [SerializeField]
        protected BidirectionalText _lockedText;
        [SerializeField]
        protected Text _durationText;
        [SerializeField]
        protected GameObject _durationBlock;
        [SerializeField]
        protected Image _image;
        [SerializeField]
        protected RectTransform _normalBlock;
        [SerializeField]
        protected RectTransform _lockedBlock;
        [SerializeField] protected PriceElement[] _resources;
        [SerializeField] protected SpecialButton _curButton;
        [SerializeField] protected SpritesMap _spritesMap;
        [SerializeField] protected Color _nameAvailableColor;
        [SerializeField] protected Color _deskAvailableColor;
        [SerializeField] protected Color _frameLockedColor = Color.gray;
        [SerializeField] protected Color _nameLockedColor = Color.black;
        [SerializeField] protected Color _descLockedColor = Color.black;
        [SerializeField] protected Color _imageLockedColor = Color.gray;

        /// <summary>
        /// Holds the current count and the cap for this item type. RecheckLimitsState sets Locked
        /// once the count reaches the cap.
        /// </summary>
        private int _itemsCount;
        private int _itemsLimit;
        /// <summary>
        /// InitLockView compares this with the current headquarters level. When the two are equal,
        /// it shows "maximum reached" instead of an upgrade prompt.
        /// </summary>
        protected int _requiredLimitControllingBuildingLevel;
        private int _currentLimitControllingBuildingLevel;

        protected IDataCenter _dataCenter;
        protected IGuiManager _guiManager;
        protected ISharedLogic _logic;

        /// <summary>
        /// Holds the restriction flags that failed in the last RecheckLimitsState. It is None when
        /// every check passed or when there is no restriction.
        /// </summary>
        private RestrictionFlags _usatisfiedRestrictionFlags;

        #endregion

        public PlayerResources Cost
        {
            get;
            private set;
        }

        public bool Locked
        {
            get;
            private set;
        }

        public LocalizedString LockedInfo
        {
            // Reading returns the label's original text as localized, while setting writes the
            // displayed text.
            get { return _lockedText.OriginalText.AsLocalized(); }
            set { _lockedText.text = value; }
        }

        public int Count
        {
            get { return _itemsCount; }
        }

        public int Limit
        {
            get { return _itemsLimit; }
        }

        public void SetEnvironment(
            IDataCenter dataCenter,
            IGuiManager guiManager,
            MarketManager marketManager,
            ISharedLogic logic)
        {
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _marketManager = marketManager;
            _logic = logic;
        }

        public override void Init(MarketElementData element)
        {
            base.Init(element);
            // Removes any greying left from an earlier Init before the lock state is recomputed.
            DesaturateItem(false);
            var deficitResources = new PlayerResources();

            // In carrier state, the cost and sufficiency come from clan resources. Otherwise they
            // come from player resources, where mines are priced by their researched level and
            // other items use level 0.
            if (GameStateTools.IsCarrier(GameStateManager.GameState))
            {
                Cost = Data.Def.GetClanBuildCost();
                _dataCenter.ClanManager.Resources.IsEnough(Cost, out deficitResources);
            }
            else
            {
                var mineDef = Data.Def as MineDef;
                var mineLevel = mineDef != null
                    ? _dataCenter.ResearchModel.GetMineLevel(Data.DefId)
                    : 0;
                Cost = Data.Def.GetBuildCost(mineLevel);
                _dataCenter.PlayerModel.IsResourcesEnough(Cost, out deficitResources);
            }

            if (Data.Def.materialBuildCost != null)
            {
                // The material deficit is added to the currency deficit. If deficitResources is
                // null, the material deficit is used on its own.
                var deficit =
                    PlayerResources.Create(new MaterialSpendTool(Data.Def.materialBuildCost, _logic).GetDeficitResources());
                deficitResources = deficitResources != null ? deficitResources + deficit : deficit;
            }

            // These values must be set before RecheckLimitsState, which compares the item count
            // with _itemsLimit.
            _itemsLimit = GetItemsLimit();
            _requiredLimitControllingBuildingLevel = GetRequiredLimitControllingBuildingLevel();

            RecheckLimitsState();

            // The private overload renders the view from the cost, limits and lock state computed
            // above.
            Init(deficitResources);

            // Locked areas skip the generic limits. Existing Clicked handlers are replaced by
            // OnCleanerClicked, and the first ClanLockedAreaModel on the map drives cost, count
            // and lock. First throws if the map has none.
            if (Data.Def is LockedAreaDef)
            {
                Clicked = null;
                Clicked += OnCleanerClicked;
                InitLockedAreaItem(_dataCenter.MapModel.GetMapItems<ClanLockedAreaModel>().First());
            }
        }

        public override void Clear()
        {
            base.Clear();
            // Hides every price slot so a reused element shows no old costs.
            foreach (var resource in _resources)
            {
                resource.gameObject.SetActive(false);
            }
        }

        protected virtual int GetRequiredLimitControllingBuildingLevel()
        {
            return Data.RequiredLevel;
        }

        protected virtual int GetCurrentLimitControllingBuildingLevel()
        {
            // In carrier state the limit depends on the clan headquarters level, otherwise on the
            // player's own headquarters level.
            return GameStateTools.IsCarrier(GameStateManager.GameState)
                ? _dataCenter.MapModel.HeadquartersModel.Level
                : _dataCenter.MapModel.OwnHeadquartersLevel;
        }

        protected virtual string GetLimitControllingBuildingUpgradeRequiredText()
        {
            return GameStateTools.IsCarrier(GameStateManager.GameState)
                ? "clanheadquarters_upgrade_required"
                : "headquarters_upgrade_required";
        }

        protected virtual int GetItemsLimit()
        {
            return _dataCenter.MapModel.GetMapItemsLimit(Data.Def.type);
        }

        protected virtual int GetItemsCount()
        {
            return _dataCenter.MapModel.GetMapItemsCountByType(Data.Def.type);
        }

        #region Setters

        private void Init(PlayerResources deficitResources)
        {
            // This must be read before InitLockView, which compares it with the required level.
            _currentLimitControllingBuildingLevel = GetCurrentLimitControllingBuildingLevel();

            _curButton.TutorialName = Data.DefId;

            _nameText.text = Data.Def.GetFormattedName().ToUpperInvariant();
            _descText.text = Data.Def.shortDesc.Localize();

            var loader = ResourceStorage.Instance.Get<Sprite>(Data.Def.icon);
            if (loader != null)
                loader.GetAsset(sprite =>
                {
                    // Unity's overloaded equality makes a destroyed Image compare equal to null,
                    // so a callback that arrives late does nothing.
                    if (_image == null) { return; }
                    _image.sprite = sprite;
                    _image.enabled = true;
                });

            // Only one of the two blocks is shown, chosen by Locked.
            _normalBlock.gameObject.SetActive(!Locked);
            _lockedBlock.gameObject.SetActive(Locked);

            if (Locked)
            {
                InitLockView();
            }
            else
            {
                InitNormalView(deficitResources);
            }

            UpdateStatusIcon();
        }

        private void OnCleanerClicked(MapItemElement marketElement)
        {
            // A locked area only shows its lock reason, and only when that text is not empty.
            if (marketElement.Locked)
            {
                if (!string.IsNullOrEmpty(marketElement.LockedInfo))
                {
                    _guiManager.ShowAlert(marketElement.LockedInfo);
                }
            }
            else
            {
                var lockedAreaModel = _dataCenter.MapModel.GetMapItems<ClanLockedAreaModel>().First();
                // In carrier state, the area is upgraded only if the player's clan map restriction
                // allows editing carrier items.
                if (GameStateTools.IsCarrier(GameStateManager.GameState) && !_dataCenter.ClanManager.GetSelfMapRestriction().CanEditCarrierItems())
                {
                    _guiManager.ShowAlert("buiding_locked_during_war".Localize());
                    return;
                }

                lockedAreaModel.Upgrade(_guiManager);
                // After starting the upgrade, this closes the market screen if it is open.
                _guiManager.TryGet<ScreenMarket>(z => z.Close());
            }
        }

        private void InitLockedAreaItem(ClanLockedAreaModel lockedAreaModel)
        {
            // Cost is the upgrade cost from the current level. The count shown is the level plus 1
            // out of the total number of levels, so level 1 of 4 levels shows 2/4.
            Cost = lockedAreaModel.Def.GetClanUpgradeCost(lockedAreaModel.Level);
            PlayerResources deficitResources;
            _dataCenter.ClanManager.Resources.IsEnough(Cost, out deficitResources);
            _itemsCount = lockedAreaModel.Level + 1;
            _itemsLimit = ((MapItemDef)lockedAreaModel.Def).levels.Length;
            // The required headquarters level is looked up for _itemsLimit + 1, one past the
            // number of levels.
            _requiredLimitControllingBuildingLevel = _dataCenter.MapModel
                .GetRequiredHeadquartersLevel(((MapItemDef)lockedAreaModel.Def).type, _itemsLimit + 1);

            var loader = ResourceStorage.Instance.Get<Sprite>(Data.Def.icon);
            loader.GetAsset(sprite =>
            {
                _image.sprite = sprite;
                _image.enabled = true;
            });

            Locked = false;
            RestrictionFlags restrictionFlags;
            // Checks the restriction on upgrading from the current level. Indexing levels by Level
            // requires Level to be below levels.Length.
            if (!_dataCenter.RestrictionManager.IsRestrictionSatisfied(((MapItemDef)lockedAreaModel.Def).levels[lockedAreaModel.Level].upgrade.restriction, out restrictionFlags))
            {
                Locked = true;
                // With Locked already true, Init runs InitLockView. The code below then replaces
                // the locked text only when the clan headquarters restriction is the unmet one.
                Init(deficitResources);

                _normalBlock.gameObject.SetActive(!Locked);
                _lockedBlock.gameObject.SetActive(Locked);

                int requiredHQLevel;
                if (((MapItemDef)lockedAreaModel.Def).levels[lockedAreaModel.Level].upgrade.restriction
                    .HasClanHeadquartersRestriction(out requiredHQLevel)
                    && requiredHQLevel > _currentLimitControllingBuildingLevel)
                {
                    // The displayed level is requiredHQLevel + 1, matching the +1 shown in
                    // InitLockView.
                    LockedInfo = "clanheadquarters_upgrade_required".Localize(requiredHQLevel + 1);
                }
                DesaturateItem(true);
            }
            else
            {
                Init(deficitResources);
            }
        }

        #endregion

        public void OnClick()
        {
            if (Clicked != null)
                Clicked(this);
        }

        private void InitLockView()
        {
            // When the current level equals the required level and no restriction failed, the cap
            // is reached. Otherwise the text asks for an upgrade to required + 1. For example, a
            // required level of 3 shows an upgrade prompt with 4.
            if (_currentLimitControllingBuildingLevel == _requiredLimitControllingBuildingLevel && _usatisfiedRestrictionFlags==RestrictionFlags.None)
            {
                LockedInfo = "maximum_buildings_reached_info".Localize();
            }
            else
            {
                LockedInfo = GetLimitControllingBuildingUpgradeRequiredText().Localize(_requiredLimitControllingBuildingLevel + 1);
            }
            DesaturateItem(true);
        }

        private void DesaturateItem(bool enable)
        {
            // GuiEffect applies or removes the grey look on this whole element's object.
            GuiEffect.DesaturateEnable(enable, gameObject, this);
        }

        protected virtual List<KeyValuePair<string, int>> GetCostList()
        {
            return Cost.GetDataSorted();
        }

        protected virtual void InitResourcesView(PlayerResources deficitResources = null)
        {
            // Fills price slots in GetCostList order and stops when the slots run out, so extra
            // cost entries are not shown.
            var costList = GetCostList();

            int count = 0;
            foreach (KeyValuePair<string, int> kvp in costList)
            {
                if (count >= _resources.Length)
                {
                    break;
                }

                Sprite sprite = null;
                // Hero boost consumables use their own definition icon. Every other key takes its
                // sprite from _spritesMap.
                if (_logic.Defs.heroBoostConsumables.ContainsKey(kvp.Key))
                {
                    var def = _logic.Defs.heroBoostConsumables[kvp.Key];
                    IResource<Sprite> loader = ResourceStorage.Instance.Get<Sprite>(def.icon);
                    // Asset is read directly, so an icon that has not loaded yet gives null and
                    // falls back to _spritesMap.
                    sprite = loader.Asset;
                }

                _resources[count].Init(
                    sprite == null ? _spritesMap.GetSprite(kvp.Key) : sprite,
                    kvp.Value,
                    deficitResources != null ? deficitResources.GetData().ContainsKey(kvp.Key) : false);

                _resources[count].gameObject.SetActive(true);
                count++;
            }
        }

        protected virtual void InitNormalView(PlayerResources deficitResources = null)
        {
            InitResourcesView(deficitResources);

            // The count label is optional on this prefab, so it is filled only when assigned.
            if (_countText != null)
            {
                _countText.text = string.Format("{0}/{1}", _itemsCount, _itemsLimit);
            }

            if (Data.Def.buildDuration.HasValue)
            {
                _durationText.text = Converter.MsToFormatedString(Data.Def.buildDuration.Value);
            }
            // The duration block is hidden when the definition has no build duration.
            _durationBlock.SetActive(Data.Def.buildDuration.HasValue);
        }

        private void OnDestroy()
        {
            Clicked = null;
        }

        protected override string GetMarketManagerName()
        {
            return Data.Def.name;
        }

        protected override MarketType GetMarketManagerType()
        {
            return MarketManager.GetType(Data.Def.marketType);
        }

        /// <summary>
        /// Recomputes the count and Locked. Locked is true when the count is at least the limit,
        /// for example 3 with a limit of 3. It is also true when the definition's restriction
        /// fails, and the failed flags are recorded for InitLockView.
        /// </summary>
        public void RecheckLimitsState()
        {
            _itemsCount = GetItemsCount();

            Locked = _itemsCount >= _itemsLimit;

            _usatisfiedRestrictionFlags = RestrictionFlags.None;
            if (Data.Def.restriction != null)
            {
                Locked |= !_dataCenter.RestrictionManager.IsRestrictionSatisfied(Data.Def.restriction, out _usatisfiedRestrictionFlags);
            }
        }
    }
}
