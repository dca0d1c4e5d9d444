/*
 * The tournament panel has two tabs: a live rating list and a per-league rewards list. Both share
 * one scroll container, which Clean empties before each switch. ShowRating asks the players-top
 * service to refresh and, in OnTopRefreshed, fills TopPlayerFrame rows and splits the ranking into
 * promote, stay and relegate ranges for the three league items. ShowRewards creates one reward row
 * per league and scrolls to the user's league after layout. Update keeps the countdown for the
 * rating tab. Init must run first, because the tab handlers and every Show method depend on the
 * services it stores.
 */
using Assets.Rambo.Gui.Controllers;
using Assets.Scripts.Rambo.Social;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Clans;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Tutorial;
using Rambo.Utils;
using lanvetor.rambo.defData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.TopDialogElements
{
	public class TopDialogTournamentRating : MonoBehaviour, IDisposable
	{
		[SerializeField]
		private ScrollRect _scroller;
		
		[SerializeField]
		private VerticalLayoutGroup _elementsContainer;
		
		[SerializeField]
		private GameObject _ratingElementPrefab;

		[SerializeField]
		private GameObject _rewardElementPrefab;

		[SerializeField]
		private GameObject _timer;

		[SerializeField]
		private Text _timerText;

		[SerializeField]
		private Text _title;

		[SerializeField]
		private GameObject _rewardsInfoPanel;

		[SerializeField]
		private GameObject _leaguesObject;

		[SerializeField]
		private TopDialogTournamentLeagueMovementElement _prevLeagueItem;

		[SerializeField]
		private TopDialogTournamentLeagueMovementElement _curLeagueItem;

		[SerializeField]
		private TopDialogTournamentLeagueMovementElement _nextLeagueItem;

		[SerializeField]
		private TopButton _ratingsButton;

		[SerializeField]
		private TopButton _rewardsButton;

		[SerializeField]
		private float _ratingsListHeight;

		[SerializeField]
		private float _rewardsListHeight;

		private readonly List<TopPlayerFrame> _ratingElements = new List<TopPlayerFrame>();

		private readonly List<TournamentRewardItem> _rewardElements = new List<TournamentRewardItem>();

		private IDataCenter _dataCenter;

		private ISharedLogic _logic;

		private IGuiManager _guiManager;

		/// <summary>
		/// The time of the last timer refresh, in the time provider's milliseconds, used to limit
		/// refreshes to one per second.
		/// </summary>
		private long _lastTime = 0;

		private bool IsRatingTournament { get { return _dataCenter.Tournament.IsRatingTournament; } }

		private ICancelable _topRefresher;

		private IPlayersTopService _playersTopService;

		/// <summary>
		/// Set once CheckTournamentEnd reports success, so the end check is not repeated on every
		/// later tick.
		/// </summary>
		private bool _tournamentEndTicked;

		/// <summary>
		/// Index of the user's current league, refreshed at the start of each Show call. FindLeague
		/// uses it to index the reward rows.
		/// </summary>
		private int _leagueIdx;

		private List<TopButton> _tabButtons;
		private TopButton _curTab;

		public void Init(IDataCenter dataCenter, ISharedLogic logic, IGuiManager guiManager, IPlayersTopService playersTopService, Sprite[] leagueIcons)
		{
			_dataCenter = dataCenter;
			_logic = logic;
			_guiManager = guiManager;
			_playersTopService = playersTopService;

			_tabButtons = new List<TopButton>() { _ratingsButton, _rewardsButton };
			foreach (var b in _tabButtons)
			{
				// Removing the handler before adding it keeps repeated Init calls from subscribing
				// OnTabClicked twice.
				b.Select -= OnTabClicked;
				b.Select += OnTabClicked;
			}
		}

		private int GetCurrentLeague()
		{
			return _dataCenter.Data.self.tournament != null ? _dataCenter.Data.self.tournament.league : 0;
		}

		public void ShowRating()
		{
			_leagueIdx = GetCurrentLeague();

			// _curTab is set before OnClicked, so if the click raises Select, OnTabClicked sees
			// the same tab and returns instead of calling ShowRating again.
			_curTab = _ratingsButton;
			_ratingsButton.OnClicked();

			DisposeTopRefresher();
			Clean();

			_scroller.RectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _ratingsListHeight);
			_rewardsInfoPanel.gameObject.SetActive(false);

			var def = _dataCenter.Defs.tournament;
			var leagueDef = def.leagues[_leagueIdx];

			_leaguesObject.gameObject.SetActive(true);
			_curLeagueItem.Init(_logic, _leagueIdx, _leagueIdx);
			_curLeagueItem.SetReward(_logic.Defs, leagueDef.rewards.stay);
			// The neighbour leagues are clamped to the valid range. At the lowest or highest
			// league the neighbour is the current league itself, so its arrow is hidden.
			_prevLeagueItem.Init(_logic, (_leagueIdx > 0 ? (_leagueIdx - 1) : _leagueIdx), _leagueIdx);
			_prevLeagueItem.SetReward(_logic.Defs, leagueDef.rewards.relegate);
			_nextLeagueItem.Init(_logic, (_leagueIdx >= def.leagues.Length - 1 ? (def.leagues.Length - 1) : (_leagueIdx + 1)), _leagueIdx);
			var nextLearget = -1;
			if (_logic.Data.self.tournament != null)
			{
				nextLearget = _logic.Data.self.tournament.maxLeagueRewardReceived;
			}
			// The promotion reward is firstPromote while the best league already rewarded is below
			// the current one and firstPromote exists. For example, league 2 with
			// maxLeagueRewardReceived 1 shows firstPromote, and otherwise the regular promote
			// reward is shown.
			_nextLeagueItem.SetReward(_logic.Defs, (nextLearget < _leagueIdx && leagueDef.rewards.firstPromote != null ? leagueDef.rewards.firstPromote : leagueDef.rewards.promote));

			_tournamentEndTicked = false;
			_title.text = leagueDef.name.Localize().ToUpperInvariant();
			_timer.SetActive(true);
			// Calls Update directly so the timer text is filled at once rather than on the next
			// frame.
			Update();

			// The returned handle lets a tab switch or Dispose cancel a refresh still in flight
			// before OnTopRefreshed runs.
			_topRefresher = _playersTopService.GetTournamentTop().Refresh(OnTopRefreshed);
		}

		public void ShowRewards()
		{
			_leagueIdx = GetCurrentLeague();
			_curTab = _rewardsButton;
			_rewardsButton.OnClicked();

			DisposeTopRefresher();
			Clean();

			_scroller.RectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _rewardsListHeight);
			_rewardsInfoPanel.gameObject.SetActive(true);
			_leaguesObject.gameObject.SetActive(false);

			_title.text = "invite_tasks_rewards_button".Localize().ToUpperInvariant();
			_timer.SetActive(false);

			// -1 is used when the user has no tournament data, meaning no league reward has been
			// received.
			var curLeagueReceived = _logic.Data.self.tournament != null ? _logic.Data.self.tournament.maxLeagueRewardReceived : -1;
			var defs = _dataCenter.Defs.tournament;


			var elements = _elementsContainer.RectTransform();
			for (var i = 0; i < defs.leagues.Length; ++i)
			{
				var element = _rewardElementPrefab.InstantiateInParent<TournamentRewardItem>(elements, false);
				_rewardElements.Add(element);
				element.Init(_logic, i, _leagueIdx, curLeagueReceived);
			}
			// The list is hidden until after layout has placed the new rows, so the scroll jump in
			// FindUserLeague is not seen.
			var cg = _elementsContainer.GetComponent<CanvasGroup>();
			cg.alpha = 0f;
			_coroutine = StartCoroutine(FindUserLeague(cg));
		}

		Coroutine _coroutine = null;

		/// <summary>
		/// Waits until the end of the frame so the layout group has set row positions before
		/// FindLeague reads them.
		/// </summary>
		private IEnumerator FindUserLeague(CanvasGroup cg)
		{
			yield return new WaitForEndOfFrame();
			FindLeague();
			cg.alpha = 1f;
			_coroutine = null;
		}

		/// <summary>
		/// Stops the pending scroll coroutine before destroying reward rows, because FindLeague
		/// would otherwise index a cleared list. It also resets the scroll position and closes
		/// rating frames through the GUI system.
		/// </summary>
		private void Clean()
		{
			if(_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
			_coroutine = null;
			_scroller.StopMovement();
			_elementsContainer.RectTransform().anchoredPosition = Vector2.zero;
			foreach (var element in _ratingElements)
			{
				element.Close();
			}
			_ratingElements.Clear();
			foreach (var element in _rewardElements)
			{
				Destroy(element.gameObject);
			}
			_rewardElements.Clear();
		}

		private TopPlayerGameData CreateTopPlayerData(PlayerGameData adapteeData, int place)
		{
			return IsRatingTournament ? new TopPlayerGameData(adapteeData, place) : new TournamentPlayerGameData(adapteeData, place);
		}

		/// <summary>
		/// userPosition is the user's 0-based index in the list, and the place passed to each frame
		/// is 1-based.
		/// </summary>
		private void OnTopRefreshed()
		{
			DisposeTopRefresher();

			int place = 0;
			var userPosition = 0;
			var top = _playersTopService.GetTournamentTop();
			top.SavePlacement();
			foreach (var playerData in top)
			{ 
				if (playerData.UserId == _dataCenter.PlayerModel.PlayerId)
				{
					userPosition = place;
				}
				var tpf = _guiManager.ShowComponent<TopPlayerFrame>(_elementsContainer.transform);
				tpf.ShowRatingChange = true;
				tpf.Init(CreateTopPlayerData(playerData, ++place));
				_ratingElements.Add(tpf);
			}

			var tournamentDef = _dataCenter.Defs.tournament;
			var count = top.Count;
			var startPlace = 0;
			
			var endPlace = 0;
			// For the band split, startPlace ends as the last index whose fraction i / count is
			// below the promote threshold, and endPlace as the first index at or above the
			// relegate threshold. With 10 players, a 0.2 promote threshold and a 0.8 relegate
			// threshold, this gives next 0–1, current 2–7 and previous 8–9, shown as places 1–2,
			// 3–8 and 9–10.
			for (var i = 0; i < count; ++i)
			{
				var perct = (double)i / count;
				if (perct < tournamentDef.leaguePromoteMaxPositionPercent)
				{
					startPlace = i;
				}

				if (perct >= tournamentDef.leagueRelegateMinPositionPercent)
				{
					endPlace = i;
					break;
				}
			}

			SetupLeagueItem(_nextLeagueItem, 0, startPlace, userPosition);
			// An endPlace of 0 is treated as having no relegation band, so the previous-league
			// item is hidden. If the promote band covers everyone, the current-league item is
			// hidden too.
			if (endPlace == 0)
			{
				if (startPlace == count - 1)
				{
					_curLeagueItem.gameObject.SetActive(false);
				}
				else
				{
					SetupLeagueItem(_curLeagueItem, startPlace + 1, count - 1, userPosition);
				}
				_prevLeagueItem.gameObject.SetActive(false);
			}
			else
			{
				SetupLeagueItem(_curLeagueItem, startPlace + 1, endPlace - 1, userPosition);
				SetupLeagueItem(_prevLeagueItem, endPlace, count - 1, userPosition);
			}
		}

		private void SetupLeagueItem(TopDialogTournamentLeagueMovementElement item, int minPos, int maxPos, int userPos)
		{
			// Positions are 0-based and are shown 1-based. A band of one position uses the
			// single-position text.
			item.SetTitleText(minPos == maxPos ? "tournament_rating_reward_position_norange".Localize(minPos + 1) : "tournament_rating_reward_position".Localize(minPos + 1, maxPos + 1));
			if (userPos >= minPos && maxPos >= userPos)
			{
				item.SetAsCurrent(FindMe);
			}
		}

		public void InfoClick()
		{
			var dialog = _guiManager.ShowDialog<TournamentLeaguesDialog>(true);
			dialog.Closed += _guiManager.CloseAllDialogs;
			dialog.Init();
		}

		private void FindMe()
		{
			FindItem(_ratingElements, elem => elem.Data.PlayerData.UserId == _dataCenter.PlayerModel.PlayerId);
		}

		private void FindLeague()
		{
			var curLeagueItem = _rewardElements[_leagueIdx];
			FindItem(_rewardElements, elem => curLeagueItem == elem);
		}

		/// <summary>
		/// Scrolls the container so the first matching item sits in the middle of the viewport. For
		/// example, an item at y = -500 in a 400-high viewport gives an offset of 300. The offset
		/// is clamped between 0 and the container height minus the viewport height.
		/// </summary>
		private void FindItem<T>(IEnumerable<T> items, Func<T, bool> predicate) where T : MonoBehaviour
		{
			foreach (var item in items)
			{
				if (!predicate(item))
				{
					continue;
				}

				var scrollRt = _scroller.RectTransform();
				var itemRt = item.RectTransform();

				var offset = -itemRt.anchoredPosition.y - scrollRt.sizeDelta.y / 2;
				var containerRt = _elementsContainer.RectTransform();
				var max = containerRt.sizeDelta.y - scrollRt.sizeDelta.y;
				if (offset > max)
				{
					offset = max;
				}

				if (offset < 0.0f)
				{
					offset = 0.0f;
				}

				containerRt.anchoredPosition = new Vector2(containerRt.anchoredPosition.x, offset);
				return;
			}
			Tracer.LogError("Could not find item!");
		}

		/// <summary>
		/// Deselects every other tab, and does nothing if the clicked tab is already current.
		/// </summary>
		public void OnTabClicked(ISelectable button)
		{
			TopButton selected = null;

			foreach (var b in _tabButtons)
			{
				if (b == (TopButton)button)
				{
					selected = b;
				}
				else
				{
					b.Selected = false;
				}
			}

			if (selected == _curTab)
			{
				return;
			}

			if (selected == _ratingsButton)
			{
				ShowRating();
			}
			else if (selected == _rewardsButton)
			{
				ShowRewards();
			}
		}

		public void Dispose()
		{
			if (_tabButtons != null)
			{
				foreach (var b in _tabButtons)
				{
					b.Select -= OnTabClicked;
				}
			}
			DisposeTopRefresher();
			Clean();
		}

		/// <summary>
		/// Runs as Unity's per-frame Update, but only on the rating tab with an active tournament.
		/// It rewrites the countdown at most once per 1000 ms.
		/// </summary>
		private void Update()
		{
			if (_curTab != _ratingsButton || _dataCenter.Data.self.tournament == null || _dataCenter.Data.self.tournament.current == null)
			{
				return;
			}

			var tmNow = _logic.TimeProvider.GetTime();
			if (tmNow < _lastTime + 1 * 1000)
			{
				return;
			}

			_lastTime = tmNow;

			var timeSpan = _dataCenter.Data.self.tournament.current.endTime - tmNow;
			_timerText.text = "tournament_rating_timeleft_value".Localize(timeSpan.MsToFormatedString(false, false, false));
			// Once the time is up, it asks the tournament service to handle the end until that
			// call returns true.
			if (!_tournamentEndTicked && timeSpan <= 0)
			{
				_tournamentEndTicked = _dataCenter.Tournament.CheckTournamentEnd(null);
			}
		}

		private void DisposeTopRefresher()
		{
			if (_topRefresher == null)
			{
				return;
			}

			_topRefresher.Cancel();
			_topRefresher = null;
		}
	}
}
