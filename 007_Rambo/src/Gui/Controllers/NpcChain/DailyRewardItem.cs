/*
 * One tile of the daily reward chain or of the free reward panel, showing a single reward from a
 * ChainEventRewardDef. It picks the icon, tooltip and quantity from the first entry of the first
 * non-null reward category. Tiles created with a positive day are then drawn as claimed or ready
 * to claim by comparing the day with the player's streak count and claimed ids. Clicks go out
 * through ClickCallback. ShowRealRewardAnimation spawns a grab effect on the top canvas at the
 * tile's label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Locale;
using Rambo.Utils;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Fx;
using Rambo.Gui.Canvases;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.NpcChain
{
  public class DailyRewardItem : MonoBehaviour
  {
    [SerializeField] private Image _itemImage;
    [SerializeField] private Text _claimText;
    [SerializeField] private Image _claimBack;
    [SerializeField] private ButtonHelpTooltip _buttonHelpTooltip;
    [SerializeField] private Text _quantityText;
    [SerializeField] private Image _quantityBack;
    [SerializeField] private Image _heroPartsBack;
    [SerializeField] private Image _claimedImage;
    [SerializeField] private Image _backgroundImage;
    [SerializeField] private Material _availableToClaimMaterial;
    [SerializeField] private Sprite _realRewardSprite;
    [SerializeField] private GameObject _grabResourceEffectPrefab;
    [SerializeField] private ColorsMap _colorsMap;
    private IResource<Sprite> _spriteLoader;

    public bool IsReadyToClaim { get; private set; }
    public int RewardId { get; private set; }
    public int RowIndex { get; private set; }
    public ChainEventRewardDef RewardDef { get; private set; }

    public event Action<DailyRewardItem> ClickCallback;

    /// <summary>
    /// Reward categories are checked in the order resources, chests, consumables, heroes,
    /// heroParts. Only the first non-null category and its first entry are used. RewardId stores
    /// the day, and the default of -1 marks a tile that has no day.
    /// </summary>
    public void InitRewardItem(ISharedLogic logic, ChainEventRewardDef reward, int day = -1, int rowIndex = -1)
    {
      RewardDef = reward;
      RewardId = day;
      RowIndex = rowIndex;
      if (_heroPartsBack != null)
        _heroPartsBack.gameObject.SetActive(false);
      int quantity = 0;
      if (reward.resources != null)
      {
        // Any resource reward is shown with the fixed _realRewardSprite, whatever its key.
        quantity = reward.resources.First().Value;
        HandleRealReward();
      }
      else if (reward.chests != null)
      {
        KeyValuePair<string, int> chestReward = reward.chests.First();
        SetImageFromResourceStorage(logic.Defs.chests[chestReward.Key].icon);
        SetButtonHelpTooltip(logic.Defs.chests[chestReward.Key].desc.Localize());
        quantity = chestReward.Value;
      }
      else if (reward.consumables != null)
      {
        KeyValuePair<string, int> consumable = reward.consumables.First();
        HeroBoostConsumableDef boost = logic.Defs.heroBoostConsumables[consumable.Key];
        SetImageFromResourceStorage(boost.icon);
        // Medal boosts show a shared dialog title instead of their own description.
        SetButtonHelpTooltip(boost.IsMedal() ? "heroes_select_goto_boost_dialog_title".Localize() : boost.desc.Localize());
        quantity = consumable.Value;
      }
      else if (reward.heroes != null)
      {
        // Hero rewards leave quantity at 0, so the badge stays hidden.
        HeroBoostRewardDef heroBoostRewardDef = reward.heroes.First();
        SetImageFromResourceStorage(logic.Defs.heroes[heroBoostRewardDef.defId].dailyRewardIcon);
      }
      else if (reward.heroParts != null)
      {
        KeyValuePair<string, int> part = reward.heroParts.First();
        SetImageFromResourceStorage(logic.Defs.heroes[part.Key].smallIcon);
        if (_heroPartsBack != null)
          _heroPartsBack.gameObject.SetActive(true);
        SetButtonHelpTooltip("heroes_label_text_heropart".Localize(logic.Defs.heroes[part.Key].name.Localize()));
        quantity = part.Value;
      }
      _quantityText.text = "daily_reward_chain_item_quantity_prefix".Localize(quantity);
      // The quantity badge appears only above 1. For example, a chest x3 shows it and a chest x1
      // does not.
      _quantityBack.gameObject.SetActive(quantity > 1);
      // Panel tiles pass day -1, so they keep their own label and skip the claim state.
      if (day <= 0)
        return;
      _claimText.text = "daily_reward_item_day_label".Localize(day);
      CheckItemState(logic);
    }

    public void OnClick()
    {
      if (ClickCallback == null)
        return;
      ClickCallback(this);
    }

    /// <summary>
    /// The key is mapped through rewardTable to a rewards entry. Because InitRewardItem is called
    /// without a day, the label set here is not overwritten.
    /// </summary>
    public void InitPanelRewardItem(ISharedLogic logic, int maxRewardIdKeyInTable)
    {
      _claimText.text = "free_daily_reward_panel_label".Localize(maxRewardIdKeyInTable);
      ChainEventRewardDef reward = logic.Defs.dailyRewardsChain.rewards[logic.Defs.dailyRewardsChain.rewardTable[maxRewardIdKeyInTable]];
      InitRewardItem(logic, reward);
    }

    /// <summary>
    /// Sets only the label and the chest icon; quantity and tooltip are left as they were.
    /// </summary>
    public void InitPanelChestItem(ISharedLogic logic, string chestId)
    {
      _claimText.text = "free_chest_claim_chest".Localize();
      string icon = logic.Defs.chests[chestId].icon;
      SetImageFromResourceStorage(icon);
    }

    public void CheckItemState(ISharedLogic logic)
    {
      // && binds tighter than ||. A tile is claimed if its day is in claimedIds, or if it was
      // already ready and its day now exceeds the streak. Otherwise it becomes ready when streak
      // >= day. With streak 3 and claimedIds {1,2}: day 2 is claimed, day 3 is ready, and day 4 is
      // left unchanged.
      if (IsReadyToClaim && RewardId > logic.Data.self.dailyRewardsChainData.streakCount || logic.Data.self.dailyRewardsChainData.claimedIds.Contains(RewardId))
        SetAsClaimed();
      else
      {
        if (logic.Data.self.dailyRewardsChainData.streakCount < RewardId)
          return;
        this.SetAsAvailableToClaim();
      }
    }

    /// <summary>
    /// Resets the ready flag, the effects keyed by this tile, and the background and label colors.
    /// The claimed image and the claim back are left as they are.
    /// </summary>
    public void Clear()
    {
      IsReadyToClaim = false;
      GuiEffect.Reset(this.gameObject, this);
      if (this._backgroundImage != null)
        this._backgroundImage.color = _colorsMap["defaultBackColor"];
      this._claimText.color = _colorsMap["defaultLabelColor"];
    }

    public void ShowRealRewardAnimation(IGuiManager guiMananger)
    {
      // Reads the first resource amount, so this needs a reward with a non-empty resources
      // collection.
      int quantity = RewardDef.resources.First().Value;
      if (_grabResourceEffectPrefab == null)
        return;
      TopCanvas topCanvas = guiMananger.TopCanvas;
      GrabResourceGuiEffect grabResourceGuiEffect = _grabResourceEffectPrefab.InstantiateInParent<GrabResourceGuiEffect>(topCanvas.transform, false);
      grabResourceGuiEffect.Init("real", "+" + quantity);
      // Takes the label's first world corner (bottom-left in Unity), converts it to 0..1 viewport
      // coordinates and scales it by the canvas size. For example, (0.25, 0.5) on a 1920x1080
      // canvas gives (480, 540).
      Vector3[] worldCorners = new Vector3[4];
      _claimText.rectTransform.GetWorldCorners(worldCorners);
      Vector2 viewportPoint = CameraManager.Instance.UiCamera.WorldToViewportPoint(worldCorners[0]);
      viewportPoint.Scale(topCanvas.CanvasRect.size);
      (grabResourceGuiEffect.transform as RectTransform).anchoredPosition = viewportPoint;
    }

    private void SetButtonHelpTooltip(LocalizedString text)
    {
      if (_buttonHelpTooltip == null)
        return;
      _buttonHelpTooltip.SetText(text);
    }

    private void HandleRealReward()
    {
      // The tooltip uses the singular form of "real" for a count of 1.
      SetButtonHelpTooltip("real".LocalizeAsPlural(1, string.Empty));
      _itemImage.sprite = _realRewardSprite;
    }

    /// <summary>
    /// The colors stored on the GuiEffectState components are updated along with the live colors.
    /// GuiEffect.Reset clears earlier effects keyed by this tile before the whole tile is
    /// desaturated.
    /// </summary>
    private void SetAsClaimed()
    {
      IsReadyToClaim = false;
      if (_buttonHelpTooltip != null)
        _buttonHelpTooltip.enabled = true;
      if (_claimedImage != null)
        _claimedImage.gameObject.SetActive(true);
      if (_claimBack != null)
        _claimBack.enabled = false;
      if (_quantityBack != null)
        _quantityBack.gameObject.SetActive(false);
      if (_backgroundImage != null)
      {
        _backgroundImage.color = _colorsMap["defaultBackColor"];
        GuiEffectState component = _backgroundImage.GetComponent<GuiEffectState>();
        if (component != null)
          component.SetOriginalColor(_colorsMap["defaultBackColor"]);
      }
      GuiEffect.Reset(this.gameObject, this);
      this._claimText.color = _colorsMap["claimedLabelColor"];
      GuiEffectState claimTextEffectState = this._claimText.GetComponent<GuiEffectState>();
      if (claimTextEffectState != null)
        claimTextEffectState.SetOriginalColor(_colorsMap["claimedLabelColor"]);
      GuiEffect.DesaturateEnable(true, this.gameObject, this, false, null);
    }

    /// <summary>
    /// Hides the help tooltip and tints the label and background for the ready state. After Reset,
    /// the whole tile gets _availableToClaimMaterial, and the background color is applied once more
    /// after the material.
    /// </summary>
    private void SetAsAvailableToClaim()
    {
      IsReadyToClaim = true;
      if (_buttonHelpTooltip != null)
        _buttonHelpTooltip.enabled = false;
      this._claimText.color = _colorsMap["readyToClaimLabelColor"];
      if (_backgroundImage != null)
      {
        GuiEffectState component = this._backgroundImage.GetComponent<GuiEffectState>();
        if (component != null)
          component.SetOriginalColor(_colorsMap["contentReady"]);
        this._backgroundImage.color = _colorsMap["contentReady"];
      }
      GuiEffect.Reset(this.gameObject, this);
      this._claimText.color = _colorsMap["readyToClaimLabelColor"];
      GuiEffect.SetCustomMaterial(this.gameObject, this, _availableToClaimMaterial, true);
      if (_backgroundImage != null)
        this._backgroundImage.color = _colorsMap["contentReady"];
      if (_claimBack != null)
        _claimBack.enabled = true;
    }

    private void SetImageFromResourceStorage(string spriteName)
    {
      // Loading is delegated to the Image extension, so _spriteLoader is not set here.
      _itemImage.SetLoadableSprite(spriteName);
    }

    private void OnDestroy()
    {
      if (_spriteLoader != null)
        _spriteLoader.Dispose();
      _spriteLoader = null;
    }
  }
}
