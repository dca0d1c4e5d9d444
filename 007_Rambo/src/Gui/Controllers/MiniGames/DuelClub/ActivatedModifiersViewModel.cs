/*
 * Supplies the activated-modifier figures to the shared container base class: the locale key for
 * the amount text, the current count from Model.ActivatedModifiersAmount and the limit from
 * Model.ActivatedModifiersMax.
 */
using Rambo.Services.ModelServices.Events;
using Elravan.Locale;
using Elravan.Common;
using Rambo.Models;
using evtedor.modules.duelClub;
using Rambo.Models.Competition.DuelClub;
using Elravan.Log;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    /// <summary>
    /// The container's slot view models are ActivatedModifierSlotViewModel instances, which is the
    /// type ActivatedModifiersView binds to.
    /// </summary>
    public class ActivatedModifiersViewModel : ModifiersContainerViewModelBase<ActivatedModifierSlotViewModel>
    {
        const string MODIFIERS_AMOUNT_LOCALE_KEY = "duel_club_activated_modifiers_amount";

        
        #region Constructor

        public ActivatedModifiersViewModel(IViewModelFactory factory)
            : base(factory)
        {

        }

        #endregion


        #region ModifiersContainerViewModelBase methods

        protected override string ModifiersAmountLocaleKey
        {
            get { return MODIFIERS_AMOUNT_LOCALE_KEY; }
        }

        protected override int ModifiersAmount
        {
            get { return Model.ActivatedModifiersAmount; }
        }

        protected override int ModifiersMax
        {
            get { return Model.ActivatedModifiersMax; }
        }

        #endregion
    }
}
