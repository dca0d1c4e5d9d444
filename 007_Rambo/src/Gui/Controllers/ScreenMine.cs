/*
 * Shows a mine map with its cell name, its level and a row of hero slots whose count comes from
 * the cell's hero limit. Init finds the open global-map cell whose playerMapId matches the current
 * map and reads the mine def. It then fills the texts and slots and subscribes to hero,
 * mine-upgrade and mine-level events, which OnDispose unsubscribes. SetupUnits rebuilds every slot
 * whenever a hero's map id changes. Clicking a slot opens the hero selection screen with mine
 * action data, and the map button and Android back both return to the global map.
 */
using System;
using System.Collections.Generic;
using RSG;
using Rambo.Models;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common;
using Elravan.Locale;
using lanvetor;
using Rambo.Gui.Controllers.Elements;
using Rambo.GlobalMap;

namespace Rambo.Gui.Controllers
{
[Resource ("Gui/ScreenMine")]
public class ScreenMine : GuiController
{
#pragma warning disable 0649
    [SerializeField] private Button _mapButton;
    [SerializeField] private Text _mineLevelText;
    [SerializeField] private Text _unitsHeader;
    [SerializeField] private RectTransform _unitsContainer;
    [SerializeField] private GameObject _unitItemPrefab;
    [SerializeField] private Text _nameText;
    [SerializeField] private SpritesMap _spritesMap;

#pragma warning restore 0649

    /// <summary>
    /// Id of the current map, compared with each cell's playerMapId and each hero's mapId.
    /// </summary>
    private string _id;
    /// <summary>
    /// Key of the open cell found in Init; stays null when no cell matches.
    /// </summary>
    private string _cellId;
    private int _heroLimit;

    /// <summary>
    /// Slots currently shown; SetupUnits destroys them all and replaces the list on every call.
    /// </summary>
    private List<MineHeroElement> _items = new List<MineHeroElement>();

    public void Init()
    {
        _id = _logic.Data.map.id;
        foreach (KeyValuePair<string, lanvetor.rambo.gameData.GlobalMapCell> kvp in _logic.Data.self.globalMap.openCells)
        {
            if (kvp.Value.playerMapId == _id)
            {
                _cellId = kvp.Key;
                break;
            }
        }

        // Without a matching cell nothing is displayed and no events are subscribed.
        if (_cellId == null)
        {
            return;
        }

        var cell = _dataCenter.GlobalMapModel.GetOpenCell(_cellId);
        // The cell def is cast to the mine def type to read heroLimit.
        var cellDef = _logic.Defs.globalMap.cells[_cellId] as lanvetor.rambo.defData.GlobalMapCellMineDef;
        _nameText.text = cell.Name;
        _heroLimit = cellDef.heroLimit;
        OnMineLevelChanged(_logic.Queries.GetMineLevel());
        SetupUnits();
        _dataCenter.HeroesModel.HeroMapIdChanged += HeroesModelOnHeroMapIdChanged;
        _dataCenter.MapModel.MineUpgrade += OnMineUpgrade;
        _logic.Data.map.mineLevelChanged += OnMineLevelChanged;
    }

    void OnMineLevelChanged(int? level)
    {
        // The level is shown plus one, and a null level shows as 1; for example, level 2 displays
        // "3".
        _mineLevelText.text = (level.HasValue ? (level.Value + 1) : 1).ToString();
    }

    /// <summary>
    /// Keys of newItems and upgradedItems are map item ids stored as strings, and each entry raises
    /// one alert. Upgraded levels are shown plus one, like the mine level.
    /// </summary>
    void OnMineUpgrade(lanvetor.rambo.gameData.MineUpgrades upgrades)
    {
        foreach (KeyValuePair<string, int> newItem in upgrades.newItems)
        {
            int mapItemId = int.Parse(newItem.Key);
            var item = _dataCenter.MapModel.GetMapItem(mapItemId);
            string itemName = item.MapItemDef.name.Localize();
            _guiManager.ShowAlert("new_mine_defense_item".Localize(itemName));

        }
        foreach (KeyValuePair<string, int> upgradedItem in upgrades.upgradedItems)
        {
            int mapItemId = int.Parse(upgradedItem.Key);
            var item = _dataCenter.MapModel.GetMapItem(mapItemId);
            string itemName = item.MapItemDef.name.Localize();
            _guiManager.ShowAlert("upgraded_mine_defense_item".Localize(itemName, upgradedItem.Value + 1));

        }
    }

    protected override void OnDispose ()
    {
        _dataCenter.MapModel.MineUpgrade -= OnMineUpgrade;
        _dataCenter.HeroesModel.HeroMapIdChanged -= HeroesModelOnHeroMapIdChanged;
        _logic.Data.map.mineLevelChanged -= OnMineLevelChanged;
        base.OnDispose ();
    }

    private void HeroesModelOnHeroMapIdChanged(HeroModel _)
    {
        SetupUnits();
    }

    /// <summary>
    /// Lays out _heroLimit slots left to right. Each slot is placed at the running width, which
    /// then grows by the slot's width plus the 3-unit gap. With a limit of 3 and 100-wide slots,
    /// positions are 0, 103 and 206, and the container ends 309 wide. Heroes assigned to this map
    /// fill the slots in the order Heroes enumerates them, and any beyond the limit get no slot.
    /// </summary>
    private void SetupUnits()
    {
        const float gap = 3f;
        float width = 0f;
        float maxHeight = 0f;
        foreach (MineHeroElement item in _items)
        {
            Destroy(item.gameObject);
        }

        _items = new List<MineHeroElement>();
        var heroIds = new List<int>();
        foreach (KeyValuePair<int, HeroModel> hero in _dataCenter.HeroesModel.Heroes)
        {
            if (hero.Value.Data.mapId != null && hero.Value.Data.mapId == _id)
            {
                heroIds.Add(hero.Key);
            }
        }

        // The header shows the assigned count against the limit, e.g. 2 of 3.
        _unitsHeader.text = string.Format("used_heroes".Localize(), heroIds.Count, _heroLimit);
        for (int i = 0; i < _heroLimit; i++)
        {
            GameObject go = Instantiate(_unitItemPrefab);
            // Scale and rotation are reset after parenting so the prefab sits in the container's
            // own space.
            go.transform.SetParent(_unitsContainer);
            go.transform.localPosition = new Vector3(width, 0f);
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            var rectTransform = go.transform as RectTransform;
            width += rectTransform.sizeDelta.x + gap;
            maxHeight = Mathf.Max(maxHeight, rectTransform.sizeDelta.y);
            var mineHeroElement = go.GetComponent<MineHeroElement>();
            // Every slot, filled or empty, subscribes to the same click handler.
            mineHeroElement.ButtonClick += UnitOnButtonClick;
            _items.Add(mineHeroElement);
            if (i < heroIds.Count)
            {
                lanvetor.rambo.gameData.Hero heroData = _logic.Data.self.heroes[heroIds[i]];
                string spriteName = _dataCenter.Defs.heroes[heroData.defId].smallIcon;
                mineHeroElement.Init(spriteName, heroIds[i]);
            }
        }

        _unitsContainer.sizeDelta = new Vector2(width, maxHeight);
    }

    /// <summary>
    /// Builds mine action data for this cell and map, with the clicked hero id as the hero to
    /// replace.
    /// </summary>
    void UnitOnButtonClick(int? heroId)
    {
        var data = new HeroActionData();
        data.Type = HeroActionType.Mine;
        data.CellId = _cellId;
        data.MapId = _id;
        data.ReplacingHeroId = heroId;
        data.ShowAddHero = false;
        // Showing the hero screen closes this one: what it reads of the data center is taken first.
        var isPrimaryOwnedMap = _dataCenter.MapModel.IsPrimaryOwnedMap();
        var disabler = _dataCenter.HeroesModel.HeroDisablers.CommonDisabler;
        var screen = _guiManager.ShowScreen<Heroes.Select.ScreenHeroSelect>();
        screen.Init(data, true, null, isPrimaryOwnedMap,
            heroDisabler: disabler
        );
    }

    public void OnMapButtonClicked()
    {
        GameStateManager.OpenGlobalMap();
    }

    public override bool OnAndroidBackButton()
    {
        OnMapButtonClicked();
        return true;
    }
}
}
