/*
 * Asks the player to rate the app. TryShow decides whether to show the dialog from stored
 * preferences and limits from the game definitions, and Init fills the texts and records the show
 * time. Five stars opens the store page and the other button opens a support request; both stop
 * future prompts, while closing only counts one more showing.
 */
using System;
using Rambo.Configuration;
using Rambo.Gui;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/RatingDialog")]
    public class RatingDialog : GuiController
    {
		#region Fields

        [SerializeField]
        private Text _label;

        [SerializeField]
        private Text _header;

        [SerializeField]
        private Text _description;

        [SerializeField]
        private Text _fiveButtonLabel;

        [SerializeField]
        private Text _otherButtonLabel;

		#endregion

		#region Methods

		public static bool TryShow(IDataCenter dataCenter, IGuiManager guiManager)
		{
			if (dataCenter.Tutorial.IsTutorActive)
		    {
			    return false;
		    }
			
			var timesShown = Preferences.RateUsShowTimes;
			var lastShownTime = Preferences.LastRateUsShowTime;
			// Dividing ticks by 10000 gives milliseconds, since a tick is 100 ns; the cooldown
			// limit is compared in those units.
			var diff = DateTime.Now.Ticks / 10000 - lastShownTime;
			var cooldown = diff > dataCenter.Defs.commonVariables.rateUsShowCooldown;
			// The dialog is not shown before the cooldown passes or once the count reaches the
			// maximum.
			if (!cooldown || timesShown >= dataCenter.Defs.commonVariables.maxRateUsShowTimes)
			{
				return false;
			}

		    var dialog = guiManager.ShowDialog<RatingDialog>();
			dialog.Init();
			return true;
		}

		public void Init()
        {
			IsModal = true;

			_label.text = "rating_dialog_text".Localize("application_name".Localize());
            _header.text = "rating_dialog_header".Localize("application_name".Localize());
            _description.text = "rating_dialog_desc".Localize();
            _fiveButtonLabel.text = "rating_dialog_five_button".Localize();
            _otherButtonLabel.text = "rating_dialog_other_button".Localize();
            
            Preferences.LastRateUsShowTime = DateTime.Now.Ticks / 10000;
        }
        
		public void OnFiveClicked()
        {
			// Setting the count to int.MaxValue makes the count check in TryShow fail from now on.
			Preferences.RateUsShowTimes = int.MaxValue;
			Application.OpenURL(string.Format(_logic.Defs.links.androidStoreUrl, Config.Instance.ApplicationId));
			Close();
		}

		public void OnOtherClicked()
        {
			Preferences.RateUsShowTimes = int.MaxValue;
			Close();
			_guiManager.ShowDialog<SupportRequestDialog>();
		}

		public void OnCloseClicked()
        {
			// Each dismissal counts toward maxRateUsShowTimes; opening the dialog alone does not.
			Preferences.RateUsShowTimes++;
			Close();
        }

		#endregion
	}
}
