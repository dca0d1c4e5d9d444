/*
 * Shows one of two buttons for the event chain last opened in the data center: a hire button while
 * some squad is unstaffed, a start button once all squads are staffed, and neither when the event
 * is missing or already started. Init must run first. It caches the event id and squad model and
 * subscribes UpdateState to squad changes and chain-state changes. Dispose removes those handlers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Services.ModelServices;
using Elravan.Locale;
using Rambo.Models;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class NpcChainHireAndStartBlock : MonoBehaviour, IDisposable
    {
        [SerializeField] public Button _hireButton;
        [SerializeField] public Button _startButton;
        [SerializeField] Material _glowingMaterial;

        SharedLogic.ISharedLogic _logic;
        NpcChainSquadModel _model;
        IDataCenter _dataCenter;
        string _eventId;

        long _nextSpawn;

        public void Init(SharedLogic.ISharedLogic logic, IDataCenter dataCenter)
        {
            _logic = logic;
            _dataCenter = dataCenter;

            // The event is fixed when Init runs, so later changes to the last opened id don't
            // reach this block until Init runs again.
            _eventId = _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            _model = _dataCenter.NpcChainsModel.Squads[_eventId];
            // Removing the handlers before adding them stops a second Init on the same event from
            // registering OnSquadChanged and UpdateState twice.
            Unsubscribe();
            _model.SquadChanged += OnSquadChanged;
            _dataCenter.NpcChainsModel.NpcChainStateChanged += UpdateState;

            UpdateState();
        }

        /// <summary>
        /// Both arguments are ignored, and any squad change recomputes the whole button state.
        /// </summary>
        void OnSquadChanged(int _, SquadModel __)
        {
            UpdateState();
        }

        public void HighlightStart()
        {
            _startButton.gameObject.GetComponent<Image>().material = _glowingMaterial;
        }

        public void HighlightHire()
        {
            _hireButton.gameObject.GetComponent<Image>().material = _glowingMaterial;
        }
        
        void UpdateState()
        {
            var npcChain = _logic.Queries.NpcChain;

            // A missing or started event hides both buttons, and no staffing query runs for it.
            if (!npcChain.HasEvent(_eventId) || npcChain.IsEventStarted(_eventId))
            {
                _hireButton.gameObject.SetActive(false);
                _startButton.gameObject.SetActive(false);
                return;
            }

            bool allStaffed = npcChain.AllSquadsStaffed(_eventId);

            // Hire and start use opposite conditions, so past the early return exactly one of them
            // is shown.
            _hireButton.gameObject.SetActive(!allStaffed);

            // In preview game state, an event that is not fully staffed gets the glowing material
            // on its hire button.
            if (!allStaffed && GameStateTools.IsPreview(GameStateManager.GameState)) HighlightHire();

            _startButton.gameObject.SetActive(allStaffed);
        }

        void Unsubscribe()
        {
            // The null checks let Dispose be called before Init without dereferencing unset
            // fields.
            if (_model != null)
            {
                _model.SquadChanged -= OnSquadChanged;
            }

            if (_dataCenter != null && _dataCenter.NpcChainsModel != null)
            {
                _dataCenter.NpcChainsModel.NpcChainStateChanged -= UpdateState;
            }
        }

        public void Dispose()
        {
            Unsubscribe();
        }

        public Button GetHireButton() => _hireButton;
        public Button GetStartButton() => _startButton;
    }
}
