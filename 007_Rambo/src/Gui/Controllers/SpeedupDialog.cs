/*
 * Opens the simple dialog that confirms a speedup paid in the "real" resource.
 * SpeedupDialogParameters bundles the localized title and text, the cost, the callback and an
 * optional extra button. Its constructors differ only in how the strings are built, and several of
 * them format the real cost into the text. Show skips the dialog and runs the callback at once
 * when nothing is owed; otherwise it wires up the cost check, the ok callback, the optional button
 * and the ad button. ConfirmBuy checks the player's resources first and, if they fall short, shows
 * a shop prompt instead.
 */
using Rambo.Ads;
using Rambo.Gui.Data;
using Rambo.Models;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    public struct SpeedupDialogParameters
    {
        public readonly DialogLocalizedStrings DialogueStrings;
        public readonly PlayerResources Cost;
        public readonly System.Action SpeedupCallback;
        public readonly ButtonEntry? ButtonEntry;

        private SpeedupDialogParameters(PlayerResources cost, System.Action speedupCallback, 
            ButtonEntry? buttonEntry)
        {
            // A struct constructor must assign every field; the public overloads overwrite
            // DialogueStrings right after this one runs.
            DialogueStrings = default(DialogLocalizedStrings);
            Cost = cost;
            SpeedupCallback = speedupCallback;
            ButtonEntry = buttonEntry;
        }

        public SpeedupDialogParameters(LocalizedString title, LocalizedString text, PlayerResources cost, 
            System.Action speedupCallback, ButtonEntry? buttonEntry = null)
            : this(cost, speedupCallback, buttonEntry)
        {
            DialogueStrings = new DialogLocalizedStrings(title, text);
        }

        public SpeedupDialogParameters(string titleKey, string textKey, PlayerResources cost, 
            System.Action speedupCallback, ButtonEntry? buttonEntry = null)
            : this(cost, speedupCallback, buttonEntry)
        {
            // RealCost can be read here because the chained constructor runs first and has already
            // set Cost.
            DialogueStrings = new DialogLocalizedStrings(titleKey.Localize(), textKey.Localize(RealCost));
        }

        public SpeedupDialogParameters(string titleKey, string textKey, string targetNameKey, PlayerResources cost,  
            System.Action speedupCallback, ButtonEntry? buttonEntry = null)
            : this(cost, speedupCallback, buttonEntry)
        {
            // The localized target name is the first format argument and the real cost is the
            // second.
            DialogueStrings = new DialogLocalizedStrings(titleKey.Localize(), textKey.Localize(targetNameKey.Localize(), RealCost));
        }

        public SpeedupDialogParameters(string titleKey, string textKey, LocalizedString targetName, PlayerResources cost,
            System.Action speedupCallback, ButtonEntry? buttonEntry = null)
            : this(cost, speedupCallback, buttonEntry)
        {
            DialogueStrings = new DialogLocalizedStrings(titleKey.Localize(), textKey.Localize(targetName, RealCost));
        }

        /// <summary>
        /// Only the "real" resource counts here; other resources in Cost do not affect RealCost.
        /// </summary>
        public int RealCost => Cost.GetResource("real");
    }

    public static class SpeedupDialog
    {
        public static SimpleDialog Show(IGuiManager guiManager, SpeedupDialogParameters parameters, AdWatcher adWatcher = null)
        {
            int realCost = parameters.RealCost;
            // A cost of zero or less runs the callback synchronously and returns null, so callers
            // must handle a null dialog.
            if (realCost <= 0)
            {
                parameters.SpeedupCallback();
                return null;
            }

            SimpleDialog simpleDialog = guiManager.ShowDialog<SimpleDialog>();
            // The real cost, as a plain number string, becomes the ok text.
            simpleDialog.InitOkDialog(parameters.DialogueStrings.Title, parameters.DialogueStrings.Text, realCost.ToString().AsLocalized());

            // The full Cost is passed to the check, not just the real amount.
            simpleDialog.InitCostCheck(parameters.Cost);

            simpleDialog.OnOkCallback += parameters.SpeedupCallback;


            if (parameters.ButtonEntry != null)
                simpleDialog.InitOptionalButton(parameters.ButtonEntry.Value);

			if (adWatcher != null && adWatcher.IsAvailable())
			{
				// The ad button starts the squad speedup reward ad wrapper; the passed watcher
				// only decides whether the button appears.
				simpleDialog.InitAdButton("ad_squad_speedup".Localize(), () =>
				{
					SquadsSpeedupRewardAdWrapper.StartWatch();
				});
			}

            return simpleDialog;
        }

        public static SimpleDialog ConfirmBuy(IDataCenter dataCenter, SharedLogic.ISharedLogic logic, IGuiManager guiManager, SpeedupDialogParameters parameters)
        {
            var isEnough = dataCenter.PlayerModel.IsResourcesEnough(parameters.Cost);
            if (isEnough)
                return Show(guiManager, parameters, null);

            var simpleDialog = guiManager.ShowDialog<SimpleDialog>(true);
            // If ShowDialog returns null, that null is returned unchanged.
            if (simpleDialog != null)
            {
                simpleDialog.InitOkDialog(
                    "not_enougth_real_dialog_label".Localize(),
                    "not_enougth_real_dialog_question".Localize(),
                    "enter_shop_button".Localize());
                // Closes every dialog and the main screen's info panels before opening the market
                // on its cheapest premium offer.
                simpleDialog.OnOkCallback += () =>
                {
                    guiManager.CloseAllDialogs();
                    guiManager.TryGet<ScreenMain>(mainScreen => mainScreen.CloseInfoPanels());

                    guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen).InitWithCheapestPremium();
                };
            }


            return simpleDialog;
        }
    }
}
