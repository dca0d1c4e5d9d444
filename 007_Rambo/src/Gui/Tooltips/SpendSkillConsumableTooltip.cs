/*
 * Tooltip view for spending a skill upgrade consumable. On creation it binds the spend button to
 * the view model's slot upgrade command, and binds the go-to button to one of two InfoHeroDialog
 * screens chosen by GoToFuse.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.Gui.Data;
using Rambo.Gui.Tooltips;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Tooltips
{
  [global::Rambo.Resource("Gui/Tooltips/SpendConsumableTooltip")]
  public class SpendSkillConsumableTooltip : SpendConsumablesTooltip<SpendSkillConsumablesTooltipViewModel>
  {
    public override void OnCreate()
    {
      base.OnCreate();

      SpendButtonCallbackEntry = new ButtonCallbackEntry("use".Localize(), () =>
        {
          ViewModel.SpendUpgradeSkillConsumable();
        });

      GoToButtonCallbackEntry = new ButtonCallbackEntry("go_to".Localize(), () =>
      {
        var infoHeroDialog = GuiManager.TryGet<InfoHeroDialog>();

        if (infoHeroDialog)
        {
          // GoToFuse is true when the slot's skill level is already at or above
          // minUpgradeSkillLevel, and then the fuse screen opens. Otherwise the slot skills screen
          // opens. Without an open InfoHeroDialog the click does nothing.
          if (ViewModel.GoToFuse)
          {
            infoHeroDialog.GoToFuseClicked();
          }
          else
          {
            infoHeroDialog.GoToSlotSkillsClicked();
          }
        }
      });
    }
  }
}
