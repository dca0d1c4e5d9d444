/*
 * Help tooltip for one level of a hero ability card. Init sets the localized title, clones a
 * key/value row for each description of each effect at that level, greys out the action button
 * when it is disabled, and sets the button label. A click on the button is passed on to the
 * subscribers of ActionClicked.
 */
using System;
using Elravan.Locale;
using Rambo.HeroAbilities;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Heroes.Info
{
  public class WorkshopAbilityTooltip : HelpTooltipContentBase
  {
    private enum ContentType
    {
      Description,
      Value
    }

    [SerializeField]
    private Text _titleText;

    [SerializeField]
    private GameObject _description;

    [SerializeField]
    private GameObject _descriptionContainer;

    [SerializeField]
    private Text _buttonLabel;

    [SerializeField]
    private SpecialButton _actionButton;

    public event Action ActionClicked;

    /// <summary>
    /// id must be a key of heroAbilityCards and level a valid index into its levels. Rows are
    /// appended to the container without clearing it first, so every call adds more rows.
    /// </summary>
    public void Init(ISharedLogic logic, int level, string id, string localeKey, bool disabled = false)
    {
      _titleText.text = logic.Defs.heroAbilityCards[id].name.Localize();

      foreach (var effect in logic.Defs.heroAbilityCards[id].levels[level].effects)
      {
        var descriptions = HeroAbilitiesHelper.GetHeroAbilityEffectDescriptions(logic, effect, false);

        foreach (var effectDescription in descriptions)
        {
          // The row template needs at least two Text children: the first receives the description
          // key and the second its value.
          var desc = _description.gameObject.InstantiateInParent(_descriptionContainer, false);
          var texts = desc.GetComponentsInChildren<Text>();
          texts[0].text = effectDescription.Key;
          texts[1].text = effectDescription.Value;
        }
      }

      // A false disabled value leaves the button as it is and undoes no earlier desaturation.
      if (disabled)
      {
        GuiEffect.DesaturateEnable(true, _actionButton.gameObject, this);
      }

      _buttonLabel.text = localeKey.Localize();
    }

    public void ActionButtonClicked()
    {
      // The null check skips the call when no one has subscribed.
      if (ActionClicked != null)
      {
        ActionClicked();
      }
    }
  }
}
