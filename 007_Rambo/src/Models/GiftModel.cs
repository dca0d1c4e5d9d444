/*
 * Opens a gift dialog for each gift key in the current player's data whenever that player's gifts
 * change, holding off while a tutorial is running. Init hooks the gifts event on the current
 * player data and on every replacement of it. The tutorial check re-registers the same attempt on
 * the tutorial's stage-done event, so blocked gifts are retried once a stage finishes.
 */
using Rambo.Gui.Controllers;
using Rambo.ServcieContainer;
using Rambo.Services.ViewServices;
using lanvetor;

namespace Rambo.Models
{
    public class GiftModel : ModelBase
    {
        private IGuiManager _guiManager;

        public GiftModel()
        {
        }

        public void Init(IGuiManager guiManager)
        {
            _guiManager = guiManager;
            // Covers the player data present at Init time; the next line covers each later
            // replacement.
            Logic.Data.self.giftsChanged += _ => { TryToShowForcedDialog(); };
            // The player's data comes anew (self) with each switch back to his own map.
            Logic.Data.selfChanged += self => self.giftsChanged += _ => { TryToShowForcedDialog(); };
        }

        public void TryToShowForcedDialog()
        {
            if (!CheckAvailableDueTutorial())
            {
                return;
            }

            if (Logic.Data.self.gifts == null)
            {
                return;
            }
            
            var vmf = new ViewModelFactory();
            ShareContainer(vmf);

            var keys = Logic.Data.self.gifts.Keys;
            var e = keys.GetEnumerator();
            while (e.MoveNext())
            {
                var key = e.Current;
                // One dialog is opened per gift key, each initialised with its own key.
                var dialog = _guiManager.ShowDialog<GiftDialog>();
                dialog.ViewModel.Init(key);
            }
        }

        private bool CheckAvailableDueTutorial()
        {
            // Removing first keeps at most one retry subscription, however many times an attempt
            // is blocked.
            DataCenter.Tutorial.TutorStageDone -= TryToShowForcedDialog;
            if (DataCenter.Tutorial.IsTutorActive)
            {
                DataCenter.Tutorial.TutorStageDone += TryToShowForcedDialog;
                return false;
            }

            return true;
        }
    }
}
