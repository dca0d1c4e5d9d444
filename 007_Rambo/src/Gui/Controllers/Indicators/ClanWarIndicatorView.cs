/*
 * Clan war indicator view. It binds an extra Highlight flag that swaps the icon material to a glow
 * material and back, and on click it asks the view model which of three actions to take. The
 * challenge dialog's Yes and No callbacks go back to the view model, which starts or stops clan
 * matchmaking.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.Clan;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/ClanWarIndicatorView")]
    public class ClanWarIndicatorView : BaseIndicatorView<ClanWarIndicatorViewModel>
    {
        [SerializeField] private Material _glowMaterial = null; 

        /// <summary>
        /// This is a write-only binding target: true applies _glowMaterial, and false passes null
        /// to SetMaterial.
        /// </summary>
        private bool Highlight 
        {   
            get { return false; }
            set
            {
                SetMaterial(value ? _glowMaterial : null);
            }
        }
        
        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            // The base bindings and the button registration are set up first, and then this one is
            // added.
            Bind(() => Highlight, (vm) => vm.Highlight);
        }
        
        protected override void ButtonClicked()
        {
            var action = ViewModel.GetClickAction();
            switch (action)
            {
                case ClanWarIndicatorViewModel.ClickAction.OpenClanGlobalMap:
                    GameStateManager.OpenClanGlobalMap();
                    break;
                case ClanWarIndicatorViewModel.ClickAction.OpenYesNoDialog:
                    var dialog = GuiManager.ShowDialog<SimpleDialog>();
                    dialog.InitYesNoDialog("clan_war_challenge".Localize(), "clan_message_clan_war_invite".Localize(), "chat_button_accept".Localize(), "chat_button_decline".Localize());
                    dialog.OnYesCallback += ViewModel.OnChallengeDialogYes;
                    dialog.OnNoCallback += ViewModel.OnChallengeDialogNo;
                    break;
                case ClanWarIndicatorViewModel.ClickAction.GoToOurCarrier:
                    GameStateManager.GoToOurCarrier();
                    break;
                default:
                    // Any ClickAction value added without a case here throws when the button is
                    // clicked.
                    throw new System.NotImplementedException("Unknown ClickAction : " + action);
            }
        }

        public ClanWarIndicatorView()
        {

        }
    }
}
