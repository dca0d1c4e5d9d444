/*
 * Drives the tutorial overlay: one speech bubble at a time, spawned at a left or right anchor,
 * plus a short text message, a black lock-down or fading backdrop, and a two-option choice panel
 * whose rewards come from the current mission stage. Several methods share the _background Image.
 * Bubbles and short messages turn it off, while lock-down and the fade turn it on, so the last
 * call decides its state. ShowChoice stores a callback that ActionChosen invokes once and then
 * clears. The fade runs as a coroutine kept in _fadeInBlackAnimation, so a new fade or
 * StopFadeInBack can cancel it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class TutorialDialog : MonoBehaviour
    {
        /// <summary>
        /// Links a reputation type string to the panel and container that show that type's rewards.
        /// InitPanel picks the entry whose reputationType matches "force" or "loyality".
        /// </summary>
        [Serializable]
        public class NpcRewardSelectionLayout
        {
            public string reputationType;
            public GameObject selectionPanel;
            public GameObject rewardContainer;
        }
        
        [SerializeField] private RectTransform _speechBubbleRightPosition;
        [SerializeField] private RectTransform _speechBubbleLeftPosition;
        [SerializeField] private SpeechBubble _speechBubblePrefab;
        [SerializeField] private GameObject _shortMessage;
        [SerializeField] private Text _shortMessageText;
        [SerializeField] private Image _background;
        [SerializeField] private Text _reward1Text;
        [SerializeField] private Text _reward2Text;
        [SerializeField] private List<NpcRewardSelectionLayout> _npcRewards;
        [SerializeField] private GameObject _npcSelect1;
        [SerializeField] private GameObject _npcSelect2;
        [SerializeField] private Text _npcSelect1Text;
        [SerializeField] private Text _npcSelect2Text;
        [SerializeField] private Text _topText;
        [SerializeField] private GameObject _rewardPrefab;
        [SerializeField] private GameObject _tapToContinue;

        /// <summary>
        /// The one bubble currently shown. ShowSpeechBubble destroys it before creating the next
        /// one.
        /// </summary>
        private SpeechBubble _speechBubbleObject;

        /// <summary>
        /// Set by ShowChoice when the choice has exactly one NPC. InitPanel then shifts reward
        /// elements sideways.
        /// </summary>
        private bool _oneNpcLayout = false;

        /// <summary>
        /// Kept so StopFadeInBack can stop the exact coroutine instance that was started.
        /// </summary>
        private IEnumerator _fadeInBlackAnimation;
        private Action<int> _callback;

        private void Start()
        {
            // Shifts the right anchor left by offset.x and the left anchor right by offset.z. For
            // example, offset.x = 40 moves the right anchor 40 units left. This runs once, at
            // Start.
            if (DeviceSafeAreaProvider.IsSafeArea())
            {
                var offset = DeviceSafeAreaProvider.SafeAreaOffsets;
                _speechBubbleRightPosition.localPosition += new Vector3(-offset.x, 0, 0);
                _speechBubbleLeftPosition.localPosition += new Vector3(offset.z, 0, 0);
            }
        }
        
        public void ShowSpeechBubble(LocalizedString text, TutorialNpc.NpcLocation position, string icon = null, Action onUnitView=null)
        {
            HideSpeechBubble();
            // Only Right selects the right anchor; Left and Middle both use the left one.
            var positionTransform = position == TutorialNpc.NpcLocation.Right
                ? _speechBubbleRightPosition
                : _speechBubbleLeftPosition;
            
            _speechBubbleObject = _speechBubblePrefab.gameObject.InstantiateInParent<SpeechBubble>(positionTransform);
            _speechBubbleObject.InitSpeechBubbleContent(text, position, icon, onUnitView);
            // A new bubble hides the backdrop, even if a lock-down or fade had turned it on.
            _background.enabled = false;
            _tapToContinue.SetActive(true);
        }

        public void HideSpeechBubble()
        {
            // Unity's null check also catches a bubble whose object is already destroyed. Together
            // with the _tapToContinue check, this lets the method run safely from OnDestroy.
            if (_speechBubbleObject != null && _speechBubbleObject.gameObject != null)
            {
                Destroy(_speechBubbleObject.gameObject);
            }
            
            _speechBubbleObject = null;
            if (_tapToContinue != null)
            {
                _tapToContinue.SetActive(false);
            }
        }

        public void ShowShortMessage(string text)
        {
            _shortMessage.SetActive(true);
                
            // The argument is a localization key and is translated before display.
            _shortMessageText.text = text.Localize();
            _background.enabled = false;
        }
        
        public void HideShortMessage()
        {
            if (_shortMessage != null)
            {
                _shortMessage.SetActive(false);
            }
        }
        
        /// <summary>
        /// Uses the same message box as ShowShortMessage, but over an opaque black backdrop.
        /// </summary>
        public void ShowLockDownMessage(string text)
        {
            _shortMessage.SetActive(true);
            
            _shortMessageText.text = text.Localize();
            _background.enabled = true;
            _background.color = Color.black;
        }

        /// <summary>
        /// Undoes both parts of ShowLockDownMessage. HideShortMessage alone would leave the
        /// backdrop on.
        /// </summary>
        public void HideLockDownMessage()
        {
            if (_shortMessage != null)
            {
                _shortMessage.SetActive(false);
            }

            if (_background != null)
            {
                _background.enabled = false;
            }
        }

        public void ShowChoice(DefData defs, MissionDialogDef_dialogs_element_choice dialogChoice, MissionState missionState, Action<int> callback)
        {
            _callback = callback;

            _topText.gameObject.SetActive(true);
            _topText.text = dialogChoice.subject.Localize();

            // Must be set before the InitPanel calls, because they read it.
            _oneNpcLayout = dialogChoice.npcs.Length == 1;

            // A stage index of -1 is treated as stage 0, so the first stage's quest states are
            // used before any stage has started.
            var stage = missionState.currentStageIndex == -1 ? 0 : missionState.currentStageIndex;
            // The first option is always bound to the "force" quest state and the second to
            // "loyality". The serialized _npcRewards list needs an entry for each of these.
            InitPanel(defs, dialogChoice.textes[0].Localize(), _npcSelect1, _npcSelect1Text, _reward1Text,
                missionState.questStates[stage]["force"], "force");
            InitPanel(defs, dialogChoice.textes[1].Localize(), _npcSelect2, _npcSelect2Text, _reward2Text,
                missionState.questStates[stage]["loyality"], "loyality");
        }

        /// <summary>
        /// If the quest state has an item reward, a reputation reward or both, the reward panel is
        /// shown with one reward element for each. If it has neither, the plain selection button is
        /// shown with the option text.
        /// </summary>
        private void InitPanel(DefData defs, string text, GameObject selectObj, Text selectText, Text rewardText,
            MissionQuestState questState, string reputationType)
        {
            var info = _npcRewards.Find(x => x.reputationType == reputationType);
            if (questState.reward != null)
            {
                info.selectionPanel.gameObject.SetActive(true);
                var rewardObject =
                    _rewardPrefab.InstantiateInParent<DailyQuestRewardElement>(info.rewardContainer.transform); 
                rewardText.text = text;
                rewardObject.Init(defs, questState.reward);
                if (_oneNpcLayout)
                {
                    // With a single NPC, the force reward moves to x = 50 and the loyalty reward
                    // to x = -50.
                    SetXPos(rewardObject, reputationType == "force" ? 50 : -50);
                }
            }

            if (questState.reputationReward != null)
            {
                info.selectionPanel.gameObject.SetActive(true);
                var resourceObject =
                    _rewardPrefab.InstantiateInParent<DailyQuestRewardElement>(info.rewardContainer.transform);
            
                resourceObject.InitResourceReward(reputationType, questState.reputationReward.Value);
                if (_oneNpcLayout)
                {
                    SetXPos(resourceObject, reputationType == "force" ? 50 : -50);
                }
            }

            // With no reward of either kind, the option becomes a plain button instead of a reward
            // panel.
            if (questState.reputationReward == null && questState.reward == null)
            {
                selectObj.SetActive(true);
                selectText.text = text;
            }
        }

        private void SetXPos(DailyQuestRewardElement elem, float x)
        {
            RectTransform rect = (RectTransform) elem.transform;
            Vector2 anchoredPosition = rect.anchoredPosition;
            // Only x changes; the current y is kept.
            anchoredPosition.Set(x, rect.anchoredPosition.y);
            rect.anchoredPosition = anchoredPosition;
        }

        /// <summary>
        /// Clearing the callback after the call makes repeated taps do nothing until ShowChoice
        /// sets a new one.
        /// </summary>
        public void ActionChosen(int actionIdx)
        {
            if (_callback != null)
            {
                _callback(actionIdx);
            }

            _callback = null;
        }

        public void StartFadeInBack(float time)
        {
            // Stopping any running fade first keeps two coroutines from writing the backdrop
            // colour at once.
            StopFadeInBack();

            _background.enabled = true;
            _fadeInBlackAnimation = FadeInBlackAnimation(time);
            StartCoroutine(_fadeInBlackAnimation);
        }

        public void StopFadeInBack()
        {
            if (_fadeInBlackAnimation != null)
            {
                StopCoroutine(_fadeInBlackAnimation);
                _fadeInBlackAnimation = null;
            }

            _background.enabled = false;
        }

        private IEnumerator FadeInBlackAnimation(float time)
        {
            var timePass = 0f;
            // Alpha rises linearly from 0 to 1 over time seconds. For example, with time 2 and 0.5
            // s passed, alpha is 0.25. If time is 0 or less, the loop is skipped and the colour
            // goes straight to black.
            while (timePass < time)
            {
                _background.color = Color.Lerp(new Color(0, 0, 0, 0), Color.black, timePass / time);
                yield return null;
                timePass += Time.deltaTime;
            }

            // The loop exits before the ratio reaches 1, so this sets the final opaque black
            // exactly.
            _background.color = Color.black;
        }

        /// <summary>
        /// Removes any bubble still shown when the dialog itself is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            HideSpeechBubble();
        }
    }
}
