/*
 * Drives the end-of-battle dialog: one of the Init methods (victory, defeat, clan victory, clan
 * defeat) is called first to choose which scene objects stay, list unit losses and set the title,
 * music and buttons, and the victory result it stores is turned into rating, reputation, clan and
 * resource reward rows when the dialog opens. Npc-chain, duel-club, mission and piggy-bank
 * sections are filled only from the optional parts of the battle result that are present. The
 * free-reinforce button is set up from the first available ad placement for the win/lose and
 * casualty case. Clicking it plays a video ad, and a nested listener redraws the resource rewards
 * with any ad bonus the logic reports. Callers hook OnOkCallback and ReviveButtonClicked, and
 * these are cleared on dispose together with the ad handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using Elravan.Audio;
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.Battle.Initialization;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Locales;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Ads;
using Rambo.Extension;
using Rambo.Gui.Controllers.MiniGames.DuelClub;
using Rambo.Gui.Controllers.PiggyBank;
using Rambo.Gui.Data;
using Rambo.Models.Competition;
using Rambo.Models.Competition.DuelClub;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using lanvetor.rambo.modules.battleModule;
using evtedor.modules.duelClub;
using BattleEndTooltipsLibrary = Rambo.Locales.LocaleDictionary.BattleEndTooltipsLibrary;


namespace Rambo.Gui.Controllers
{

    [Resource("Gui/BattleEndDialog")]
    public class BattleEndDialog : GuiController
    {
        private const string _pvpVictoryCounterKey = "pvpVictoryCnt";
        private const string _reviveButtonLocale = "subscription_revive";
        /// <summary>
        /// Raised by both the close button and the Android back button, before the dialog closes.
        /// </summary>
        public event System.Action OnOkCallback = null;

        /// <summary>
        /// Raised only from the revive button, which InitReviveButton shows only after a defeat
        /// that has a battle result and real unit losses.
        /// </summary>
        public event System.Action ReviveButtonClicked = null;

        [SerializeField]
        private Color _defeatColor = Color.red;

        [SerializeField]
        private Color _victoryColor = Color.yellow;

        [SerializeField]
        private RibbonTitle _title;

        [SerializeField]
        private Text _buttonCloseText;

        [SerializeField]
        private Text _reviveButtonText;

        [SerializeField]
        private GameObject _freeReinforceButton;

        [SerializeField]
        private GameObject _freeReinforceIcon;

        [SerializeField]
        private GameObject _reviveButton;

        [SerializeField]
        private GameObject _closeButton;

        [SerializeField]
        private Text _lossesText;

        [SerializeField]
        private Transform _lossItemContainer;

        [SerializeField]
        private GameObject _lossItemPrefab;

        [SerializeField]
        private RectTransform _gridRewardItemContainer;

        [SerializeField]
        private GameObject _gridRewardItemPrefab;

        [SerializeField]
        private GameObject _rewardItemPrefab;

        [SerializeField]
        private RectTransform _lastRewardItemContainer;

        [SerializeField]
        private RectTransform _ratingItemContainer;

        [SerializeField]
        private GameObject _ratingItemPrefab;

        [SerializeField]
        private List<GameObject> _defeatObjects;

        [SerializeField]
        private List<GameObject> _victoryObjects;

        [SerializeField]
        private List<GameObject> _commonObjects;

        [SerializeField]
        private List<GameObject> _clanObjects;

        [SerializeField]
        private GameObject _noLosses;

        [SerializeField]
        private BattleEndRewardElement _rewardItem;

        [SerializeField]
        private SpritesMap _rewardSprites;

        [SerializeField]
        private GameObject _chestArea;

        [SerializeField]
        private Text _clanWarDamageInflicted;

        [SerializeField]
        private Text _clanWarPointsEarned;

        [SerializeField]
        private Text _clanChestPointsEarned;

        [SerializeField]
        private GameObject _clanChestPointsObject;

        [SerializeField]
        private Text _defeatText;

        [SerializeField]
        private GameObject _missionProgressContainer;

        [SerializeField]
        private GameObject _missionProgressPrefab;

        private BattleOfferPanel _battleOfferPanel;

        [SerializeField]
        private RectTransform _battleOfferPanelContainer;

        [SerializeField]
        private GameObject _battleOfferPanelPrefab;

        [SerializeField]
        private BattleEndDialogNpcChainCenterRewardElement _battleEndDialogNpcChainCenterRewardElement;

        [SerializeField]
        private RectTransform _npcChainContainer;

        [SerializeField]
        private BattleEndDialogNpcChainRightPopupRewardElement _battleEndDialogNpcChainRightPopupRewardElementPref;

        [SerializeField]
        private RectTransform _npcChainContainerRight;

        [SerializeField]
        private RectTransform _storageNotAvailableWarning;

        [SerializeField]
        private BattleEndDialogClanItem _clanBattleInfo;

        [SerializeField]
        private GameObject _selfDuelLayout;

        [SerializeField]
        private Transform _battleModifiersParent;

        [SerializeField]
        private Transform _duelScoreInfoParent;

        [SerializeField]
        private InfoDetailsElement _duelScoreElementPrefab;

        [SerializeField]
        private RectTransform _leftContainer;
        private PiggyBankSafeView _piggyBankSafeView;

        /// <summary>
        /// Set only by InitVictory, so after a defeat OnOpened builds no reward rows and
        /// OnAdRewardBonusChanged does nothing.
        /// </summary>
        private EndBattleResult _battleReward;

        /// <summary>
        /// Casualty arguments passed to the video ad, keyed by squad id and by "&lt;id&gt;_hero".
        /// Set to null when no ad placement can be offered.
        /// </summary>
        private Dictionary<string, int> _adArgs;

        /// <summary>
        /// Placement chosen in InitAdButton from win/lose and casualties, and reused when the ad is
        /// actually shown.
        /// </summary>
        private AdsManager.AdPlacements _adPlacement;

        /// <summary>
        /// Guards OnOpened so the reward rows are built only once, even if the dialog is opened
        /// again.
        /// </summary>
        private bool _isOpen;

        /// <summary>
        /// Re-runs InitAdButton with the same arguments, so the button can be refreshed after an ad
        /// has been requested.
        /// </summary>
        private System.Action _reinitAd;

        /// <summary>
        /// Set only by the callbacks handed to the npc-chain right-hand reward elements.
        /// InitVictory reads it after those elements are created.
        /// </summary>
        private bool _showWarningMessage;

        private RewardListener _rewardListener;

        /// <summary>
        /// Static, so the value carries over to every later dialog instance until something resets
        /// it. InitCommon hides the chest area while it is true.
        /// </summary>
        public static bool HideAdditionalInfos;

        private void Awake()
        {
            // Instantiating the offer panel here and hiding it means TryShowOffer (defeat only)
            // can later just init and show it.
            IsModal = true;
            _battleOfferPanel = _battleOfferPanelPrefab.InstantiateInParent<BattleOfferPanel>(_battleOfferPanelContainer);
            _battleOfferPanel.gameObject.SetActive(false);
        }

        private void ShowPiggyBankSafe(Dictionary<string, int> resourcesRewardBonus)
        {
            // Only one safe view is created per dialog, so a repeated call keeps the first one.
            if (!(_piggyBankSafeView == null))
            {
                return;
            }
            if (resourcesRewardBonus == null || resourcesRewardBonus.Count == 0)
            {
                return;
            }
            _piggyBankSafeView = GuiManager.ShowComponent<PiggyBankSafeView>(_leftContainer);
            _piggyBankSafeView.ViewModel.Initialize(resourcesRewardBonus);
        }

        private void InitCommon(Dictionary<int, int> losses, Dictionary<int, SquadModel> squads, string closeButtonText)
        {
            // Close-button text arrives as a locale key, for example "go_home" from the clan
            // paths.
            _buttonCloseText.text = closeButtonText.Localize();
            // Sums losses per unit definition, so squads of the same type share one icon. Squads 1
            // and 2 both "tank" with losses 2 and 3 give one "tank" entry of 5. Every squad id
            // with a positive loss must exist in squads, or the indexer throws.
            Dictionary<string, int> lossesByUnit = new Dictionary<string, int>();
            foreach (KeyValuePair<int, int> loss in losses)
            {
                if (loss.Value > 0)
                {
                    string defId = squads[loss.Key].defId;
                    int value = 0;
                    lossesByUnit.TryGetValue(defId, out value);
                    lossesByUnit[defId] = value + loss.Value;
                }
            }

            // Each icon starts 0.1 later than the one before (0.1, 0.2, 0.3, ...), so the items
            // animate in one after another.
            float time = 0.1f;
            foreach (KeyValuePair<string, int> item in lossesByUnit)
            {
                UnitDefInfoProvider unitDefInfoProvider = new UnitDefInfoProvider(item.Key, 0, _logic);
                string icon = unitDefInfoProvider.Icon;
                _lossItemPrefab.InstantiateInParent<BattleEndDialogIconCountItem>(_lossItemContainer).Init(icon, item.Value, time);
                time += 0.1f;
            }

            // With losses the "no losses" marker is hidden; without them the empty container is
            // hidden instead.
            if (lossesByUnit.Count > 0)
            {
                _noLosses.SetActive(false);
            }
            else
            {
                _lossItemContainer.gameObject.SetActive(false);
            }

            if (HideAdditionalInfos)
            {
                _chestArea.SetActive(false);
            }
        }

        public void InitClanVictory(Dictionary<int, int> losses, Dictionary<int, SquadModel> squads, ClanBattleData initial, ClanBattleData resulting, bool neutralTitle)
        {
            // Clan victory swaps the common reward block for the clan block, and the defeat-only
            // objects are destroyed.
            foreach (GameObject commonObject in _commonObjects)
            {
                commonObject.SetActive(false);
            }

            foreach (GameObject clanObject in _clanObjects)
            {
                clanObject.SetActive(true);
            }

            foreach (GameObject defeatObject in _defeatObjects)
            {
                Destroy(defeatObject);
            }

            // neutralTitle picks the neutral title key instead of the win key.
            _title.SetText((neutralTitle ? "battle_end_title_neutral" : "battle_end_title_win").Localize());
            InitCommon(losses, squads, "go_home");
            _clanBattleInfo.Init(_logic.Defs, initial, resulting);
            // Shows gains as differences between the before and after clan data. For example, war
            // damage 500 before and 1200 after displays 700, formatted by SplitNumber.
            _clanWarDamageInflicted.text = Utils.Formatter.SplitNumber(resulting.WarDamage - initial.WarDamage);
            _clanWarPointsEarned.text = Utils.Formatter.SplitNumber(resulting.Points - initial.Points);
            // A missing earned-points value counts as 0, and then the clan chest row is hidden.
            int earnedPoints = _dataCenter.ClanChestModel.GetEarnedPoints().GetValueOrDefault();
            _clanChestPointsObject.gameObject.SetActive(earnedPoints > 0);
            if (earnedPoints > 0)
            {
                _clanChestPointsEarned.text = earnedPoints.ToString();
            }

            // Clan battles offer no ad button, defeat text or revive button.
            _freeReinforceButton.SetActive(false);
            _defeatText.gameObject.SetActive(false);
            _reviveButton.gameObject.SetActive(false);
        }

        public void InitClanDefeat(Dictionary<int, int> losses, Dictionary<int, SquadModel> squads)
        {
            // Text is set before InitDefeat, which turns the defeat text on again but only
            // rewrites it for duel-club own-base results. Passing no result hides the revive
            // button, and initAd: false hides the free-reinforce button.
            _defeatText.text = "clan_battle_end_defeat".Localize();
            _defeatText.gameObject.SetActive(true);
            InitDefeat(losses, new Dictionary<int, bool>(), squads, "go_home", initAd: false);
        }

        public void InitVictory(Dictionary<int, int> losses, Dictionary<int, bool> heroLosses, EndBattleResult battleReward, string attackerName, List<string> progresssedMissions, Dictionary<int, SquadModel> squads, string closeButtonText)
        {
            // Stored for OnOpened, which builds the rating and resource rows later, and for the ad
            // bonus redraw.
            _battleReward = battleReward;
            foreach (GameObject defeatObject in _defeatObjects)
            {
                Destroy(defeatObject);
            }

            InitCommon(losses, squads, closeButtonText);
            _title.SetColor(_victoryColor);
            _title.SetText("battle_end_title_win".Localize());
            _defeatText.gameObject.SetActive(false);
            _reviveButton.gameObject.SetActive(false);
            // Transient building blueprints are left out of the consumable reward item.
            // GetResourcesToDisplay lists them in the resource grid instead, so each consumable
            // shows in only one place.
            if (battleReward.consumables != null)
            {
                List<ConsumableRewardData> shownConsumables = new List<ConsumableRewardData>();
                foreach (ConsumableRewardData consumableRewardData in battleReward.consumables)
                {
                    HeroBoostConsumableDef hbc = _logic.Defs.heroBoostConsumables[consumableRewardData.id];
                    if (!hbc.IsTransientBuildingBlueprint())
                    {
                        shownConsumables.Add(consumableRewardData);
                    }
                }

                _rewardItem.Init(shownConsumables, _logic.Defs);
            }

            // Plays the win jingle and stops the background music. OnClose starts the base music
            // again.
            MusicSystem.Instance.PlayJingle(AudioLibrary.Jingle_win);
            MusicSystem.Instance.PlayMusic(null);
            // The ad button is always set up for victories. Defeat callers choose this with
            // initAd.
            InitAdButton(isWon: true, losses, heroLosses);
            if (battleReward.npcChainReward != null)
            {
                InitNpcChainVictoryReward(battleReward.npcChainReward);
            }

            if (battleReward.duelClubOwnBattle != null)
            {
                InitDuelClubOwnBattleReward(battleReward.duelClubOwnBattle);
            }

            if (battleReward.duelClubOpponentBattle != null)
            {
                InitDuelClubOpponentBattleReward(battleReward.duelClubOpponentBattle);
            }

            // The warning appears only if an npc-chain element has already called its callback by
            // this point.
            if (_showWarningMessage)
            {
                ShowStorageNotAvailableWarning();
            }

            UpdateMissionsProgress(progresssedMissions);
            // The safe view is shown only for a non-empty bonus, and at most once per dialog.
            if (battleReward.piggyBankResources != null && battleReward.piggyBankResources.Count > 0)
            {
                ShowPiggyBankSafe(battleReward.piggyBankResources);
            }
        }

        public void InitNpcChainVictoryReward(EndBattleResult_npcChainReward npcChainReward)
        {
            // Milestone popups go to the right-hand container and point rows to the centre one.
            // The layout of the right-hand container is rebuilt one frame later.
            CreateStreakMilestoneRewards(npcChainReward.streakMilestoneRewardId);
            CreatePointsMilestoneRewards(npcChainReward.pointsMilestoneRewardId);
            // Base points default to 0 when the result carries none.
            CreatePointsNpcChainRewardElement("npcchain_reward_for_base".Localize(), npcChainReward.points.GetValueOrDefault());
            // The streak bonus row is added only when a streak reward was received and its
            // definition has a points value.
            if (npcChainReward.streakMilestoneRewardId != null && _logic.Defs.npcChains.rewards[npcChainReward.streakMilestoneRewardId].points.HasValue)
            {
                CreatePointsNpcChainRewardElement("npcchain_streak_bonus".Localize(), _logic.Defs.npcChains.rewards[npcChainReward.streakMilestoneRewardId].points.Value);
            }

            if (npcChainReward.healthBonus != null)
            {
                // The health bonus row uses its percentage as the locale argument and a
                // double-height element.
                CreatePointsNpcChainRewardElement("npcchain_point_bonus_for_health".Localize(npcChainReward.healthBonus.percentage), npcChainReward.healthBonus.points, doubleHeigh: true);
            }

            StartCoroutine(RebuildLayout());
        }

        private void InitDuelClubOwnBattleReward(DuelClubOwnBaseBattleData data)
        {
            _selfDuelLayout.SetActive(true);

            // Modifiers that are new to a group and modifiers that replaced another in the same
            // group are shown with different states. Unchanged modifiers are not shown.
            ExtractRelevantModifiers(data, out var changedModifiers, out var newModifiers);
            PopulateModifiersWithState(newModifiers, DuelClubModifierState.New);
            PopulateModifiersWithState(changedModifiers, DuelClubModifierState.Changed);
        }

        private void ExtractRelevantModifiers(DuelClubOwnBaseBattleData data, out List<string> changedModifiers, out List<string> newModifiers)
        {
            changedModifiers = new List<string>();
            newModifiers = new List<string>();
            // Maps each previous modifier's group to its id. Two previous modifiers in the same
            // group would make ToDictionary throw.
            Dictionary<string, string> oldModifiersGroups = data.previousModifiers.Values.ToDictionary(GetModifierGroup, id => id);

            foreach (var pair in data.newModifiers)
            {
                string newId = pair.Value;
                string group = GetModifierGroup(newId);

                // Worked example: previous {A: a1}; new a2 in group A is "changed", new b1 in
                // group B is "new", and a repeated a1 is skipped.
                if (oldModifiersGroups.TryGetValue(group, out var oldId))
                {
                    if (oldId != newId)
                        changedModifiers.Add(newId);
                }
                else
                {
                    newModifiers.Add(pair.Value);
                }
            }
        }

        private string GetModifierGroup(string modifierId)
        {
            return _dataCenter.Defs.duelModifiersGenerationData.GetModifierGroup(modifierId);
        }

        private void PopulateModifiersWithState(List<string> modifierIds, DuelClubModifierState state)
        {
            foreach (string modifierId in modifierIds)
            {
                // Each modifier gets its own child view model, which is initialised and given its
                // state before its view is shown.
                DecoratedModifierViewModel viewModel = ViewModel.CreateChildViewModel<DecoratedModifierViewModel>();
                viewModel.Init(modifierId);
                viewModel.SetState(state);
                GuiManager.ShowComponent<DecoratedModifierView>(_battleModifiersParent, viewModel);
            }
        }

        private void InitDuelClubOpponentBattleReward(DuelClubOpponentRewardData battleData)
        {
            string scoreWithMedalDescKey = "duel_score_desc_";
            string scoreWithMedalHintKey = "duel_score_hint_";

            // The game must exist in DuelClubGamesModel, and every scored source must have an
            // entry in ScorePerSource, or the indexers throw.
            DuelClubGameModel gameModel = _dataCenter.DuelClubGamesModel[battleData.gameId];
            Dictionary<string, int> scoringConfig = gameModel.ScorePerSource;
            foreach (KeyValuePair<string, int> pointsPerSource in battleData.scoresBySource)
            {
                // The parent is turned on inside the loop, so it stays hidden when there are no
                // scores.
                _duelScoreInfoParent.gameObject.SetActive(true);

                InfoDetailsElement infoDetailsElement = _duelScoreElementPrefab.gameObject.InstantiateInParent<InfoDetailsElement>(_duelScoreInfoParent);
                // Each row shows the earned and maximum score for one source, for example "3/5".
                // The desc and hint locale keys are built by adding the source key to a fixed
                // prefix.
                ItemDetailsEntry newEntry = new ItemDetailsEntry(
                    (scoreWithMedalDescKey + pointsPerSource.Key).Localize(),
                    gameModel.GetMedalSpriteName(),
                    $"{pointsPerSource.Value}/{scoringConfig[pointsPerSource.Key]}",
                    (scoreWithMedalHintKey + pointsPerSource.Key).Localize(),
                    null);

                infoDetailsElement.Init(newEntry);
                infoDetailsElement.gameObject.SetActive(true);
            }
        }

        public void ShowStorageNotAvailableWarning()
        {
            _storageNotAvailableWarning.gameObject.SetActive(true);
            // Moving it to the last sibling draws the warning above the other children.
            _storageNotAvailableWarning.SetAsLastSibling();
        }

        private IEnumerator RebuildLayout()
        {
            // Waits until the end of the frame so the newly created popup elements are in the
            // hierarchy before the layout is forced to rebuild.
            yield return new WaitForEndOfFrame();
            LayoutRebuilder.ForceRebuildLayoutImmediate(_npcChainContainerRight);
        }

        private void CreatePointsMilestoneRewards(string id)
        {
            string lastOpenedNpcChainEventId = _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            NpcChainDifficulty npcChainDifficulty = _logic.Queries.NpcChain.GetCurrentDifficulty(lastOpenedNpcChainEventId);
            // A difficulty with no resource multiplier uses 1.0.
            double multiplier = ((!npcChainDifficulty.resourceRewardMultiplier.HasValue) ? 1.0 : npcChainDifficulty.resourceRewardMultiplier.Value);
            int points = _logic.Data.self.npcChainScores[lastOpenedNpcChainEventId].points;
            // Skips the popup only when no milestone in the difficulty's table lies above the
            // player's current points and no reward was received. An empty table also skips it,
            // even with a reward id.
            if (!_logic.Defs.npcChains.rewardTables[npcChainDifficulty.pointMilestones].Any((KeyValuePair<int, string> z) => z.Key > points || !string.IsNullOrEmpty(id)))
            {
                return;
            }

            // Passes the multiplier, the current points as text and whether a reward was received.
            // The callback sets the storage warning flag.
            _battleEndDialogNpcChainRightPopupRewardElementPref.gameObject.InstantiateInParent<BattleEndDialogNpcChainRightPopupRewardElement>(_npcChainContainerRight).InitPoints(_guiManager, _logic, _dataCenter, id, (float)multiplier, _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId, points.ToString(), !string.IsNullOrEmpty(id), delegate
            {
                _showWarningMessage = true;
            });
        }

        private void CreateStreakMilestoneRewards(string receivedRewardId)
        {
            bool rewardReceived = !string.IsNullOrEmpty(receivedRewardId);
            // Without a received reward, the streak popup appears only while the model still
            // reports a streak milestone as available.
            if (!rewardReceived && !_dataCenter.NpcChainsModel.StreakMilestoneAvailable(_dataCenter.NpcChainsModel.LastOpenedNpcChainEventId))
            {
                return;
            }

            BattleEndDialogNpcChainRightPopupRewardElement battleEndDialogNpcChainRightPopupRewardElement = _battleEndDialogNpcChainRightPopupRewardElementPref.gameObject.InstantiateInParent<BattleEndDialogNpcChainRightPopupRewardElement>(_npcChainContainerRight);
            // The label is the chain's current streak count.
            string streakLabel = _dataCenter.NpcChainsModel.ChainData[_dataCenter.NpcChainsModel.LastOpenedNpcChainEventId].streakCount.ToString();
            battleEndDialogNpcChainRightPopupRewardElement.InitStreak(_logic, _dataCenter, receivedRewardId, _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId, streakLabel, rewardReceived, delegate
            {
                _showWarningMessage = true;
            });
            if (!rewardReceived)
            {
                // The timer gets the time left until the streak expires, computed as the expiry
                // minus the logic's current time.
                battleEndDialogNpcChainRightPopupRewardElement.ShowTimer((long)(_dataCenter.NpcChainsModel.ChainData[_dataCenter.NpcChainsModel.LastOpenedNpcChainEventId].streakExpires - _logic.TimeProvider.GetTime()));
            }
        }

        private void CreatePointsNpcChainRewardElement(string label, int value, bool doubleHeigh = false)
        {
            _battleEndDialogNpcChainCenterRewardElement.gameObject.InstantiateInParent<BattleEndDialogNpcChainCenterRewardElement>(_npcChainContainer).Init(label, value, doubleHeigh);
        }

        /// <summary>
        /// Adds one progress element per progressed mission that is still current and has an active
        /// stage. Stage index -1 or an empty reputation type means there is no quest state to show.
        /// </summary>
        private void UpdateMissionsProgress(List<string> _progresssedMissions)
        {
            foreach (string progresssedMission in _progresssedMissions)
            {
                if (_logic.Data.self.missions.currentMissions.ContainsKey(progresssedMission))
                {
                    MissionState missionState = _logic.Data.self.missions.currentMissions[progresssedMission];
                    if (missionState.currentStageIndex != -1 && !string.IsNullOrEmpty(missionState.currentStageReputationType))
                    {
                        MissionQuestState missionQuestState = missionState.questStates[missionState.currentStageIndex][missionState.currentStageReputationType];
                        EndBattleMissionElement endBattleMissionElement = _missionProgressPrefab.InstantiateInParent<EndBattleMissionElement>(_missionProgressContainer);
                        endBattleMissionElement.Init(_logic, missionQuestState);
                    }
                }
            }
        }

        public void InitDefeat(Dictionary<int, int> losses, Dictionary<int, bool> heroLosses, Dictionary<int, SquadModel> squads, string closeButtonText, bool initAd, EndBattleResult result = null)
        {
            // Victory-only objects are destroyed, so the same prefab can serve both outcomes.
            foreach (GameObject victoryObject in _victoryObjects)
            {
                Destroy(victoryObject);
            }

            // The battle offer is shown only on the defeat path, and only outside the tutorial.
            TryShowOffer();
            InitCommon(losses, squads, closeButtonText);
            InitReviveButton(losses, result);
            _title.SetColor(_defeatColor);
            _title.SetText("battle_end_title_lose".Localize());
            // The victory reward item is hidden on defeats.
            _rewardItem.ShowReward(show: false);
            _defeatText.gameObject.SetActive(true);
            MusicSystem.Instance.PlayJingle(AudioLibrary.Jingle_loose);
            MusicSystem.Instance.PlayMusic(null);
            if (initAd)
            {
                InitAdButton(isWon: false, losses, heroLosses);
            }
            else
            {
                _freeReinforceButton.SetActive(false);
            }
            if (result != null)
            {
                // A duel-club opponent battle shows its score rows instead of the defeat text. A
                // duel-club own-base defeat keeps the text but uses a duel-club message.
                if (result.duelClubOpponentBattle != null)
                {
                    _defeatText.gameObject.SetActive(false);
                    InitDuelClubOpponentBattleReward(result.duelClubOpponentBattle);
                }
                else if (result.duelClubOwnBattle != null)
                {
                    _defeatText.gameObject.SetActive(true);
                    _defeatText.text = "duel_club_self_defeat".Localize();
                }
            }

        }

        private void InitReviveButton(Dictionary<int, int> unitLosses, EndBattleResult result)
        {
            // The revive button needs a result, no active tutorial, no duel-club or npc-chain
            // battle, and at least one unit lost in total.
            bool active = result != null;
            if (active && _dataCenter.Tutorial.IsTutorActive)
            {
                active = false;
            }

            if (active && (result.duelClubOpponentBattle != null || result.duelClubOwnBattle != null || result.npcChainReward != null))
            {
                active = false;
            }

            if (active)
            {
                // Sums the losses over all squads. Entries of 0 add nothing, so losses {1:0, 2:3}
                // give 3 and the button is shown.
                active = unitLosses.Sum((KeyValuePair<int, int> pair) => pair.Value) > 0;
            }

            if (active)
            {
                _reviveButtonText.text = _reviveButtonLocale.Localize();
            }

            _reviveButton.gameObject.SetActive(active);
        }

        protected override void OnOpened()
        {
            base.OnOpened();
            // base.OnOpened runs every time, but the reward rows are built only on the first
            // opening.
            if (_isOpen)
            {
                return;
            }

            _isOpen = true;
            if (_battleReward != null)
            {
                // Every gain row shows its value with a plus sign, for example "+25".
                System.Func<long, string> formatGain = (long v) => $"+{v}";
                // Rating appears only when it is positive. Reputation entries appear whatever
                // their value.
                if (_battleReward.rating > 0)
                {
                    RewardElement ratingElement = _ratingItemPrefab.InstantiateInParent<RewardElement>(_ratingItemContainer);
                    ratingElement.Init(_rewardSprites.GetSprite("rating"), _battleReward.rating, 0.8f, formatGain);
                }

                if (_battleReward.reputation != null)
                {
                    foreach (KeyValuePair<string, int> item in _battleReward.reputation)
                    {
                        RewardElement reputationElement = _ratingItemPrefab.InstantiateInParent<RewardElement>(_ratingItemContainer);
                        // Every reputation key must have an entry in the tooltip dictionary, or
                        // the lookup throws.
                        reputationElement.Init(_rewardSprites.GetSprite(item.Key), item.Value, 1f, formatGain, BattleEndTooltipsLibrary.Dictionary[item.Key]);
                    }
                }

                int? earnedPoints = _dataCenter.ClanChestModel.GetEarnedPoints();
                // A null value compares as false here, so the clan chest row is built only for a
                // positive value.
                if (earnedPoints > 0)
                {
                    RewardElement clanChestPointsElement = _ratingItemPrefab.InstantiateInParent<RewardElement>(_ratingItemContainer);
                    clanChestPointsElement.Init(_rewardSprites.GetSprite("clanChestPoints"), earnedPoints.Value, 0.8f, formatGain, BattleEndTooltipsLibrary.Dictionary["clanChestPoints"]);
                }

                // Headhunting points default to 0 and are shown only when positive.
                int headhuntingPoints = _battleReward.clanHeadhuntingPoints.GetValueOrDefault();
                if (headhuntingPoints > 0)
                {
                    RewardElement headhuntingPointsElement = _ratingItemPrefab.InstantiateInParent<RewardElement>(_ratingItemContainer);
                    headhuntingPointsElement.Init(_rewardSprites.GetSprite("clanHhPoints"), headhuntingPoints, 0.8f, formatGain, BattleEndTooltipsLibrary.Dictionary["clanHeadhuntingPoints"]);
                }

                if (_battleReward.resources != null)
                {
                    InitResourceReward(_battleReward.resources, _battleReward.consumables);
                }
            }
        }

        private void InitResourceReward(Dictionary<string, int> resources, ConsumableRewardData[] consumables)
        {
            // Clears the old rows first, because the ad bonus callback calls this again with
            // updated amounts.
            ClearResourceContainers();
            Dictionary<string, int> resourcesToDisplay = GetResourcesToDisplay(resources, consumables);
            float delay = 0.1f;
            int index = 0;
            foreach (KeyValuePair<string, int> item in resourcesToDisplay)
            {
                // The item's position in the list decides whether it goes into the grid or into
                // the centred slot for the last odd item.
                BattleEndDialogIconCountItem resourceItem = CreateResourceItem(resourcesToDisplay.Count, index);
                InitResourceItem(item.Key, item.Value, resourceItem, delay);
                delay += 0.1f;
                index++;
            }
        }

        private void ClearResourceContainers()
        {
            // The predicates keep the prefab objects themselves if they sit inside the containers,
            // so they can be cloned again.
            _lastRewardItemContainer.RemoveAllChildren((GameObject go) => go != _rewardItemPrefab);
            _gridRewardItemContainer.RemoveAllChildren((GameObject go) => go != _gridRewardItemPrefab);
        }

        private Dictionary<string, int> GetResourcesToDisplay(Dictionary<string, int> resources, ConsumableRewardData[] consumables)
        {
            // Keeps only resources the player has available and amounts above zero, sorted with
            // the player-resource comparer.
            Dictionary<string, int> resourcesToDisplay = new Dictionary<string, int>();
            if (resources != null)
            {
                IEnumerable<string> availableResources = _dataCenter.PlayerModel.GetAvailableResources();
                resourcesToDisplay = resources.Where((KeyValuePair<string, int> p) => availableResources.Contains(p.Key)).Where((KeyValuePair<string, int> p) => p.Value > 0)
                              .OrderBy((KeyValuePair<string, int> p) => p.Key, Comparers.PlayerResources)
                              .ToDictionary((KeyValuePair<string, int> p) => p.Key, (KeyValuePair<string, int> p) => p.Value);
            }

            if (consumables != null)
            {
                foreach (ConsumableRewardData consumableRewardData in consumables)
                {
                    HeroBoostConsumableDef hbc = _logic.Defs.heroBoostConsumables[consumableRewardData.id];
                    if (hbc.IsTransientBuildingBlueprint())
                    {
                        // Transient building blueprints are added under their consumable id.
                        // Dictionary.Add throws if that id is already a resource key.
                        resourcesToDisplay.Add(consumableRewardData.id, consumableRewardData.count);
                    }
                }
            }

            return resourcesToDisplay;
        }

        private void InitResourceItem(string resourceId, int count, BattleEndDialogIconCountItem item, float currentDelay)
        {
            string resourceToolTip = GetResourceToolTip(resourceId);
            string iconId = GetIconId(resourceId);
            Sprite sprite = _rewardSprites.GetSprite(iconId);
            // When the reward sprite map has no sprite for the icon id, the item gets the id and
            // resolves the icon itself.
            if (sprite == null)
            {
                item.Init(iconId, count, currentDelay, resourceToolTip);
            }
            else
            {
                item.Init(sprite, count, currentDelay, resourceToolTip);
            }
        }

        private BattleEndDialogIconCountItem CreateResourceItem(int resourcesCount, int rewardCounter)
        {
            // Only an odd-sized list places its last item in the centred container. With 3 items,
            // index 2 goes there and indexes 0 and 1 go to the grid. With 4 items all go to the
            // grid.
            bool inMiddle = ShouldBePlacedInTheMiddle(resourcesCount, rewardCounter);
            RectTransform container = (inMiddle ? _lastRewardItemContainer : _gridRewardItemContainer);
            GameObject go = (inMiddle ? _rewardItemPrefab : _gridRewardItemPrefab);
            return go.InstantiateInParent<BattleEndDialogIconCountItem>(container);
        }

        private string GetIconId(string resourceId)
        {
            // Consumables use their definition's icon. Plain resources use their own id as the
            // icon id.
            return _logic.Defs.heroBoostConsumables.ContainsKey(resourceId) ? _logic.Defs.heroBoostConsumables[resourceId].icon : resourceId;
        }

        private static bool ShouldBePlacedInTheMiddle(int resourcesCount, int rewardCounter)
        {
            // Example: count 5, counter 4 gives true; count 5, counter 3 gives false; count 4
            // always gives false.
            return resourcesCount % 2 != 0 && rewardCounter == resourcesCount - 1;
        }

        private string GetResourceToolTip(string id)
        {
            // Ids without a tooltip entry are looked up as consumables, so an id that is neither
            // throws.
            return BattleEndTooltipsLibrary.Dictionary.ContainsKey(id) ? BattleEndTooltipsLibrary.Dictionary[id].Key : _logic.Defs.heroBoostConsumables[id].BattleEndDescription();
        }

        public void InitAdButton(bool isWon, Dictionary<int, int> losses, Dictionary<int, bool> heroLosses)
        {
            Tracer.Log("InitAdButton: " + isWon, TagType.Ad);
            // Stores a closure of the same arguments so OnFreeReinforceButtonClick can refresh the
            // button after an ad is requested.
            _reinitAd = delegate
            {
                InitAdButton(isWon, losses, heroLosses);
            };

            // Builds the ad arguments from positive unit losses keyed by squad id and from hero
            // losses keyed "<id>_hero". Every hero entry counts as 1 whatever its bool value. For
            // example, losses {3:2, 5:0} and heroes {7:true} give {"3":2, "7_hero":1}. The two key
            // forms cannot collide.
            _adArgs = (from p in losses.Where((KeyValuePair<int, int> p) => p.Value > 0).ToDictionary((KeyValuePair<int, int> p) => p.Key.ToString(), (KeyValuePair<int, int> p) => p.Value)
                       select p).Union(from p in heroLosses.ToDictionary((KeyValuePair<int, bool> p) => p.Key + "_hero", (KeyValuePair<int, bool> p) => 1)
                                       select p).ToDictionary((KeyValuePair<string, int> pair) => pair.Key, (KeyValuePair<string, int> pair) => pair.Value);
            // Any hero entry counts as a casualty, even one whose loss value is false.
            bool hasCasualties = _adArgs.Count > 0;
            if (isWon)
            {
                if (hasCasualties)
                {
                    _adPlacement = AdsManager.AdPlacements.WinWithCasualty;
                }
                else
                {
                    _adPlacement = AdsManager.AdPlacements.WinNoCasualty;
                }
            }
            else if (hasCasualties)
            {
                _adPlacement = AdsManager.AdPlacements.LoseWithCasualty;
            }
            else
            {
                _adPlacement = AdsManager.AdPlacements.LoseNoCasualty;
            }

            // Only the first available placement's content is used.
            AdContentOptionDef contentOption = AdsManager.Instance.GetAvailablePlacements(_adPlacement).FirstOrDefault();
            Tracer.Log("contentOption: " + (contentOption == null), TagType.Ad);
            AdWatcher adWatcher = new AdWatcher(_adPlacement);
            // With no content, or with battle-bonus content the logic says cannot be received, the
            // button is hidden and the ad arguments are cleared.
            if (contentOption == null || (contentOption.rewardType == "battleBonus" && !_logic.Queries.CanReceiveBattleRewardBonus(contentOption.id)))
            {
                _freeReinforceButton.SetActive(false);
                _adArgs = null;
                return;
            }

            // Visibility depends on the watcher's availability. The reinforce icon appears only
            // for "reinforce" content.
            _freeReinforceButton.SetActive(adWatcher.IsAvailable());
            _freeReinforceIcon.SetActive(contentOption.rewardType == "reinforce");
            Text[] componentsInChildren = _freeReinforceButton.GetComponentsInChildren<Text>(includeInactive: true);
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                // Shows a text element only when the content defines the matching parameter, then
                // localises it with the reward count and resource.
                Action<Text, string> action = delegate (Text textElem, string contentParamId)
                {
                    bool hasParam = contentOption.parameters.ContainsKey(contentParamId);
                    textElem.gameObject.SetActive(hasParam);
                    if (hasParam)
                    {
                        textElem.text = contentOption.parameters[contentParamId].Localize(contentOption.rewardCount, contentOption.rewardResource);
                    }
                };
                // Child texts are matched by object name: "text1" uses "btn_text1" and "text2"
                // uses "btn_text2". Other texts are left unchanged.
                switch (componentsInChildren[i].name)
                {
                    case "text1":
                        action(componentsInChildren[i], "btn_text1");
                        break;
                    case "text2":
                        action(componentsInChildren[i], "btn_text2");
                        break;
                }
            }
        }

        public override bool OnAndroidBackButton()
        {
            // The callback runs before the base back-button handling.
            if (OnOkCallback != null)
            {
                OnOkCallback();
            }

            return base.OnAndroidBackButton();
        }

        public void OnCloseButtonClick()
        {
            if (OnOkCallback != null)
            {
                OnOkCallback();
            }

            Close();
        }

        public void OnReviveButtonClick()
        {
            if (ReviveButtonClicked != null)
            {
                ReviveButtonClicked();
            }
        }

        /// <summary>
        /// Restores the base music that the victory and defeat paths stopped.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            MusicSystem.Instance.PlayMusic(AudioLibrary.Music_base);
        }

        public void OnFreeReinforceButtonClick()
        {
            // Replaces any earlier listener, so only one set of logic callbacks redraws the
            // rewards.
            _rewardListener?.Dispose();
            _rewardListener = new RewardListener(_logic, OnAdRewardBonusChanged);
            // Removing the handler before adding it keeps repeated clicks from subscribing it
            // twice.
            AdsManager.Instance.OnRewardEvent -= OnAdRewardReceived;
            AdsManager.Instance.OnRewardEvent += OnAdRewardReceived;
            AdsManager.Instance.ShowVideoAd(_adPlacement, _adArgs);
            if (_reinitAd != null)
            {
                // Re-runs the button setup after requesting the ad, so the button state matches
                // the watcher afterwards.
                _reinitAd();
            }
        }

        private void OnAdRewardBonusChanged(DispatchingDictionary<string, int, int?> bonus)
        {
            // Only victories with resources can show a bonus.
            if (_battleReward == null || _battleReward.resources == null)
            {
                return;
            }
            // Works on a copy so the stored base amounts stay unchanged, and each bonus update is
            // added to the original amounts. Only resources already in the reward get bonus: gold
            // 100 with bonus gold 50 and gems 10 shows gold 150, and gems are ignored.
            Dictionary<string, int> resourcesWithBonus = new Dictionary<string, int>(_battleReward.resources);
            bonus.ForEach(delegate (KeyValuePair<string, int> kvp)
            {
                if (resourcesWithBonus.ContainsKey(kvp.Key))
                {
                    resourcesWithBonus[kvp.Key] += kvp.Value;
                }
            });
            InitResourceReward(resourcesWithBonus, _battleReward.consumables);
        }

        private void OnAdRewardReceived(VideoRewardReceivedData videoRewardReceivedData)
        {
            // Hides the button once any video reward event arrives, so the ad can't be claimed
            // again from this dialog.
            _freeReinforceButton.gameObject.SetActive(false);
        }

        protected override void OnDispose()
        {
            // Stops the pending layout rebuild and detaches every logic and ads handler, so
            // nothing reaches the dialog after disposal.
            StopAllCoroutines();
            if (_logic.Data.self.rewardedVideoData != null && _logic.Data.self.rewardedVideoData.currentRewards != null)
            {
                _logic.Data.self.rewardedVideoData.currentRewards.adRewardBonusChanged -= OnAdRewardBonusChanged;
            }

            AdsManager.Instance.OnRewardEvent -= OnAdRewardReceived;
            // Clearing the events drops the callers' handlers together with the dialog.
            this.OnOkCallback = null;
            this.ReviveButtonClicked = null;
            _rewardListener?.Dispose();
            base.OnDispose();
        }

        private void TryShowOffer()
        {
            // A non-empty tutorial stage means the player is still in the tutorial, so no offer is
            // shown.
            if (!string.IsNullOrEmpty(_logic.Data.self.tutorialStage))
            {
                _battleOfferPanel.gameObject.SetActive(false);
                return;
            }

            try
            {
                // Enum.Parse throws on a missing or unknown offer id. The catch logs it and keeps
                // the panel hidden.
                BattleOfferId battleOfferId = (BattleOfferId)Enum.Parse(typeof(BattleOfferId), _logic.Data.self.battleOfferId);
                _battleOfferPanel.gameObject.SetActive(true);
                _battleOfferPanel.Init(battleOfferId, this, _guiManager, _dataCenter);
            }
            catch (Exception ex)
            {
                Tracer.LogWarning("Cant load battle offer " + ex, TagType.Exception);
                _battleOfferPanel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Turns the logic's video-reward event into a call to the dialog's bonus callback with the
        /// current ad reward bonus. Dispose must be called to detach it from the logic.
        /// </summary>
        public class RewardListener
        {
            private ISharedLogic _logic;
            private Action<DispatchingDictionary<string, int, int?>> _onReward;

            private VideoAdsRewards rewards;

            public RewardListener(ISharedLogic logic, Action<DispatchingDictionary<string, int, int?>> onReward)
            {
                _logic = logic;
                _onReward = onReward;
                SubscribeToLogicRewards();
            }

            private void SubscribeToLogicRewards()
            {
                // Subscribes once, in the constructor. Dispose removes the same handler.
                _logic.VideoRewardReceived += OnVideoRewardRecieved;
            }

            private void OnVideoAdsRewards(VideoAdsRewards data)
            {
                if (rewards != null)
                {
                    rewards.adRewardBonusChanged -= OnBonus;
                }

                rewards = data;
                if (rewards != null)
                {
                    rewards.adRewardBonusChanged += OnBonus;
                }
            }

            private void OnBonus(DispatchingDictionary<string, int, int?> bonus)
            {
                // A null bonus or a missing callback is ignored without error.
                if (bonus == null)
                {
                    return;
                }

                if (_onReward == null)
                {
                    return;
                }

                _onReward(bonus);
            }

            private void OnVideoRewardRecieved(VideoRewardReceivedData videoRewardReceivedData)
            {
                // Reads the bonus from the logic's current data when the event fires, rather than
                // from the event data.
                OnBonus(_logic.Data.self.rewardedVideoData.currentRewards.adRewardBonus);
            }

            public void Dispose()
            {
                // Detaches from the logic event, and from a rewards object if one was attached.
                _logic.VideoRewardReceived -= OnVideoRewardRecieved;
                if (rewards != null)
                {
                    rewards.adRewardBonusChanged -= OnBonus;
                }
            }
        }
    }
}
