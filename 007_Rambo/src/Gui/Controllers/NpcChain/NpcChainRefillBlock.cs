/*
 * Drives the refill panel of the last opened event chain. When recovery packs remain, the icons
 * and value texts show the pack count out of capacity; when none remain, they show the cost from
 * GetReallRecoverCost. While packs are below capacity, a hint counts down to the next pack spawn.
 * Init subscribes UpdateRecoveryPacks to pack changes and to the chain's state changes, and
 * OnEnable calls it too. Each refresh caches the next spawn time, restarts the countdown coroutine
 * and recomputes which buttons are visible. OnDisable and Dispose stop the coroutine, and Dispose
 * also unhooks both handlers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Services.ModelServices;
using Server;
using Random = UnityEngine.Random;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Utils;
using evtedor;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class NpcChainRefillBlock : MonoBehaviour, IDisposable
    {
        [SerializeField] Sprite _realIcon;
        [SerializeField] Sprite _recoveryPackIcon;

        [SerializeField] Image[] _icons;
        [SerializeField] RectTransform _refillButton;
        [SerializeField] RectTransform _changeButton;
        [SerializeField] RectTransform _changeCost;
        [SerializeField] Text _refillHint;
        [SerializeField] Text[] _refillValues;

        private SharedLogic.ISharedLogic _logic;
        private NpcChainRecoveryPackModel _model;
        private IDataCenter _dataCenter;
        private string _eventId;

        /// <summary>
        /// Holds the spawn time cached by UpdateRecoveryPacks, which the countdown reads every
        /// second; it changes only on the next refresh.
        /// </summary>
        private long _nextSpawn;
        private Coroutine _hintCoroutine;

        public void Init(SharedLogic.ISharedLogic logic, IDataCenter dataCenter)
        {
            _logic = logic;
            _dataCenter = dataCenter;

            _eventId = _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            // The -= then += pair stops a repeated Init from adding the same handler twice.
            _dataCenter.NpcChainsModel.ChainData[_eventId].stateChanged -= OnStateChanged;
            _dataCenter.NpcChainsModel.ChainData[_eventId].stateChanged += OnStateChanged;
            _model = _dataCenter.NpcChainsModel.RecoveryPacks[_eventId];
            _model.recoveryPacksChanged -= UpdateRecoveryPacks;
            _model.recoveryPacksChanged += UpdateRecoveryPacks;

            UpdateRecoveryPacks();
        }

        public void Dispose()
        {
            if (_hintCoroutine != null) StopCoroutine(_hintCoroutine);
            if (_model != null)
            {
                _model.recoveryPacksChanged -= UpdateRecoveryPacks;
            }
            
            // Each link is checked so that Dispose works when it runs before Init or when the
            // chain data no longer holds this event.
            if (_dataCenter != null && _dataCenter.NpcChainsModel != null && _dataCenter.NpcChainsModel.ChainData != null && _dataCenter.NpcChainsModel.ChainData.ContainsKey(_eventId))
            {
                _dataCenter.NpcChainsModel.ChainData[_eventId].stateChanged -= OnStateChanged;
            }
        }

        void OnStateChanged(int state)
        {
            UpdateRecoveryPacks();
        }

        void UpdateRecoveryPacks()
        {
            // Guards against OnEnable, which Unity can call before Init has set the model.
            if (_model == null)
            {
                return;
            }
            
            // Cached before UpdateHint so that the restarted countdown reads the fresh spawn time.
            _nextSpawn = (long)_model.GetNextSpawnTime();

            UpdateHint();

            // Zero packs switches to the cost value. For example, 0 of 3 packs shows
            // GetReallRecoverCost's result, while 2 of 3 shows the localized text built from 2 and
            // 3.
            if (_model.GetRecoveryPacksNumber() > 0)
            {
                SetRefillForPack();
            }
            else
            {
                SetRefillForReal();
            }

            UpdateButtons();
        }

        void UpdateButtons()
        {
            // The refill button and the change cost follow the event's lock state, while the
            // change button depends only on the NpcChainRecover0 tutorial being done.
            _refillButton.gameObject.SetActive(!_logic.Queries.NpcChain.IsEventLocked(_eventId));
            _changeButton.gameObject.SetActive(_logic.Queries.IsTutorDone(ReservedTutorId.NpcChainRecover0));
            _changeCost.gameObject.SetActive(!_logic.Queries.NpcChain.IsEventLocked(_eventId));
        }

        void SetRefillForPack()
        {
            foreach (var icon in _icons)
            {
                icon.sprite = _recoveryPackIcon;
            }
            var fmt = "npcchain_refill_button_value".Localize(_model.GetRecoveryPacksNumber(), _model.GetRecoveryPacksCapacity());
            foreach (var text in _refillValues)
            {
                text.text = fmt;
            }
        }

        void SetRefillForReal()
        {
            foreach (var icon in _icons)
            {
                icon.sprite = _realIcon;
            }
            var fmt = _logic.Queries.NpcChain.GetReallRecoverCost(_eventId).ToString();
            foreach (var text in _refillValues)
            {
                text.text = fmt;
            }
        }

        void UpdateHint()
        {
            // Skipped while the panel is hidden, because a coroutine cannot start on an inactive
            // object; OnEnable refreshes again once the panel is shown.
            if (!gameObject.activeInHierarchy) return;

            // Stopping the old countdown first leaves only one coroutine writing the hint text.
            if (_hintCoroutine != null) StopCoroutine(_hintCoroutine);
            _refillHint.gameObject.SetActive(_model.GetRecoveryPacksNumber() < _model.GetRecoveryPacksCapacity());
            if (gameObject.activeSelf) _hintCoroutine = StartCoroutine(UpdateHintCoroutine());
        }

        IEnumerator UpdateHintCoroutine()
        {
            // Count and capacity are read again on each tick, so the loop ends by itself once
            // packs reach capacity, and the hint is then hidden.
            while (_model.GetRecoveryPacksNumber() < _model.GetRecoveryPacksCapacity())
            {
                var now = _logic.TimeProvider.GetTime();
                // Example: with a cached spawn of 125000 and a current time of 65000, remain is
                // 60000, which Converter formats for the hint.
                var remain = _nextSpawn - now;
                _refillHint.text = Converter.MsToFormatedString(remain, false, false, false);
                yield return new WaitForSeconds(1);
            }

            _refillHint.gameObject.SetActive(false);
        }

        void OnDisable()
        {
            if (_hintCoroutine != null) StopCoroutine(_hintCoroutine);
        }

        void OnEnable()
        {
            UpdateRecoveryPacks();
        }
    }
}
