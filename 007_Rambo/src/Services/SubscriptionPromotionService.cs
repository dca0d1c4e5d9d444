/*
 * Decides on each call to Initialize whether to show the subscription promotion. It counts
 * sessions in PlayerPrefs so the window appears only every few sessions, and only while the
 * subscription is available but not active. When the promotion is due, the window is queued on the
 * pending manager's LocationIdle event, so it opens when the player is idle in a location.
 */
namespace Rambo.Services
{
    using Elravan.Common;
    using Rambo.Gui.Canvases;
    using Rambo.Gui.Controllers.SubscriptionWindow;
    using Rambo.Services.ModelServices;
    using Rambo.Services.PendingManager;
    using Rambo.Services.ViewServices;
    using Rambo.SharedLogic;
    using UnityEngine;

    public class SubscriptionPromotionService : ServiceBase, ISubscriptionPromotionService
    {
        private const string SessionCounterPrefsKey = "subscriprion_service_session_counter";
        
        private IPendingManager PendingManager
        {
            get { return Use<IPendingManager>(); }
        }

        private IGuiManager GuiManager
        {
            get { return Use<IGuiManager>(); }
        }

        private IDataCenter DataCenter
        {
            get { return Use<IDataCenter>(); }
        }

        private string SubscriptionId
        {
            get { return evtedor.ReservedDefId.NarcosClubSubscription; }
        }

        private SubscriptionModel SubscriptionModel
        {
            get { return DataCenter.SubscriptionModel; }
        }
        
        private bool IsSubscriptionAvailable
        {
            get { return SubscriptionModel.IsSubscriptionAvailable(SubscriptionId); }
        }
        
        private bool IsSubscriptionActive
        {
            get { return SubscriptionModel.IsSubscriptionActive(SubscriptionId); }
        }
        
        private bool CanShowPromotion
        {
            get { return IsSubscriptionAvailable && !IsSubscriptionActive; }
        }
        
        private int SessionCounter
        {
            get { return PlayerPrefs.GetInt(SessionCounterPrefsKey, 0); }
            set { PlayerPrefs.SetInt(SessionCounterPrefsKey, value); }
        }
        
        /// <summary>
        /// Values of zero or less become 1, so the modulo below never divides by zero. In that case
        /// the promotion is due every session.
        /// </summary>
        private int SessionCountForPromote
        {
            get
            {
                var result = SubscriptionModel.GetSessionCountForPromote(SubscriptionId);
                return result > 0 ? result : 1;
            }
        }

        public void Initialize()
        {
            if (!CanShowPromotion)
            {
                return;
            }

            // With a count of 3, counters 1 and 2 are only incremented, while counter 0 or 3
            // queues the window. At those counters the value rises only after the window is shown,
            // so if no idle moment comes, the next session tries again.
            if (SessionCounter % SessionCountForPromote != 0)
            {
                SessionCounter++;
                return;
            }
            
            PendingManager.Await(PendingEvent.LocationIdle, () =>
            {
                GuiManager.ShowDialog<SubscriptionPromotionWindow>();
                
                SessionCounter++;
            });
        }
    }
}
