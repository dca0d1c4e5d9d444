/*
 * Shows a set-bonus icon loaded asynchronously from the definition's icon name. When the caller
 * passes a callback, it enables the attached ButtonHelpTooltip and forwards each created tooltip
 * to that callback as an AbilityBonusTooltip. The icon loader is released in OnDestroy.
 */
using System;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
  public class AbilitySetBonusItem : MonoBehaviour
  {
    [SerializeField] private Image _icon;
    private IResource<Sprite> _loader;

    public void Init(
      ISharedLogic logic,
      string id,
      int rank,
      Action<AbilityBonusTooltip> onTooltipCreated)
    {
      var def = logic.Defs.heroAbilitySetBonuses[id];
      LoadIcon(def.icon);
      bool hasCallback = onTooltipCreated != null;
      ButtonHelpTooltip component = GetComponent<ButtonHelpTooltip>();
      if (!(component != null))
        return;
      // The tooltip component is enabled only when a callback was given.
      component.enabled = hasCallback;
      if (!hasCallback)
        return;
      component.Unsubscribe();
      component.OnTooltipCreated += t =>
      {
        // The `as` cast yields null for a tooltip of another type, and the callback then receives
        // null.
        AbilityBonusTooltip abilityBonusTooltip = t as AbilityBonusTooltip;
        onTooltipCreated(abilityBonusTooltip);
      };
    }

    public void DesaturateIcon(bool enable = true)
    {
      GuiEffect.DesaturateEnable(enable, this._icon.gameObject, this, false, null);
    }

    private void LoadIcon(string icon)
    {
      _loader = ResourceStorage.Instance.Get<Sprite>(icon);
      _loader.GetAsset(new Action<Sprite>(SetIcon));
    }

    private void SetIcon(Sprite icon)
    {
      // Guards the asynchronous callback against an image that has already been destroyed.
      if (_icon == null)
        return;
      _icon.gameObject.SetActive(true);
      _icon.sprite = icon;
    }

    private void OnDestroy()
    {
      if (this._loader != null)
        this._loader.Dispose();
      this._loader = null;
    }
  }
}
