/*
 * Steps the player through the NpcChain tutorial stages on the event screen and highlights the
 * buttons the current stage needs. The screen reruns Init whenever squads or completed tutorials
 * change, and each run reads the event id anew through the supplied delegate. The second stage,
 * NpcChainsMain1, is started from NpcChainUnitsTutorialChecker rather than here.
 */
using evtedor;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.NpcChain;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class ScreenNpcChainTutorialChecker
    {
        private readonly ISharedLogic _logic;
        protected IDataCenter _dataCenter;
        private IGuiManager _guiManager;
        private System.Func<string> _getEventId;
        private NpcChainHireAndStartBlock _buttons;
        private Transform _squadsContainer;
        /// <summary>
        /// HighlightHire treats squad buttons whose GameObject carries this name as empty slots.
        /// </summary>
        public const string EMPTY_SQUAD_ALIAS = "EMPTY_SQUAD_ALIAS";

        public ScreenNpcChainTutorialChecker(ISharedLogic logic, IDataCenter dataCenter, System.Func<string> eventIdProvider, NpcChainHireAndStartBlock buttons, IGuiManager guiManager, Transform squadsContainer)
        {
            _logic = logic;
            _dataCenter = dataCenter;
            _getEventId = eventIdProvider;
            _buttons = buttons;
            _guiManager = guiManager;
            _squadsContainer = squadsContainer;
        }
        
        public void Init()
        {
            // The recovery stage starts when an event is running and no squad is ready for battle.
            // It does not return, so the checks below still run.
            if (_logic.Queries.NpcChain.IsEventStarted(_getEventId()))
            {
                if (!_logic.Queries.IsTutorDone(ReservedTutorId.NpcChainRecover0))
                {
                    if (!_logic.Queries.NpcChain.AnySquadsReadyForBattle(_getEventId()))
                    {
                        _logic.Commands.StartTutorialStage(ReservedTutorId.NpcChainRecover0);
                    }
                }
            }
            
            if (!_logic.Queries.IsTutorDone(ReservedTutorId.NpcChainsMain0)) //1st step - teach to choose HERO
            {
                _logic.Commands.StartTutorialStage(ReservedTutorId.NpcChainsMain0);
                return;
            }


            // CanStartEvent must report that nothing blocks the start before the start button
            // stage begins.
            if (CanStartEvent() && !_logic.Queries.IsTutorDone(ReservedTutorId.NpcChainsMain2)) // 3rd step - teach to press Start Event button
            {
                _logic.Commands.StartTutorialStage(ReservedTutorId.NpcChainsMain2);
                return;
            }
            
            // Hire and empty slots are highlighted unless the first stage is the active one or a
            // modal window is open.
            if (_logic.Data.self.tutorialStage != ReservedTutorId.NpcChainsMain0 &&
                !_guiManager.ModalWindowOpened()) // highlight the HIRE button
            {
                HighlightHire();
            }

            if (_logic.Queries.IsTutorDone(ReservedTutorId.NpcChainsMain2))
            {
                HighlightButton(_buttons.GetStartButton(), true);
            }
        }

        private void HighlightHire()
        {
            if (_buttons._hireButton != null)
            {
                HighlightButton(_buttons._hireButton, true);
            }
            
            // Only children named EMPTY_SQUAD_ALIAS get the glow; other squad buttons are skipped.
            for (var i = 0; i < _squadsContainer.childCount; i++)
            {
                var squad = _squadsContainer.GetChild(i);
                if (squad.name != EMPTY_SQUAD_ALIAS)
                {
                    continue;
                }

                var button = squad.GetComponent<Button>();
                if (button != null)
                {
                    HighlightButton(button, true);
                }
            }
            
        }

        public static void HighlightButton(Button button, bool on)
        {
            // Turning on loads the glow material from Resources on each call. Turning off assigns
            // null, which returns the UI graphic to its default material.
            var material = on ? UnityEngine.Resources.Load<Material>("Materials/TutorialButtonGlow") : null;
            var image = button.GetComponent<Image>();
            if (image != null)
            {
                image.material = material;
            }

            // The target graphic is set as well, since it need not be the button's own Image.
            button.targetGraphic.material = material;
        }

        private bool CanStartEvent()
        {
            // The query answers with a string, and only "none" counts as startable.
            return _logic.Queries.NpcChain.CanStartEvent(_getEventId()) == "none";
        }
    }
}
