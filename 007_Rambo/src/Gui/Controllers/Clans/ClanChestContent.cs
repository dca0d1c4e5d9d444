/*
 * Shows a clan's chest event panel: a progress bar with level label, a countdown, status texts and
 * a list of members ranked by chest points. Init stores the services, tears down earlier requests,
 * rows and listeners through CleanUp, subscribes to chest state changes and GUI top changes, then
 * fills the progress and rating halves. Every chest state change repeats those two steps. Member
 * data arrives asynchronously from a task queue, and ShowMembers rebuilds the rows unless the
 * component was already destroyed. CollectReward asks the server for the chest, refreshes the
 * panel, plays the reward and shows a storage message once the open-chest queue completes.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Clan;
using Rambo.Clans.Data;
using Rambo.Common;
using Rambo.Fx.Chest;
using Rambo.Gui.Controllers.Clans.Headhunting;
using Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo;
using Rambo.Gui.Controllers.Elements;
using Rambo.Server;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Utils;
using Rambo.Social;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanChestContent : MonoBehaviour
    {
        [SerializeField] private ClanMemberElement _clanMemberPrefab = null;
        [SerializeField] private ScrollRect _scroller = null;
        [SerializeField] private ResourceProgresBar _chestProgress = null;
        [SerializeField] private CountdownTillEndTimeLabel _timer = null;
        [SerializeField] private Text _timerText = null;
        [SerializeField] private Text _notParticipating = null;
        [SerializeField] private Text _lastResult = null;
        [SerializeField] private Text _chestLevel = null;
        [SerializeField] private Text _noResultText = null;
        [SerializeField] private SpecialButton _collectButton = null;
        [SerializeField] private ButtonHelpTooltip _tooltip = null;

        /// <summary>
        /// Pixels added to the content's y position per frame in Update; also the distance under
        /// which Update snaps to the target.
        /// </summary>
        private const int _forceScrollStep = 15;

        private readonly List<ClanMemberElement> _members = new List<ClanMemberElement>();

        private PlayerInfoRequest<PlayerInfoResult> _infoRequest;

        private ISharedLogic _logic;
        private IDataCenter _dataCenter;
        private IGuiManager _guiManager;
        private IPlayerInfoManager _playerInfoManager;
        private ClanDataBase _clan;
        /// <summary>
        /// Starts at -1 and is overwritten by GetCurChestInfo in InitProgress; the tooltip and
        /// OnClanChestReceived read it as an index into the current chest set.
        /// </summary>
        private int _clanChestLevel = -1;

        /// <summary>
        /// While non-null, Update scrolls the content toward this y position frame by frame.
        /// </summary>
        private float? _targetScrollPosition;

        private TaskQueue<IRatingTask> _taskQueue;
        private ICancelable _getClanInfo;

        /// <summary>
        /// Makes the next InitRating request fresh member data; ShowMembers resets it.
        /// </summary>
        private bool _forceUpdateMembers = false;
        /// <summary>
        /// Set by OnDestroy and Dispose so a late ShowMembers callback does nothing.
        /// </summary>
        private bool _destroyed;

        public void Init(ClanDataBase clan, ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager,
            IPlayerInfoManager playerInfoManager)
        {
            _logic = logic;
            _clan = clan;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _playerInfoManager = playerInfoManager;

            // Cancels any previous requests, removes old rows and drops the TopChanged handler, so
            // calling Init again does not add a second TopChanged subscription.
            CleanUp();


            _dataCenter.ClanChestModel.ClanChestStateChanged -= UpdateContent;
            _dataCenter.ClanChestModel.ClanChestStateChanged += UpdateContent;

            // Lets OnTopChanged close open role dropdowns when another view comes to the top.
            _guiManager.TopChanged += OnTopChanged;

            InitProgress();
            InitRating();
        }

        private void UpdateContent()
        {
            InitProgress();
            InitRating();
        }

        /// <summary>
        /// Resets every optional widget to its default visibility, then picks one state: active
        /// event, reward waiting, finished chest with result, or no chest yet.
        /// </summary>
        private void InitProgress()
        {
            _notParticipating.gameObject.SetActive(false);
            _lastResult.gameObject.SetActive(false);
            _collectButton.gameObject.SetActive(false);
            _noResultText.gameObject.SetActive(false);
            _timer.gameObject.SetActive(true);
            _chestProgress.gameObject.SetActive(true);

            
            // The level is written straight into the field so the tooltip and the collect step use
            // the level shown here.
            _dataCenter.ClanChestModel.GetCurChestInfo(_clan, out var currentValue, out var totalCapacity, out _clanChestLevel);
            _chestProgress.SetCapacity(totalCapacity);
            _chestProgress.SetValue(currentValue, true);
            // Shown one-based: level index 2 in a set of 5 chests reads "3/5".
            _chestLevel.text = $"{_clanChestLevel + 1}/{_dataCenter.ClanChestModel.CurrentChestSet(_clan).Length}";
            // The lambda reads _clanChestLevel when the tooltip is created, so it opens at
            // whatever level the latest refresh stored.
            _tooltip.OnTooltipCreated += t =>
                (t as ClanChestTooltip).Init(_logic, _dataCenter.ClanChestModel, _clanChestLevel);

            // Active only when the feature is enabled in defs and the model reports the event
            // active for this clan.
            var active = _logic.Defs.clanChest.enabled &&
                         _dataCenter.ClanChestModel.IsActive(_clan);
            if (active)
            {
                _timerText.text = "clan_chest_ends_in".Localize();
                _timer.Init(_logic.TimeProvider);
                _timer.SetEndTime(_clan.clanChest.endTime);
                _chestProgress.gameObject.SetActive(true);
                // The warning appears only in the player's own clan when their user id is missing
                // from the chest's member map.
                if (_logic.Data.self.clanId == _clan.id
                    && !_clan.clanChest.members.ContainsKey(_logic.Data.self.userId))
                {
                    _notParticipating.gameObject.SetActive(true);
                }
            }
            else
            {
                // A collectable reward wins over every other state: only the collect button stays
                // visible, and the return skips the result and next-start logic.
                if (_dataCenter.ClanChestModel.IsRewardAvailable(_clan))
                {
                    _collectButton.gameObject.SetActive(true);

                    _timer.gameObject.SetActive(false);
                    _chestProgress.gameObject.SetActive(false);
                    
                    return;
                }

                if (_clan.clanChest != null)
                {
                    _lastResult.gameObject.SetActive(true);
                    _chestProgress.gameObject.SetActive(false);

                    // A finished chest with zero points shows the no-elements text along with the
                    // last-result label.
                    if (_clan.clanChest.points == 0)
                    {
                        _noResultText.gameObject.SetActive(true);
                        _noResultText.text = "clan_war_success_fail_tooltip_no_elements_label".Localize();
                    }
                }
                else
                {
                    _noResultText.gameObject.SetActive(true);
                    _noResultText.text = "clan_chest_not_started".Localize();
                }

                _timerText.text = "clan_chest_starts_in".Localize();
                // With the feature disabled the timer gets no time provider and shows "?" instead
                // of a countdown.
                if (!_logic.Defs.clanChest.enabled)
                {
                    _timer.Init(null);
                    _timer.SetText("?");
                    _noResultText.gameObject.SetActive(true);
                }
                else
                {
                    _timer.Init(_logic.TimeProvider);
                    _timer.SetEndTime(_dataCenter.ClanChestModel.GetNextStartTime(_clan));
                }
            }
        }

        /// <summary>
        /// The builder joins each player's data with their role and skip-wars state from
        /// _clan.members; ShowMembers runs when the queue finishes.
        /// </summary>
        private void LoadMembers(bool forceUpdate)
        {
            _taskQueue = _playerInfoManager.GetClanMemberTop(_clan.id, _clan.members, forceUpdate,
                (data, clanMember) =>
                {
                    return new ClanMemberData(data, ClanMemberRole.Create(clanMember),
                        _clan.members[data.UserId].skipWarsState);
                }, ShowMembers);
        }

        private void ClearContent()
        {
            for (int i = _scroller.content.childCount - 1; i >= 0; i--)
            {
                var go = _scroller.content.GetChild(i);
                if (go != null && go.gameObject != null)
                    Destroy(go.gameObject);
            }
        }

        private void InitRating()
        {
            // Fresh data is forced for another clan or when the flag is set; the player's own clan
            // may use data already held.
            LoadMembers(_clan.id != _logic.Data.self.clanId || _forceUpdateMembers);
        }

        /// <summary>
        /// Example: y at 0 and target 40 moves to 15, then 30; the gap of 10 is under 15, so it
        /// snaps to 40 and elastic movement is restored. Steps only add, so the target must lie
        /// above the start.
        /// </summary>
        private void Update()
        {
            if (_targetScrollPosition != null)
            {
                var rt = (RectTransform) _scroller.content.transform;
                if (Mathf.Abs(rt.anchoredPosition.y - _targetScrollPosition.Value) < _forceScrollStep)
                {
                    rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, _targetScrollPosition.Value);
                    _targetScrollPosition = null;
                    _scroller.movementType = ScrollRect.MovementType.Elastic;
                }
                else
                {
                    rt.anchoredPosition =
                        new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y + _forceScrollStep);
                }
            }
        }

        private void OnTopChanged(IGuiView guiView)
        {
            foreach (var member in _members)
            {
                member.HideRoleDropdownList();
            }
        }

        private void ShowMembers(List<ClanMemberData> members)
        {
            if (_destroyed)
                return;

            // Clears the force flag so later refreshes may use held data again.
            _forceUpdateMembers = false;

            foreach (var member in _members)
            {
                if (member != null && member.gameObject != null)
                    Destroy(member.gameObject);
            }

            _members.Clear();

            // Copies each member's points from the chest's member map; members missing from it
            // keep the points already on their data.
            var hasChestData = _clan.clanChest != null;
            members.ForEach(member =>
            {
                if (hasChestData && _clan.clanChest.members.ContainsKey(member.PlayerData.UserId))
                    member.ClanChestPoints = _clan.clanChest.members[member.PlayerData.UserId].points;
            });

            // Highest points first; ties fall back to the reverse of ClanMemberData's own
            // ordering.
            members.Sort((m1, m2) =>
            {
                int sortVal = -m1.ClanChestPoints.CompareTo(m2.ClanChestPoints);
                return sortVal == 0 ? -m1.CompareTo(m2) : sortVal;
            });

            for (var i = 0; i < members.Count; i++)
            {
                var member = members[i];

                // Members without points get no row. Because the sort puts them last, the
                // zero-based Place values of shown rows run without gaps.
                if (member.ClanChestPoints <= 0) continue;

                member.Place = i;

                var userBarRect = _clanMemberPrefab.gameObject.InstantiateInParent<ClanMemberElement>(_scroller.content);
                userBarRect.SetEnvironment(_dataCenter, _guiManager, _logic);
                userBarRect.SetUserRole(member.Role);
                userBarRect.SetUserSkipWarsState(member.SkipClanWarsState);
                userBarRect.SetUserSkipHeadHuntState(member.SkipHeadhunting);
                userBarRect.SetPlaceVisible(false);
                userBarRect.SetDonateLevelVisible(false);
                userBarRect.SetRatingVisible(false);
                userBarRect.SetClanChestPointsVisible(true);
                // The second argument is true only for the final entry of the whole sorted list,
                // whether or not that entry gets a row.
                userBarRect.Init(member, i >= members.Count - 1);
                userBarRect.SetClanWarParticipationVisible(false);
                userBarRect.SetClanHeadhuntingParticipationVisible(false);

                _members.Add(userBarRect);
            }
        }

        /// <summary>
        /// Unsubscribes from the chest model before CleanUp, then marks the component destroyed so
        /// pending member results are ignored.
        /// </summary>
        private void OnDestroy()
        {
            if (_dataCenter != null)
                _dataCenter.ClanChestModel.ClanChestStateChanged -= UpdateContent;
            CleanUp();

            _destroyed = true;
        }

        /// <summary>
        /// Unlike CleanUp, this leaves the rows, info request, task queue and TopChanged handler in
        /// place; it only unsubscribes, clears the list and cancels the clan info request.
        /// </summary>
        public void Dispose()
        {
            if (_dataCenter != null)
            {
                _dataCenter.ClanChestModel.ClanChestStateChanged -= UpdateContent;
            }
            _members.Clear();
            _destroyed = true;

            if (_getClanInfo != null)
            {
                _getClanInfo.Cancel();
                _getClanInfo = null;
            }
        }

        private void CleanUp()
        {
            if (_getClanInfo != null)
            {
                _getClanInfo.Cancel();
                _getClanInfo = null;
            }
            ClearContent();

            if (_infoRequest != null)
            {
                _infoRequest.Stop();
                _infoRequest = null;
            }

            if (_taskQueue != null)
            {
                _taskQueue.StopImmediately();
                _taskQueue = null;
            }

            if (_guiManager != null)
            {
                _guiManager.TopChanged -= OnTopChanged;
            }
        }

        public void CollectReward()
        {
            _logic.ServerCommands.CollectClanChest(OnClanChestReceived);
        }

        private void OnClanChestReceived(int[] heroRewards)
        {
            // Refreshes before checking the result so the panel shows the new state either way;
            // null rewards mean the server refused.
            UpdateContent();
            if (heroRewards == null)
            {
                _guiManager.ShowWarning("clan_command_error_NotAMember".Localize(), -1);
                return;
            }

            // _clanChestLevel was just re-read by the refresh above, so the defined rewards match
            // the current level.
            var chestDef = _dataCenter.ClanChestModel.CurrentChestSet(_clan)[_clanChestLevel];
            OpenChestManager openChestManager = new OpenChestManager(_logic);
            openChestManager.ShowCommonReward(chestDef.rewards, heroRewards);
            // ShowPlacedToStorageMessage removes this handler itself, so the message appears once
            // per collection.
            _dataCenter.OpenChestQueue.Complete += ShowPlacedToStorageMessage;
        }

        private void ShowPlacedToStorageMessage(IBattleEndRewardAnimationTask a)
        {
            _dataCenter.OpenChestQueue.Complete -= ShowPlacedToStorageMessage;
            _guiManager.ShowWarning("clan_chest_items_received".Localize(), -1);
            ScreenLocal screenLocal = _guiManager.TryGet<ScreenLocal>();
            if (screenLocal != null)
            {
                screenLocal.HighlightHeroesButton(true);
            }
        }
    }
}
