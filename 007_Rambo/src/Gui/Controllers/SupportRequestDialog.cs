using Rambo.Statistic;
using Rambo.Statistic.Events;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Asks whether to send the game's logs to support; sending mails them with the player's id
    /// and reports the request.
    /// </summary>
    [Resource("Gui/SupportRequestDialog")]
    public class SupportRequestDialog : GuiController
    {
        public void OnSendClicked()
        {
            SendSupportRequestEvent eventReport;
            if (StatisticSystem.TryCreateEvent(out eventReport))
            {
                HeroDataFiller.SetHeroesData(eventReport, _logic);
                StatisticSystem.SendEvent(eventReport);
            }

            SendLog();
            Close();
        }

        public void OnCancelClicked()
        {
            Close();
        }
    }
}
