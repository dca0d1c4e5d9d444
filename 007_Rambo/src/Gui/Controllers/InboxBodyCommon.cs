/*
 * Fills one inbox message's detail panel with its title, date range, localized body and image,
 * plus controls chosen by the message type. Init must run first: it stores the logic and data
 * center, hooks OnTimeChanged into the caller's timer delegate and picks which slot objects are
 * visible. Each timer tick then updates the countdown or closes the inbox window when the message
 * expires. An npcChain message reschedules SetupNpcChain through a global tick at its start and
 * end times. After the image loads, a coroutine waits for layout, decides whether the scrollbar is
 * needed and scrolls to the top.
 */
using Elravan.Common;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections;
using System.Linq;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Inbox;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class InboxBodyCommon : MonoBehaviour
	{
		[SerializeField] private Text _title;
        [SerializeField] private Text _periodText;
        [SerializeField] private Text _periodValue;
        [SerializeField] private Text _bodyText;
        [SerializeField] private Text _timerText;
        [SerializeField] private Image _image;
        [SerializeField] private Button _claimButton;
        [SerializeField] private Transform _timerSlot;
        [SerializeField] private Text _timerDescText;
        [SerializeField] private Text _timerBtnUnavailableDescText;
        [SerializeField] private GameObject _timerObject;
	    [SerializeField] private GameObject _timerButtonObject;
		[SerializeField] private InboxEventMissionCheckmarks _eventMissionSlot;
		[SerializeField] private ScrollRect _scrollRect;
		[SerializeField] private RectTransform _buttonsSlot;
		[SerializeField] private Scrollbar _verticalScrollbar;
		[SerializeField] private RectTransform _bodyContent;
		[SerializeField] private SpecialButton _goToHeroPresentation;

		/// <summary>
		/// The message on show; set by Init and read by every handler afterwards, so none of them
		/// may run before Init.
		/// </summary>
		private InboxMessage _inboxItemData;
        private Action<long> _timeChanged;
        private InboxWindow _inboxWindow;
        private GameObjectsGroup _group;
        private ISharedLogic _logic;
        /// <summary>
        /// At most one pending global tick is kept; DisposeChainTick is called before any new one
        /// is stored.
        /// </summary>
        private Elravan.Common.ITickEvent _npcChainTick; 
        private IDataCenter _dataCenter;
        
        public event Action<string> HeroPresentationClicked;
        
        /// <summary>
        /// May be called again on the same panel for another message; passing false for
        /// unsubscribeOnInit keeps the existing HeroPresentationClicked handlers.
        /// </summary>
        public void Init(ISharedLogic logic, IDataCenter dataCenter, InboxMessage inboxItemData, InboxWindow inboxWindow, ref Action<long> timeChanged, bool unsubscribeOnInit = true)
        {
            if (unsubscribeOnInit)
            {
                Unsubscribe();
            }

            // Drops the tick left by a previous npcChain message so it cannot re-run SetupNpcChain
            // for the new message.
            DisposeChainTick();
	        
            _logic = logic;
            _dataCenter = dataCenter;

            // The lambdas passed to _group.SetActive below name which of these slot objects to
            // show for each message type.
            _group = new GameObjectsGroup(_claimButton.gameObject, 
	            _timerSlot.gameObject, 
	            _buttonsSlot.gameObject, 
	            _eventMissionSlot.gameObject,
	            _timerBtnUnavailableDescText.gameObject);
            // Removing before adding keeps exactly one OnTimeChanged in the delegate when Init
            // runs again; because the parameter is ref, the caller's delegate changes too.
            timeChanged -= OnTimeChanged;
            timeChanged += OnTimeChanged;
            _timeChanged = timeChanged;

            _inboxItemData = inboxItemData;
            _inboxWindow = inboxWindow;
            _title.text = Locale.TryGet(_inboxItemData.title).ToUpperInvariant();

            if (_goToHeroPresentation != null)
            {
	            _goToHeroPresentation.gameObject.SetActive(inboxItemData.type == "heroPresentation");
            }

            // Plain messages and hero presentations without a reward hide the period row; every
            // other case shows it.
            if ((inboxItemData.type == "message" || inboxItemData.type == "heroPresentation") && inboxItemData.reward == null)
            {
                _periodText.transform.parent.gameObject.SetActive(false);
				_periodValue.transform.parent.gameObject.SetActive(false);
            }
            else
            {
	            _periodText.transform.parent.gameObject.SetActive(true);
	            _periodValue.transform.parent.gameObject.SetActive(true);
	            // The chain start wins when present, but the end uses chain start plus chain
	            // duration only when both exist; e.g. time 1000, duration 500 and no chain values
	            // give the range 1000 to 1500.
	            var startTime = _inboxItemData.chainStartTime ?? _inboxItemData.time;
	            var endTime = _inboxItemData.chainStartTime == null || _inboxItemData.chainDuration == null
		            ? _inboxItemData.time + _inboxItemData.duration
		            : _inboxItemData.chainStartTime + _inboxItemData.chainDuration;
	            var startTimeDate = Converter.GetDateTimeFromUnixTime((long)startTime);
	            var endTimeDate = Converter.GetDateTimeFromUnixTime((long)endTime.Value);
	            // Dates are written day/month/year.
	            _periodValue.text = string.Format("{0}/{1}/{2} - {3}/{4}/{5}",
		            startTimeDate.Day, startTimeDate.Month,
		            startTimeDate.Year, endTimeDate.Day,
		            endTimeDate.Month, endTimeDate.Year);
            }

            _bodyText.text = "\n" + Locale.TryGet(_inboxItemData.description);

            
			// Offers and chests show the timer and buttons; events show the mission checkmarks and
			// buttons; npcChain decides in SetupNpcChain; any other type shows only the claim
			// button.
			if (_inboxItemData.type == "offer" || _inboxItemData.type == "chest")
			{
				_group.SetActive(go => go == _timerSlot.gameObject || go == _buttonsSlot.gameObject);
			}
	        else if (_inboxItemData.type == "event")
	        {
		        _group.SetActive(go => go == _eventMissionSlot.gameObject || go == _buttonsSlot.gameObject);
				UpdateEventMission(dataCenter);
	        }
            else if (inboxItemData.type == "npcChain")
            {
	            SetupNpcChain();
            }
	        else
	        {
		        _group.SetActive(go => go == _claimButton.gameObject);
                UpdateClaimButton();
	        }

            // Unity's overloaded == makes a destroyed component compare equal to null, so the
            // coroutine is not started if the panel was destroyed before the image arrived.
            dataCenter.InboxModel.TryLoadSpriteToImage(_inboxItemData, _image, () =>
            {
                if (this != null)
                {
                    StartCoroutine(SetupScrollBar());
                }
            });
			
		}

        private void Unsubscribe()
        {
            // Clears every handler, not only those added by one caller.
            HeroPresentationClicked = null;
        }
        
        public void OnHeroPresentationClicked()
        {
            HeroPresentationClicked?.Invoke(_inboxItemData.typeValueId);
        }

        /// <summary>
        /// Three states: before the start it shows a "starts in" countdown and ticks at the start;
        /// once started but absent from the player's npcChains it shows the finished text and
        /// schedules nothing; once started and present it applies the level gate and ticks at the
        /// chain end. Each tick calls this method again, so the panel moves through the states by
        /// itself.
        /// </summary>
        private void SetupNpcChain()
        {
            DisposeChainTick();
            
            var time = _logic.TimeProvider.GetTime();
            var chainStartTime = _dataCenter.NpcChainsModel.Queries.GetExplicitChainStartTime(_inboxItemData.chainStartTime ?? 0);

            if (time > chainStartTime)
            {
	            if (_logic.Data.self.npcChains == null || !_logic.Data.self.npcChains.ContainsKey(_inboxItemData.typeValueId))
	            {
		            _group.SetActive(go => go == _timerSlot.gameObject || go == _buttonsSlot.gameObject);
		            _timerObject.SetActive(false);
	                _timerButtonObject.SetActive(false);
		            _timerBtnUnavailableDescText.gameObject.SetActive(true);
		            _timerBtnUnavailableDescText.text = Locale.TryGet("inbox_event_finished");
	            }
	            else
	            {
		            _group.SetActive(go => go == _timerSlot.gameObject || go == _buttonsSlot.gameObject);

		            var chainEvent = _logic.Data.self.npcChains[_inboxItemData.typeValueId];

		            var minPlayerLevel = chainEvent.minPlayerLevel;
		            // A missing exp value counts as 0 when computing the level.
		            var levelIsEnough = _logic.Queries.GetLevel(_logic.Data.self.player.exp ?? 0) >= minPlayerLevel;

                    _timerButtonObject.SetActive(levelIsEnough);
		            _timerBtnUnavailableDescText.gameObject.SetActive(!levelIsEnough);
		            _timerObject.SetActive(levelIsEnough);
		            
		            if (!levelIsEnough)
		            {
			            // The text shows minPlayerLevel + 1, so a stored 4 is shown as 5.
			            _timerBtnUnavailableDescText.text = Locale.TryGet("npc_chain_level_not_enough", minPlayerLevel + 1);
		            }
		            
		            _timerDescText.text = Locale.TryGet("inbox_till_finish_title");

		            // Re-evaluates when the chain ends.
		            _npcChainTick = _logic.GlobalTicks.AddAt(chainEvent.endTime, SetupNpcChain);
	            }
            }
            else
            {
	            _group.SetActive(go => go == _timerSlot.gameObject || go == _buttonsSlot.gameObject);
	            _timerButtonObject.SetActive(false);
	            _timerObject.SetActive(true);
	            _timerBtnUnavailableDescText.gameObject.SetActive(false);
	            _timerDescText.text = Locale.TryGet("inbox_starts_in");
	            // Re-evaluates at the start time, which leads into one of the started branches.
	            _npcChainTick = _logic.GlobalTicks.AddAt(chainStartTime, SetupNpcChain);
            }
        }

        private void DisposeChainTick()
        {
            _npcChainTick?.Dispose();
            _npcChainTick = null;
        }
		
		public IEnumerator ScrollUp()
		{
			// Waiting until the end of the frame lets layout settle first; a normalized position
			// of 1 is the top.
			yield return new WaitForEndOfFrame();
			
			_scrollRect.verticalNormalizedPosition = 1;
		}

		private IEnumerator SetupScrollBar()
		{
			yield return new WaitForEndOfFrame();

			// The visible body height is the panel height minus the title and, when active, the
			// buttons slot; e.g. panel 800, title 60, buttons 100 leaves 640, so a 700-high body
			// turns the scrollbar on.
			var offset = _title.gameObject.RectTransform().rect.height + (_buttonsSlot.gameObject.activeSelf ? _buttonsSlot.rect.height : 0);
			
			_verticalScrollbar.gameObject.SetActive(_bodyContent.rect.height > gameObject.RectTransform().rect.height - offset);
			
			StartCoroutine(ScrollUp());
		}
		
        void OnDestroy()
		{
			// Without this, the scheduled tick could still call SetupNpcChain after the panel is
			// gone.
			DisposeChainTick();
            _timeChanged -= OnTimeChanged;
        }

        /// <summary>
        /// npcChain opens the chain select dialog and leaves the inbox open; offer, chest and event
        /// act and then close it; any other type just closes it.
        /// </summary>
        public void OnGoTo()
		{
			if (_inboxItemData.type == "offer")
			{
				_inboxWindow.ShowOffer();
			}
			else if (_inboxItemData.type == "chest")
			{
				_inboxWindow.ShowGoldChest();
            }
			else if (_inboxItemData.type == "event")
			{
				_inboxWindow.HighlightEventMission();
			}
		    else if (_inboxItemData.type == "npcChain")
		    {
				_inboxWindow.ShowNpcChainSelectDialog(_inboxItemData.typeValueId);
				return;
		    }
			
			_inboxWindow.Close();
        }

        void OnTimeChanged(long time)
        {
	        // Guards against ticks that reach a destroyed component which is still subscribed.
	        if (this == null)
	        {
		        return;
	        }

	        // Only an npcChain that has not started yet keeps the inbox open when its countdown
	        // reaches zero.
	        var closeInbox = true;
	        
		    var endTime = (long)_inboxItemData.time + (long)_inboxItemData.duration;

		    if (_inboxItemData.type == "npcChain")
		    {
			    var chainStartTime = _dataCenter.NpcChainsModel.Queries.GetExplicitChainStartTime(_inboxItemData.chainStartTime ?? 0);
			    // Before the start, the countdown targets the start time.
			    if (chainStartTime > time)
			    {
				    endTime = (long)chainStartTime;
				    closeInbox = false;
			    }

			    else if (_logic.Data.self.npcChains != null &&
			        _logic.Data.self.npcChains.ContainsKey(_inboxItemData.typeValueId))
			    {
					// A running chain counts to its own end; a started chain missing from
					// npcChains keeps the message's time + duration.
					endTime = (long)_logic.Data.self.npcChains[_inboxItemData.typeValueId].endTime;
			    }
		    }
		    
            var timeLeft = endTime - time;

            if (timeLeft > 0)
            {
                _timerText.text = Converter.MsToFormatedString(timeLeft);
            }
            else
            {
            	// At zero with closeInbox false, the timer text keeps its last value.
            	if (closeInbox)
	            {
		            _inboxWindow.Close();
	            }
            }
        }

        private void UpdateClaimButton()
        {
            bool reward = _inboxItemData.reward != null;

            _claimButton.gameObject.SetActive(reward);
            _buttonsSlot.gameObject.SetActive(reward);
            // A fresh event drops every earlier listener, inspector ones included, so repeated
            // calls never stack ClaimClicked.
            _claimButton.onClick = new Button.ButtonClickedEvent();
            if (reward)
            {
                _claimButton.onClick.AddListener(ClaimClicked);
            }
        }

        void ClaimClicked()
        {
            _inboxWindow.ClaimReward(_inboxItemData.id);
            // If the claim clears the message's reward, this refresh hides the button and its
            // slot.
            UpdateClaimButton();
        }

		private void UpdateEventMission(IDataCenter dataCenter)
		{
			var eventMissionState = dataCenter.Missions.GetActiveEventMission();
			if (eventMissionState != null)
			{
				// A block ends at each stage whose first entry has endBlock set, plus one trailing
				// block when the last stage does not end one; e.g. five stages with endBlock only
				// at index 1 give 1 + 1 = 2 blocks.
				var totalBlocksCount = eventMissionState.questStates.Count(state => state.First().Value.endBlock.GetValueOrDefault());
				if (!eventMissionState.questStates[eventMissionState.questStates.Length - 1].First().Value.endBlock.GetValueOrDefault())
				{
					++totalBlocksCount;
				}

				var completedBlocksCount = 0;
				// Counts block ends strictly before currentStageIndex; with index 3 and an end at
				// stage 1, one block is complete.
				for (var i = 0; i < eventMissionState.questStates.Length; ++i)
				{
					if (eventMissionState.currentStageIndex <= i)
					{
						break;
					}

					if (eventMissionState.questStates[i].First().Value.endBlock.GetValueOrDefault())
					{
						++completedBlocksCount;
					}
				}

				if (eventMissionState.finished)
				{
					// A finished mission shows every block done, with the completion text.
					_eventMissionSlot.Init(totalBlocksCount, totalBlocksCount, Locale.TryGet("inbox_event_mission_complete"));
				}
				else
				{
					_eventMissionSlot.Init(totalBlocksCount, completedBlocksCount);
				}
			}
			else
			{
				var time = _logic.TimeProvider.GetTime();
				var missions = dataCenter.Defs.missions;
				// Takes the first event mission definition, in dictionary key order, whose window
				// [startTime, startTime + duration) contains now.
				var missionDefId = missions.Keys.FirstOrDefault(mId => 
					missions[mId].type == "event"
					&& missions[mId].startTime <= time
					&& time < missions[mId].startTime + missions[mId].duration);
				if (missionDefId != null)
				{
					var missionDef = missions[missionDefId];

					RestrictionFlags unused;
					// Only an unsatisfied restriction fills the slot, with -1 completed blocks; a
					// satisfied one leaves the slot as it was.
					if (!dataCenter.RestrictionManager.IsRestrictionSatisfied(missionDef.restriction, out unused))
					{
						string closedReason = null;

						int arg;
						// A player level restriction is reported before a headquarters one; if
						// neither matches, the reason stays null.
						if ((unused & RestrictionFlags.PlayerLevel) > 0 && missionDef.restriction.HasPlayerLevelRestriction(out arg))
						{
							closedReason = Locale.TryGet("need_player_level", arg + 1);
						}
						else if ((unused & RestrictionFlags.BuildingsLevel) > 0 && missionDef.restriction.HasHeadquartersRestriction(out arg))
						{
							closedReason = Locale.TryGet("need_to_upgrade_headquarters", arg + 1);
						}

						// The same block count as above, taken from the definition's stage queue.
						var totalBlocksCount = missionDef.queue.Count(stage => stage.endBlock.GetValueOrDefault())
							+ (missionDef.queue.Last().endBlock.GetValueOrDefault() ? 0 : 1);

						_eventMissionSlot.Init(totalBlocksCount, -1, closedReason);
					}
				}
			}
		}

	}
}
