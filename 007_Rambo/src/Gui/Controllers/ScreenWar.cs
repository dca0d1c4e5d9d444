/*
 * Runs the clan-war screen: the player's remaining-attack markers, a war info panel comparing our
 * clan with the enemy, a top-three damage list and a slide-out battle-reports panel. Init loads
 * the enemy clan, then asks the server for names of every war member in both clans; when that
 * reply arrives, the damage ranking is built and drawn. A change of war stage reruns the panel
 * setup, and each GuiManager.TopChanged event refreshes the attack counters. OnDispose detaches
 * those handlers and stops pending requests. The battle-reports panel is created when it opens and
 * destroyed when its closing animation ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Server;
using Rambo.Extension;
using Rambo.Gui.Controllers.BattleReports;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Server;
using Elravan.Locale;
using Rambo.Utils;
using lanvetor.rambo.battleReport;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Controllers.Chat;
using Rambo.Views.Common;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/ClanWar/ScreenWar")]
	public class ScreenWar : GuiController
	{
		public event Action OnInfoPanelOpen;

		/// <summary>
		/// Number of rows shown in the top-damage list.
		/// </summary>
		private const int _rowsCount = 3;
		[SerializeField] private TopDamageElement _topDamageItemPrefab;
		[SerializeField] private RectTransform _topDamageContainer;
		[SerializeField] private RectTransform _topDamagePanel;

		[SerializeField] private Text _remainAttacksText;
		[SerializeField] private GameObject _remainAttacksObject;
		[SerializeField] private GameObject _attacksUnavailableObject;
		[SerializeField] private RectTransform _remainAttacksContainer;
		[SerializeField] private RectTransform _warPanelContainer;
		[SerializeField] private ClanWarPanel _warInfoPanelPrefab;

		[SerializeField] private RectTransform _battleReportsContainer;
		[SerializeField] private GameObject _battleReportsPrefab;
		[SerializeField] private StretchCounter _battleReportsCounter;

		[SerializeField] private LocalScreenBackButton _backButton;

		[SerializeField] private SpritesMap _spritesMap;

		[SerializeField] private GameObject _battleReportsMask;

		private PlayerInfoRequest<PlayerInfoResult> _infoRequest;
		private string _clanInfoRequestClanId;
		/// <summary>
		/// Static, so every instance shares it: SetBackType must be called before Init for the
		/// chosen type to reach the back button.
		/// </summary>
		private static BackButtonType _backType = BackButtonType.Carrier;
		/// <summary>
		/// Each entry maps a player id to a pair of display name and war damage, sorted with the
		/// highest damage first.
		/// </summary>
		private List<KeyValuePair<string, KeyValuePair<string, int>>> _damageMembers;
		private ClanDataBase _enemyClan;
		/// <summary>
		/// Holds the running slide animation so a new toggle can stop it before starting another.
		/// </summary>
		private IEnumerator _battleReportsCoroutine;
		private BattleReportsPanel _battleReportsPanel;
		private ClanWarPanel _warPanel;

		public static void SetBackType(BackButtonType type)
		{
			_backType = type;
		}

		public void Init()
		{
			InitializeRemainingAttacks();

			// Reruns the panel setup whenever the war moves to a new stage. Unsubscribed in
			// OnDispose.
			_logic.Clan.war.stageChanged += OnStageChanged;

			InitializeWarPanels();

			UpdateNewBattleReportsCount();

			_backButton.Init(_backType);
			_topDamagePanel.gameObject.SetActive(true);
		}

		private void InitializeWarPanels()
		{
			//add war info panels
			_clanInfoRequestClanId = _logic.Clan.war.enemyClanId;
			// Removing the handler before adding it keeps a single subscription when a stage
			// change reruns this method.
			_guiManager.TopChanged -= UpdateAttackCounter;
			_guiManager.TopChanged += UpdateAttackCounter;
			_dataCenter.ClanManager.GetClanInfo(_clanInfoRequestClanId, false, info =>
			{
				// The callback needs the enemy clan first: both the damage ranking and the war
				// panel read from it.
				_enemyClan = info.clanData;
				InitializeTopDamage();
				// An earlier panel from a previous stage is disposed and destroyed before its
				// replacement is made.
				DestroyWarPanel();
				_warPanel = _warInfoPanelPrefab.gameObject.InstantiateInParent<ClanWarPanel>(_warPanelContainer);
				_warPanel.Init(_logic.Clan, _enemyClan, _logic, _dataCenter, _guiManager);
				_warPanel.GotoClick += () => GameStateManager.GoToOurCarrier();

				// Once the reply is handled, the pending clan-info request is stopped and its id
				// cleared.
				DisposeClanInfoRequest();
			});
		}

		private void DestroyWarPanel()
		{
			if (_warPanel == null)
				return;

			_warPanel.Dispose();
			Destroy(_warPanel.gameObject);
		}

		private void OnStageChanged(ClanWarStage stage)
		{
			if (stage != null)
			{
				InitializeWarPanels();
			}
		}

		private void InitializeTopDamage()
		{
			var participants = _logic.Clan.war.members.Select(m => m.Key).ToArray();
			// Participants are the war member ids of both clans together, sent in one player-info
			// request.
			participants = participants.Concat(_enemyClan.war.members.Select(m => m.Key)).ToArray();
			_infoRequest = new PlayerInfoRequest<PlayerInfoResult>(participants);
			_infoRequest.Complete += OnMembersLoaded;
			_infoRequest.Start();
		}

		private void OnMembersLoaded(HttpRequest request)
		{
			// Damage comes from our clan's war member when the id is found there, and from the
			// enemy clan's war member otherwise.
			_damageMembers = _infoRequest.PlayerInfos
				.Select(info => new KeyValuePair<string, KeyValuePair<string, int>>(info.Key,
					new KeyValuePair<string, int>(info.Value.Name,
						_logic.Clan.war.members.ContainsKey(info.Key)
							? _logic.Clan.war.members[info.Key].warDamage
							: _enemyClan.war.members[info.Key].warDamage))).ToList();
			// Sorts in descending order: damages 120, 300 and 50 become 300, 120, 50.
			_damageMembers.Sort((kvp1, kvp2) => kvp2.Value.Value - kvp1.Value.Value);
			UpdateDamageTop();
			_infoRequest = null;
		}

		/// <summary>
		/// The default argument lets this match TopChanged's signature and also be called with no
		/// argument. It does nothing while there is no clan or no war.
		/// </summary>
		private void UpdateAttackCounter(IGuiView value = null)
		{
			if (_logic.Clan == null || _logic.Clan.war == null)
				return;

			if (_warPanel != null)
			{
				_warPanel.UpdateAttackCounter();
			}

			if (_remainAttacksContainer != null)
			{
				UpdateRemainingAttacksCounter();
			}
		}

		private void UpdateRemainingAttacksCounter()
		{
			// During the first war period no counter is drawn; the scout-day text set in
			// InitializeRemainingAttacks stays.
			if (!_logic.Clan.war.IsFirstPeriod())
			{
				var remainAttacks = _dataCenter.ClanManager.GetRemainingAttacks(_logic.Data.self.userId);
				if (remainAttacks == 0)
				{
					_remainAttacksText.text = "clan_war_no_attacks_left".Localize();
					_remainAttacksContainer.gameObject.SetActive(false);
				}
				else
				{
					_remainAttacksText.text = "clan_war_attacks_available".Localize();
					_remainAttacksContainer.gameObject.SetActive(true);
					// Markers light up from the last child down. With 3 children and 2 attacks
					// left, children 2 and 1 are shown and child 0 is hidden.
					for (var i = _remainAttacksContainer.childCount - 1; i >= 0; --i)
					{
						var child = _remainAttacksContainer.GetChild(i);
						if (child != null && child.gameObject != null)
						{
							child.gameObject.SetActive(remainAttacks-- > 0);
						}
					}
				}
			}
		}

		public void UpdateDamageTop()
		{
			for (var i = _topDamageContainer.childCount - 1; i >= 0; i--)
			{
				var child = _topDamageContainer.GetChild(i);

				if (child != null && child.gameObject != null)
				{
					Destroy(child.gameObject);
				}
			}

			var rowCount = 0;
			for (var i = 0; i < _damageMembers.Count; i++)
			{
				var info = _damageMembers[i];
				// Players who are no longer in either clan's member list are skipped and take no
				// row.
				if (!CheckClanWarMemberExist(info.Key))
				{
					continue;
				}

				var item = _topDamageItemPrefab.gameObject.InstantiateInParent<TopDamageElement>(_topDamageContainer);
				// The last argument marks whether the player belongs to the enemy clan.
				item.Init(info.Value.Key, info.Value.Value, _enemyClan.war.members.ContainsKey(info.Key));

				// Stops after three drawn rows; skipped members do not count.
				if (++rowCount >= _rowsCount)
				{
					break;
				}
			}
		}

		private bool CheckClanWarMemberExist(string memberId)
		{
			var _existInCurrentClan = _logic.Clan.members.ContainsKey(memberId);
			var existInEnemyClan = _enemyClan.members.ContainsKey(memberId);
			return _existInCurrentClan || existInEnemyClan;
		}

		private void InitializeRemainingAttacks()
		{
			ClanWarMember clanWarMember;
			// A player who is not a war member sees the unavailable state instead of attack
			// markers.
			if (!_logic.Clan.war.members.TryGetValue(_logic.Data.self.userId, out clanWarMember))
			{
				_attacksUnavailableObject.SetActive(true);
				_remainAttacksObject.SetActive(false);
			}
			else
			{
				_attacksUnavailableObject.SetActive(false);
				_remainAttacksObject.SetActive(true);
				if (_logic.Clan.war.IsFirstPeriod())
				{
					_remainAttacksText.text = "clan_war_available_attacks_scout_day".Localize();
					_remainAttacksContainer.gameObject.SetActive(false);
				}
				else
				{
					UpdateRemainingAttacksCounter();
				}
			}
		}

		public void OnDamageTopClicked()
		{
			var clanWarTopDialog = _guiManager.ShowDialog<WarTopDialog>();
			clanWarTopDialog.Init(_logic.Clan, _enemyClan);
		}

		public void OpenChatPanel()
		{
			_guiManager.ShowDialog<ChatChannelSelectorView>();
		}

		public void OnHelpClicked()
		{
			// Each help entry is one localized clan description from the defs.
			var entries = _logic.Defs.clan.descriptions
				.Select(desc => new WarHelpEntry(desc.Localize())).ToArray();
			var warHelpDialog = _guiManager.ShowDialog<WarHelpDialog>();
			warHelpDialog.Init(entries, "war_help_dialog_title".Localize());
		}

		private void DisposeClanInfoRequest()
		{
			// Clearing the id keeps a second call from stopping the request again.
			if (_clanInfoRequestClanId != null)
			{
				_dataCenter.ClanManager.StopRequestClanInfo(_clanInfoRequestClanId);
				_clanInfoRequestClanId = null;
			}
		}

		protected override void OnDispose()
		{
			if (_guiManager != null)
			{
				_guiManager.TopChanged -= UpdateAttackCounter;
			}

			if (_infoRequest != null)
			{
				_infoRequest.Stop();
				_infoRequest = null;
			}

			if (_damageMembers != null)
			{
				_damageMembers.Clear();
				_damageMembers = null;
			}

			DisposeClanInfoRequest();

			if (_logic.Clan != null && _logic.Clan.war != null)
			{
				_logic.Clan.war.stageChanged -= OnStageChanged;
			}
			base.OnDispose();
		}

		public void OnBattleReportsButton()
		{
			//first - stop old corutine
			if (_battleReportsCoroutine != null)
			{
				StopCoroutine(_battleReportsCoroutine);
				_battleReportsCoroutine = null;
			}

			var xSize =
				_battleReportsPrefab.transform.ToRectTransform().sizeDelta.x;

			float xTarget;
			Action onFinish;
			if (!IsBattleReportsPanelOpen())
			{
				// Open position is x = 0, and closed is minus the prefab's width, which slides the
				// panel off to the left.
				xTarget = 0; //it is open pos
				_battleReportsPanel =
					_battleReportsPrefab.InstantiateInParent<BattleReportsPanel>(_battleReportsContainer, true);
				_battleReportsPanel.Init(_guiManager, _logic, _dataCenter, gameObject, CloseBattleReports);
				// Opening the panel marks new reports as viewed and then refreshes the counter
				// badge.
				if (_dataCenter.BattleReportsManager.NewBattleReportsCount() > 0)
				{
					_dataCenter.BattleReportsManager.MarkReportsAsViewed();
				}

				UpdateNewBattleReportsCount();
				MapItemBase.ClearSelection();
				onFinish = () => _battleReportsCoroutine = null;
				if (OnInfoPanelOpen != null)
				{
					OnInfoPanelOpen();
				}

				// The mask is off while the panel is open and turned back on while it closes.
				ShowMask(_battleReportsMask, false);
			}
			else
			{
				xTarget = -xSize; //it is close pos
				_battleReportsPanel.Unselect();
				// The panel counts as open until this runs, so a second press during the closing
				// slide restarts the close.
				onFinish = () =>
				{
					_battleReportsCoroutine = null;
					Destroy(_battleReportsPanel.gameObject);
					_battleReportsPanel = null;
				};
				ShowMask(_battleReportsMask, true);
			}

			// On the low quality level there is no animation: the container jumps to its target
			// and onFinish runs at once.
			if (QualitySettings.GetQualityLevel() != (int) QualityLevel.Low)
			{
				_battleReportsCoroutine = AnimatePanel(_battleReportsContainer, xTarget, 0.3f, onFinish);
				StartCoroutine(_battleReportsCoroutine);
			}
			else
			{
				var pos = _battleReportsContainer.anchoredPosition;
				pos.x = xTarget;
				_battleReportsContainer.anchoredPosition = pos;
				onFinish();
			}
		}

		public bool IsBattleReportsPanelOpen()
		{
			return _battleReportsPanel != null;
		}

		public void CloseBattleReports()
		{
			if (IsBattleReportsPanelOpen())
			{
				// Reuses the toggle, which closes because the panel is known to be open.
				OnBattleReportsButton();
			}
		}

		private IEnumerator AnimatePanel(RectTransform panel, float toXValue, float animationTime, Action onFinish)
		{
			var targetPosition = panel.anchoredPosition;
			targetPosition.x = toXValue;
			var timePass = 0f;
			while (timePass <= animationTime)
			{
				timePass += Time.deltaTime;
				// Each frame moves from the current position toward the target by
				// elapsed/duration. At 0.15 s of 0.3 s, t is 0.5, so the motion eases out.
				panel.anchoredPosition = Vector3.Lerp(panel.anchoredPosition, targetPosition, timePass / animationTime);
				yield return null;
			}

			// Snaps to the exact target, since the last lerp step may stop short of it.
			panel.anchoredPosition = targetPosition;
			onFinish();
		}

		public bool HasBattleReports()
		{
			return _logic.Data.self.battleReports.Count > 0;
		}

		public void UpdateNewBattleReportsCount()
		{
			var newReportsCount = _dataCenter.BattleReportsManager.NewBattleReportsCount();
			_battleReportsCounter.SetValue(newReportsCount);
		}

		public bool IsInfoPanelsOpen()
		{
			return IsBattleReportsPanelOpen();
		}

		public void CloseInfoPanels()
		{
			CloseBattleReports();
		}

		public void HideInfoPanelsButtons()
		{
			// The panel is closed before its container is hidden.
			CloseInfoPanels();
			_battleReportsContainer.gameObject.SetActive(false);
		}

		public void ShowInfoPanelsButtons()
		{
			_battleReportsContainer.gameObject.SetActive(true);
		}

		public override bool OnAndroidBackButton()
		{
			_backButton.OnClick();
			return true;
		}

		private void ShowMask(GameObject mask, bool visible)
		{
			// Both the Image and Mask components are switched together, so the mask's graphic and
			// its clipping stay in step.
			mask.GetComponent<Image>().enabled = visible;
			mask.GetComponent<Mask>().enabled = visible;
		}
	}
}
