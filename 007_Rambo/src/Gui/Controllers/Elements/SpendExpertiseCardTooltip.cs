/*
 * Tooltip view for spending expertise cards. When its container is set it builds three button
 * entries, and the go-to button is set to the fuse route. The card count then decides which entry
 * backs the spend button. The spend entry passes the action to the view model, and the other two
 * open screens on an InfoHeroDialog that is already open.
 */
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.Gui.Tooltips;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
  [Resource("Gui/Tooltips/SpendCardTooltip")]
  public class SpendExpertiseCardTooltip : SpendConsumablesTooltip<SpendExpertiseCardTooltipViewModel>
  {
    private ButtonCallbackEntry _spendCallbackEntry;
    private ButtonCallbackEntry _upgradeRankCallbackEntry;
    private ButtonCallbackEntry _upgradeCallbackEntry;

    /// <summary>
    /// A count of one or more makes the spend button spend a card. A count of zero or below reuses
    /// the same button to open the hero upgrade screen. The entries are created only in
    /// OnContainerSet, so a count set before that call assigns a null entry.
    /// </summary>
    public override int ConsumableCount
    {
      get { return base.ConsumableCount; }
      set
      {
        base.ConsumableCount = value;

        if (value > 0)
        {
          SpendButtonCallbackEntry = _spendCallbackEntry;
        }
        else
        {
          SpendButtonCallbackEntry = _upgradeCallbackEntry;
        }
      }
    }

    public override void OnContainerSet()
    {
      base.OnContainerSet();

      _spendCallbackEntry = new ButtonCallbackEntry("use".Localize(), SpendExpertiseCard);
      _upgradeRankCallbackEntry = new ButtonCallbackEntry("go_to".Localize(), UpgradeRank);
      _upgradeCallbackEntry = new ButtonCallbackEntry("go_to".Localize(), Upgrade);
      GoToButtonCallbackEntry = _upgradeRankCallbackEntry;
    }

    public void UpgradeRank()
    {
      // TryGet can return nothing, so the fuse screen opens only when an InfoHeroDialog is already
      // open; otherwise the click does nothing.
      var infoHeroDialog = GuiManager.TryGet<InfoHeroDialog>();

      if (infoHeroDialog)
      {
        infoHeroDialog.GoToFuseClicked();
      }
    }

    public void Upgrade()
    {
      var infoHeroDialog = GuiManager.TryGet<InfoHeroDialog>();

      if (infoHeroDialog)
      {
        infoHeroDialog.UpgradeClicked();
      }
    }

    private void SpendExpertiseCard()
    {
      ViewModel.SpendExpertiseCard();
    }
  }
}
