/*
 * Drives the second NpcChain tutorial stage for the squad units dialog. It starts that stage once,
 * and after the stage is done it keeps the hero and units buttons of each squad element glowing.
 */
using System.Collections.Generic;
using evtedor;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers
{
    public class NpcChainUnitsTutorialChecker
    {
        public static void Init(
                ISharedLogic _logic,
                List<NpcChainsUnitsDialogSquadElement> elements)
        {
            // Returning here leaves every button unhighlighted while the stage is still pending.
            if (!_logic.Queries.IsTutorDone(ReservedTutorId.NpcChainsMain1))
            {
                _logic.Commands.StartTutorialStage(ReservedTutorId.NpcChainsMain1);
                return;
            }
            foreach (var element in elements)
            {
                ScreenNpcChainTutorialChecker.HighlightButton(element.GetHeroButton(), true);
                ScreenNpcChainTutorialChecker.HighlightButton(element.GetUnitsButton(), true);
            }
        }
    }
}
