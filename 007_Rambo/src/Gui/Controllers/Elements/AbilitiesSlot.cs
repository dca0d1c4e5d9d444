/*
 * A Unity UI slot that shows either a hero ability card or an empty or blocked placeholder, with
 * its frame tinted by a color looked up from the slot's type and state. The string-based Init
 * draws a placeholder, and the defId-based Init fills the slot from a card definition: it loads
 * the card icon and an optional set icon asynchronously and then raises Inserted. RemoveItem
 * clears the card and raises Removed, and it can redraw the frame through the placeholder Init.
 * Clicks, direct clicks and long presses are forwarded through events. Highlight swaps materials
 * under a per-instance token.
 */
using System;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements
{
  public class AbilitiesSlot : MonoBehaviour, IAdapteeReward
  {
    [SerializeField] private Image _slotType;
    [SerializeField] protected Image _icon;
    [SerializeField] protected Image _setIcon;
    [SerializeField] private GameObject _blackOverlay;
    [SerializeField] private GameObject _level;
    [SerializeField] protected Text _levelValue;
    [SerializeField] private GameObject _selected;
    [SerializeField] private SpritesMap _spritesMap;
    [SerializeField] private ColorsMap _colorsMap;
    [SerializeField] private Material _highlightMaterial;
    [SerializeField] private bool SetNativeSize = true;
    private IResource<Sprite> _loader;
    private ISharedLogic _logic;
    /// <summary>
    /// Per-instance key handed to GuiEffect, so that Highlight(true) and Highlight(false) set and
    /// reset materials under the same key.
    /// </summary>
    protected readonly object _highlightToken = new object();

    public event Action<AbilitiesSlot> DirectClick;
    public event Action<AbilitiesSlotItem> Inserted;
    public event Action<AbilitiesSlotItem> Removed;
    public event Action<AbilitiesSlot> ActionClicked;
    public event Action<AbilitiesSlot> LongPressed;

    public SlotAbilityType SlotType { get; private set; }
    public SlotState State { get; private set; }
    public AbilitiesSlotItem SlotItem { get; private set; }
    public bool Selected { get; private set; }
    public LocalizedString TooltipText { get; private set; }

    /// <summary>
    /// Draws a placeholder. A card already in the slot is removed first, which raises Removed. For
    /// non-Filled states, the icon comes from _spritesMap keyed by the raw state string, for
    /// example "Blocked".
    /// </summary>
    public void Init(ISharedLogic logic, string slotType, string slotState)
    {
      _logic = logic;
      if (SlotItem != null)
        this.RemoveItem();
      this.SlotType = AbilitiesSlot.ParseSlotAbilityType(slotType);
      this.State = AbilitiesSlot.ParseSlotState(slotState);
      this.SetColor();
      if (this.State != AbilitiesSlot.SlotState.Filled)
        this.SetIcon(this._spritesMap[slotState]);
      // The set icon is shown only for Filled, but this overload assigns it no sprite.
      if (!(this._setIcon != null))
        return;
      this._setIcon.gameObject.SetActive(this.State == AbilitiesSlot.SlotState.Filled);
    }

    /// <summary>
    /// A null or empty string falls back to attack. Any other string must match an enum member name
    /// exactly, or Enum.Parse throws.
    /// </summary>
    public static AbilitiesSlot.SlotAbilityType ParseSlotAbilityType(string slotAbilityType)
    {
      return !string.IsNullOrEmpty(slotAbilityType) ? (AbilitiesSlot.SlotAbilityType) Enum.Parse(typeof (AbilitiesSlot.SlotAbilityType), slotAbilityType) : AbilitiesSlot.SlotAbilityType.attack;
    }

    /// <summary>
    /// A null or empty string falls back to Empty. Unknown names make Enum.Parse throw.
    /// </summary>
    public static AbilitiesSlot.SlotState ParseSlotState(string slotState)
    {
      return !string.IsNullOrEmpty(slotState) ? (AbilitiesSlot.SlotState) Enum.Parse(typeof (AbilitiesSlot.SlotState), slotState) : AbilitiesSlot.SlotState.Empty;
    }

    /// <summary>
    /// Fills the slot from heroAbilityCards[defId]: tooltip, type, Filled state, level badge, icon
    /// and set icon. Inserted is raised last, after all visuals are set up.
    /// </summary>
    public void Init(ISharedLogic logic, string defId, int level)
    {
      // Unity's overloaded equality makes this true for a destroyed slot, so late calls do
      // nothing.
      if (this == null || this.gameObject == null)
        return;
      _logic = logic;
      if (this.SlotItem != null)
        this.RemoveItem();
      this.TooltipText = logic.Defs.heroAbilityCards[defId].desc.Localize();
      this.SlotItem = new AbilitiesSlot.AbilitiesSlotItem(defId, level);
      string abilityType = logic.Defs.heroAbilityCards[defId].abilityType;
      this.SlotType = AbilitiesSlot.ParseSlotAbilityType(abilityType);
      this.State = AbilitiesSlot.SlotState.Filled;
      this.SetColor();
      // Passing -1 as maxLevel shows only the current level. For example, level 2 shows "III".
      this.SetLevel(this.SlotItem.Level, -1);
      this._loader = ResourceStorage.Instance.Get<Sprite>(logic.Defs.heroAbilityCards[defId].icon);
      this._loader.GetAsset(new Action<Sprite>(this.SetIcon));
      if (this._setIcon != null)
      {
        string setId = logic.Defs.heroAbilityCards[defId].setId;
        bool hasSet = !string.IsNullOrEmpty(setId);
        // The set icon stays hidden until its sprite arrives. That sprite's name is the set bonus
        // icon with "_small" appended.
        this._setIcon.gameObject.SetActive(false);
        if (hasSet)
        {
          HeroAbilitySetBonusDef setBonusDef = logic.Defs.heroAbilitySetBonuses[setId];
          this._loader = ResourceStorage.Instance.Get<Sprite>(setBonusDef.icon + "_small");
          this._loader.GetAsset(s =>
          {
            // The asset may arrive after the slot was destroyed, so the image is checked again
            // inside the callback.
            if (!(this._setIcon != null))
              return;
            this._setIcon.sprite = s;
            this._setIcon.gameObject.SetActive(true);
          });
        }
      }
      if (this.Inserted == null)
        return;
      this.Inserted(this.SlotItem);
    }

    /// <summary>
    /// A negative level hides the badge. Levels are zero-based and shown as Roman numerals of
    /// level+1. When maxLevel exceeds level, "current/max" is shown: level 1 with maxLevel 4 gives
    /// "II/V", while maxLevel -1 gives just "II".
    /// </summary>
    public void SetLevel(int level, int maxLevel)
    {
      if (this._level == null)
        return;
      if (level >= 0)
      {
        this._level.SetActive(true);
        this._levelValue.text = maxLevel > level ? string.Format("{0}/{1}", Formatter.ToRoman(level + 1), Formatter.ToRoman(maxLevel + 1)) : Formatter.ToRoman(level + 1);
      }
      else
        this._level.SetActive(false);
    }

    /// <summary>
    /// Runs both directly and as the asset callback. A null sprite hides the image. The black
    /// overlay covers every state except Filled.
    /// </summary>
    private void SetIcon(Sprite sprite)
    {
      if (this._icon == null)
        return;
      this._icon.gameObject.SetActive(sprite != null);
      this._icon.sprite = sprite;
      if (this.SetNativeSize)
        this._icon.SetNativeSize();
      this._blackOverlay.SetActive(this.State != AbilitiesSlot.SlotState.Filled);
      this.SetColor();
    }

    private void SetColor()
    {
      // The color key joins the enum names, for example "attack_Filled" or "all_Empty".
      string nameColor = string.Format("{0}_{1}", this.SlotType, this.State);
      Color color = this._colorsMap[nameColor];
      this._slotType.color = color;
      this.TrySetFrameEffectStateColor(color);
    }

    private void TrySetFrameEffectStateColor(Color color)
    {
      // Keeps the GuiEffectState's stored original color equal to the new tint.
      GuiEffectState component = this._slotType.gameObject.GetComponent<GuiEffectState>();
      if (component == null)
        return;
      component.SetOriginalColor(color);
    }

    /// <summary>
    /// Removed is raised after SlotItem is cleared, and handlers receive the removed item. When
    /// defaultSlotTypeFrame is true, the frame is redrawn as an empty "all" slot.
    /// </summary>
    public void RemoveItem(bool defaultSlotTypeFrame = false)
    {
      // On an empty slot this returns early, so Removed is never raised without an item.
      if (this.SlotItem == null)
        return;
      AbilitiesSlot.AbilitiesSlotItem removedItem = this.SlotItem;
      this.SlotItem = null;
      this.State = AbilitiesSlot.SlotState.Empty;
      if (this._icon != null)
        this._icon.gameObject.SetActive(false);
      if (this._level != null)
        this._level.SetActive(false);
      if (defaultSlotTypeFrame)
        this.Init(this._logic, AbilitiesSlot.SlotAbilityType.all.ToString(), this.State.ToString());
      if (this.Removed == null)
        return;
      this.Removed(removedItem);
    }

    public void SetSelected(bool value)
    {
      // Setting the same value again does not touch the GameObject.
      if (this.Selected == value)
        return;
      this.Selected = value;
      this._selected.SetActive(this.Selected);
    }

    public void OnDirectClick()
    {
      if (this.DirectClick == null)
        return;
      this.DirectClick(this);
    }

    public virtual void OnClick()
    {
      if (this.ActionClicked == null)
        return;
      this.ActionClicked(this);
    }

    public void OnLongPress()
    {
      if (this.LongPressed == null)
        return;
      this.LongPressed(this);
    }

    /// <summary>
    /// Drops every ActionClicked subscriber; the other events keep theirs.
    /// </summary>
    public void ClearOnClickCallback()
    {
      this.ActionClicked = null;
    }

    /// <summary>
    /// Releases the current loader and clears the ActionClicked, Inserted and Removed handlers. It
    /// then destroys the slot's GameObject if the component still exists.
    /// </summary>
    public virtual void Dispose()
    {
      if (this._loader != null)
      {
        this._loader.Dispose();
        this._loader = null;
      }
      this.SlotItem = null;
      this.ActionClicked = null;
      this.Inserted = null;
      this.Removed = null;
      if (!(this != null))
        return;
      UnityEngine.Object.Destroy(this.gameObject);
    }

    /// <summary>
    /// Applies _highlightMaterial to the icon, set icon and frame, or resets all three, always
    /// under _highlightToken.
    /// </summary>
    public void Highlight(bool enable)
    {
      if (enable)
      {
        GuiEffect.SetCustomMaterial(this._icon.gameObject, this._highlightToken, this._highlightMaterial, false);
        GuiEffect.SetCustomMaterial(this._setIcon.gameObject, this._highlightToken, this._highlightMaterial, false);
        GuiEffect.SetCustomMaterial(this._slotType.gameObject, this._highlightToken, this._highlightMaterial, false);
      }
      else
      {
        GuiEffect.Reset(this._icon.gameObject, this._highlightToken);
        GuiEffect.Reset(this._setIcon.gameObject, this._highlightToken);
        GuiEffect.Reset(this._slotType.gameObject, this._highlightToken);
      }
    }

    /// <summary>
    /// The card definition id and level handed to the Inserted and Removed handlers. Both values
    /// are fixed at construction.
    /// </summary>
    public class AbilitiesSlotItem
    {
      public AbilitiesSlotItem(string defId, int level)
      {
        this.DefId = defId;
        this.Level = level;
      }

      public string DefId { get; private set; }

      public int Level { get; private set; }
    }

    /// <summary>
    /// Member names must match the abilityType strings in card definitions, and they form part of
    /// the color keys.
    /// </summary>
    public enum SlotAbilityType
    {
      attack,
      defend,
      disarm,
      all,
    }

    /// <summary>
    /// Member names are keys into _spritesMap and part of the _colorsMap keys.
    /// </summary>
    public enum SlotState
    {
      Empty,
      Filled,
      Blocked,
    }
  }
}
