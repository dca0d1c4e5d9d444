/*
 * Tooltip content for a clan: it shows the clan name and one localized button that goes to that
 * clan through GameStateManager.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Data;
using UnityEngine.Events;

namespace Rambo.Gui.Tooltips
{
    public class ClanTooltipContentViewModel : ChoiceTooltipContentViewModel
    {
        string _title;
        string _clanId;
        
        public ClanTooltipContentViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public override string Title
        {
            get
            {
                return _title;
            }
        }

        public override IEnumerable<ButtonCallbackEntry> ButtonsEntries
        {
            get
            {
                // A new list is built on every read, with a single entry.
                return new List<ButtonCallbackEntry>{
                    new ButtonCallbackEntry("visit_player_button_text".Localize(), VisitClan)
                };
            }
        }

        void VisitClan()
        {
            // Before Initialize there is no clan id, so the button does nothing.
            if (_clanId == null)
                return;
            GameStateManager.GoToCarrier(_clanId);
        }
        
        public void Initialize(string clanId, string clanName)
        {
            _clanId = clanId;
            _title = clanName;
            // Raises notifications for all properties so that the bound title and buttons refresh.
            AllPropertiesChanged();
        }
    }
}
