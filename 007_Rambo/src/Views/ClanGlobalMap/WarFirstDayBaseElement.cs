/*
 * Drives a district's label on the first day of a clan war. Setup binds the district id and the
 * preview click, then resets the menu and the highlight. InitDone or InitPending then picks the
 * done or pending state and switches on one difficulty mark; the pending state also fills in the
 * rounds text and the base level. ShowMenu shows the preview button only for a pending district,
 * and a click on it passes the district id to GameStateManager. SetInteractable adds a CanvasGroup
 * on first use, blocks input through it and desaturates the label.
 */
using System.Collections.Generic;
using Elravan.Log;
using Rambo.Gui;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Views.ClanGlobalMap
{
    /// <summary>
    /// The label of a district on the first day of a clan war: its difficulty and, while it is
    /// still to take, the rounds won of its bases and the level of the base to attack; a selected
    /// pending district offers the preview of that base. A tap on the label is a tap on the
    /// district.
    /// </summary>
    public class WarFirstDayBaseElement : MonoBehaviour
    {
        public enum Difficulty
        {
            Easy,
            Medium,
            Hard
        }

        /// <summary>
        /// Indexed by Difficulty value: element 0 is Easy, 1 is Medium and 2 is Hard. SetDifficulty
        /// turns on only the element at that index.
        /// </summary>
        [SerializeField] private GameObject[] _difficultyMarks;
        [SerializeField] private GameObject _done;
        [SerializeField] private GameObject _pending;
        [SerializeField] private Text _rounds;
        [SerializeField] private Text _level;
        [SerializeField] private GameObject _hilight;
        [SerializeField] private Button _previewButton;

        private int _districtId;
        /// <summary>
        /// Set by InitDone or InitPending. Until either one runs it stays false, so ShowMenu keeps
        /// the preview button hidden.
        /// </summary>
        private bool _isPending;
        private CanvasGroup _canvasGroup;

        public static Difficulty ParseDifficulty(string difficulty)
        {
            switch (difficulty)
            {
                case "easy":
                    return Difficulty.Easy;
                case "medium":
                    return Difficulty.Medium;
                case "hard":
                    return Difficulty.Hard;
                default:
                    Tracer.LogError("Unknown district difficulty: " + difficulty, TagType.GUI);
                    // Unknown text, null included, is logged and treated as Easy, so the label
                    // still shows a mark.
                    return Difficulty.Easy;
            }
        }

        public void Setup(int districtId)
        {
            _districtId = districtId;
            // Removing the listener before adding it keeps a single one when Setup runs again on a
            // reused label, so one click opens the preview once.
            _previewButton.onClick.RemoveListener(OnPreviewClicked);
            _previewButton.onClick.AddListener(OnPreviewClicked);
            // Passing false here hides the preview button whatever the pending state is.
            ShowMenu(false);
            Unhilight();
        }

        public void ProxyCallbacks(Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            GuiEventProxy.InitEventTrigger(gameObject, callbacks);
        }

        public void InitDone(Difficulty difficulty)
        {
            _isPending = false;
            SetDifficulty(difficulty);
            _done.SetActive(true);
            _pending.SetActive(false);
        }

        public void InitPending(Difficulty difficulty, int maxRounds, int winCount, int levelNpcBase)
        {
            _isPending = true;
            SetDifficulty(difficulty);
            _done.SetActive(false);
            _pending.SetActive(true);
            // Shows wins over the maximum: winCount 2 and maxRounds 3 give "2/3".
            _rounds.text = winCount + "/" + maxRounds;
            _level.text = levelNpcBase.ToString();
        }

        public void ShowMenu(bool show)
        {
            _previewButton.gameObject.SetActive(show && _isPending);
        }

        public void SetInteractable(bool value)
        {
            if (_canvasGroup == null)
            {
                // Created once and kept, so later calls adjust the same group.
                _canvasGroup = gameObject.EnsureComponent<CanvasGroup>();
            }

            _canvasGroup.interactable = value;
            // With both off, taps no longer reach the label or its preview button; the look
            // changes only through the desaturation below.
            _canvasGroup.blocksRaycasts = value;
            GuiEffect.DesaturateEnable(!value, gameObject, this);
        }

        public void Hilight()
        {
            _hilight.SetActive(true);
        }

        public void Unhilight()
        {
            _hilight.SetActive(false);
        }

        private void SetDifficulty(Difficulty difficulty)
        {
            for (int i = 0; i < _difficultyMarks.Length; i++)
            {
                // With three marks, Hard (2) shows only the third; any mark at an index past the
                // enum range stays off.
                _difficultyMarks[i].SetActive(i == (int)difficulty);
            }
        }

        private void OnPreviewClicked()
        {
            // Uses the id stored by the last Setup, so a reused label previews its current
            // district.
            GameStateManager.ClanWarFirstPeriodMapPreview(_districtId);
        }
    }
}
