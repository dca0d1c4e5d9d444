/*
 * Shows one buildable item in a market list. It works out the build cost from clan or player
 * resources depending on the game state, decides Locked by comparing how many items of its type
 * are built against the limit, and renders either a normal view (prices, count, build duration) or
 * a locked view (reason text, desaturated colors). The internal Init computes cost, limit and lock
 * state, then hands over to the private Init, which reads the headquarters level, fills texts and
 * icon, and picks a view. InitLockedAreaItem is a second entry point for clan locked-area
 * upgrades, where the lock comes from the headquarters level that the level restriction requires.
 */
using System;
using Rambo.Extension;
using Rambo.Models;
using Rambo.Tutorial;
using Rambo.Utils;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements
{
    public class MarketElement : MarketElementBase
    {
        [SerializeField]
        Text _nameText;

        [SerializeField]
        Text _descText;

        [SerializeField]
        Text _countText;

        [SerializeField]
        Text _lockedText;

        [SerializeField]
        Text _durationText;

        [SerializeField]
        GameObject _durationBlock;

        [SerializeField]
        Image _image;

        [SerializeField]
        Material _desaturateMaterial;


        [SerializeField]
        RectTransform _normalBlock;

        [SerializeField]
        RectTransform _lockedBlock;

        [SerializeField]
        Color _frameLockedColor = Color.gray;

        [SerializeField]
        Color _nameLockedColor = Color.black;

        [SerializeField]
        Color _descLockedColor = Color.black;

        [SerializeField]
        Color _imageLockedColor = Color.gray;

        [SerializeField]
        PriceElement[] _resources;


        [SerializeField]
        Vector2 _startResPos = Vector2.zero;

        [SerializeField]
        Vector2 _resPosOffset = Vector2.zero;

        [SerializeField]
        SpecialButton _curButton;

        [SerializeField]
        SpritesMap _spritesMap;


        /// <summary>
        /// Raised by OnClick with this element; cleared in OnDestroy.
        /// </summary>
        public Action<MarketElement> Clicked;
        public RectTransform Rect;
        public string DefId { get; private set; }
        public MapItemDef Def { get; private set; }

        public PlayerResources Cost { get; private set; }


        public bool Locked { get; private set; }

        /// <summary>
        /// Returns whatever text the locked view last wrote into the label.
        /// </summary>
        public string LockedInfo
        {
            get { return _lockedText.text; }
        }
        

        DataCenter _dataCenter;
        int _itemsCount;
        int _itemsLimit;
        /// <summary>
        /// Headquarters level returned for one more item than the current limit; InitLockView
        /// compares it with _curHeadquartersLevel.
        /// </summary>
        int _requiredHeadquartersLevel;
        int _curHeadquartersLevel;
        

        /// <summary>
        /// _dataCenter and Def must be set before RecheckLimitsState, which reads both.
        /// </summary>
        internal void Init(string defId, MapItemDef def, DataCenter dataCenter, Gui.GuiManager guiManager, MarketItemsComparer.RequiredLevelHandler handler)
        {
            Init(guiManager);
            Def = def;
            DefId = defId;
            _dataCenter = dataCenter;

            PlayerResources deficitResources;
            // In carrier state the cost is the clan build cost, checked against clan resources.
            // Otherwise the player's cost is used, and only mines pass their research level
            // (others pass 0).
            if (GameStateTools.IsCarrier(GameStateManager.GameState))
            {
                Cost = def.GetClanBuildCost();
                // Only the out deficit is used, to mark which price entries are short.
                _dataCenter.ClanManager.Resources.IsEnough(Cost, out deficitResources);
            }
            else
            {
                var mineDef = def as MineDef;
                var level = mineDef != null ? _dataCenter.ResearchModel.GetMineLevel(defId) : 0;
                Cost = def.GetBuildCost(level);
                _dataCenter.PlayerModel.IsResourcesEnough(Cost, out deficitResources);
            }

            _itemsLimit = _dataCenter.MapModel.GetMapItemsLimit(Def.type);
            // The handler is asked which headquarters level allows limit + 1 items; for a limit of
            // 3 it gives the level that allows a 4th.
            _requiredHeadquartersLevel = handler(Def.type, _itemsLimit + 1);
            // Sets _itemsCount and Locked before the private Init chooses the view.
            RecheckLimitsState();
            Init(deficitResources);
        }

        void Init(PlayerResources deficitResources)
        {
            // Carrier state reads the clan headquarters level; otherwise it reads the player's own
            // headquarters level.
            if (GameStateTools.IsCarrier(GameStateManager.GameState))
                _curHeadquartersLevel = _dataCenter.MapModel.HeadquartersModel.Level;
            else
                _curHeadquartersLevel = _dataCenter.MapModel.OwnHeadquartersLevel;

            _curButton.TutorialName = DefId;

            _nameText.text = Elravan.Locale.Locale.TryGet(Def.name).ToUpper();
            _descText.text = Elravan.Locale.Locale.TryGet(Def.shortDesc);
            
            // The icon is enabled only once the sprite arrives; if Get returns null, the image is
            // left untouched.
            var image = ResourceStorage.Instance.Get<Sprite>(Def.icon);
            if (image != null)
            {   
                image.GetAsset((sprite) =>
                {
                    _image.sprite = sprite;
                    _image.enabled = true;
                });
            }
            // Exactly one of the normal or locked blocks is active, following Locked.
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

        public void InitLockedAreaItem(string defId, MapItemDef def, DataCenter dataCenter, Rambo.Gui.GuiManager guiManager, ClanLockedAreaModel lockedAreaModel)
        {
            Init(guiManager);

            Def = def;
            DefId = defId;
            _dataCenter = dataCenter;
            // The cost is the clan upgrade cost for the locked area's current level.
            Cost = lockedAreaModel.Def.GetClanUpgradeCost(lockedAreaModel.Level);
            PlayerResources deficitResources;
            _dataCenter.ClanManager.Resources.IsEnough(Cost, out deficitResources);
            // The count shows the next level (Level + 1) against the number of levels in the def.
            _itemsCount = lockedAreaModel.Level + 1;
            _itemsLimit = def.levels.Length;
            _requiredHeadquartersLevel = _dataCenter.MapModel.GetRequiredHeadquartersLevel(def.type, _itemsLimit + 1);

            var image = ResourceStorage.Instance.Get<Sprite>(Def.icon);
            image.GetAsset((sprite) =>
            {
                _image.sprite = sprite;
                _image.enabled = true;
            });

            Locked = false;
            // Reads the current headquarters level the same way Init does, before comparing.
            if (GameStateTools.IsCarrier(GameStateManager.GameState))
                _curHeadquartersLevel = _dataCenter.MapModel.HeadquartersModel.Level;
            else
                _curHeadquartersLevel = _dataCenter.MapModel.OwnHeadquartersLevel;
            // Locked when the headquarters level required by the current level's upgrade
            // restriction is above the current headquarters level.
            if(lockedAreaModel.Def.levels[lockedAreaModel.Level].upgrade.restriction.headquarterLevel > _curHeadquartersLevel)
            {
                Locked = true;
                // With Locked true, the private Init runs InitLockView, and its text is
                // overwritten below by the restriction-based message.
                Init(deficitResources);
                _normalBlock.gameObject.SetActive(!Locked);
                _lockedBlock.gameObject.SetActive(Locked);
                
                var text = Elravan.Locale.Locale.TryGet("clanheadquarters_upgrade_required");
                // The shown level is the restriction plus one; a restriction of 4 shows 5.
                text = string.Format(text, lockedAreaModel.Def.levels[lockedAreaModel.Level].upgrade.restriction.headquarterLevel + 1);
                _lockedText.text = text;
                DesaturateItem();
            }
            else
            {
                Init(deficitResources);
            }
        }

        public void OnClick()
        {
            if (Clicked != null)
                Clicked(this);
        }

        void InitLockView()
        {
            // When the level needed for one more item equals the current level, the "maximum
            // reached" text is used. Otherwise the upgrade text shows the required level plus one;
            // for example, required 2 shows 3.
            if (_curHeadquartersLevel == _requiredHeadquartersLevel) 
            {
                string text = Elravan.Locale.Locale.TryGet("maximum_buildings_reached_info");
                _lockedText.text = text;
            }
            else
            {
                string text = GameStateTools.IsCarrier(GameStateManager.GameState)
                     ? Elravan.Locale.Locale.TryGet("clanheadquarters_upgrade_required")
                     : Elravan.Locale.Locale.TryGet("headquarters_upgrade_required");
                text = string.Format(text, _requiredHeadquartersLevel + 1);
                _lockedText.text = text;
            }

            DesaturateItem();
        }

        /// <summary>
        /// Each target is null-checked. The frame Image on this object and the icon both get locked
        /// colors and the desaturate material.
        /// </summary>
        void DesaturateItem()
        {
            if (_nameText != null)
            {
                _nameText.color = _nameLockedColor;
            }
            if (_descText != null)
            {
                _descText.color = _descLockedColor;
            }
            var image = GetComponent<Image>();
            if (image != null)
            {
                image.color = _frameLockedColor;
                image.material = _desaturateMaterial;
            }
            if (_image != null)
            {
                _image.color = _imageLockedColor;
                _image.material = _desaturateMaterial;
            }
        }


        /// <summary>
        /// Fills price slots in sorted order until the slots run out; with 4 cost entries and 3
        /// slots, only the first 3 show. A slot is flagged when its key appears in the deficit, and
        /// unused slots are left as they were.
        /// </summary>
        void InitNormalView(PlayerResources deficitResources = null)
        {
            var resList = Cost.GetDataSorted();
            var i = 0;
            foreach (var item in resList)
            {
                if (i >= _resources.Length) break;

                _resources[i].Init(_spritesMap.GetSprite(item.Key), item.Value, deficitResources != null ? deficitResources.GetData().ContainsKey(item.Key) : false);
                _resources[i].gameObject.SetActive(true);
                ++i;
            }

            // Shows count over limit, for example "2/5".
            _countText.text = string.Format("{0}/{1}", _itemsCount, _itemsLimit);
            if (Def.buildDuration != null)
            {
                _durationText.text = Converter.MsToFormatedString(Def.buildDuration.Value);
            }
            // The duration block is hidden when the def has no build duration.
            _durationBlock.SetActive(Def.buildDuration != null);
        }                

        /// <summary>
        /// y = start + (3 - maxCnt) * offset / 2 + curNum * offset, which centers maxCnt entries in
        /// a three-slot space. For example, maxCnt 1, curNum 0 and offset 10 give start + 10.
        /// </summary>
        Vector2 CalcResPos(int curNum, int maxCnt)
        {
            int cols = 3;
            
            return new Vector2()
            {
                x = _startResPos.x,
                y = _startResPos.y + cols*_resPosOffset.y/2 - maxCnt * _resPosOffset.y/2 + curNum * _resPosOffset.y 
            };
        }

        void OnDestroy()
        {
            Clicked = null;
        }

        protected override string GetMarketManagerName()
        {
            return Def.name;
        }

        protected override MarketType GetMarketManagerType()
        {
            return MarketManager.GetType(Def.marketType);
        }

        /// <summary>
        /// Recounts built items of this type from the map model; Locked becomes true once the count
        /// reaches the limit, so 5 of 5 is locked.
        /// </summary>
        public void RecheckLimitsState()
        {
            _itemsCount = _dataCenter.MapModel.GetMapItemsCountByType(Def.type);
            Locked = (_itemsCount >= _itemsLimit);
        }
    }
}
