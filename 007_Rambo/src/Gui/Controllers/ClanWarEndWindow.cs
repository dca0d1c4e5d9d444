/*
 * Fills a clan war result window from a BattleReport: two clan columns with names, scores, logos
 * and a mark on the losing side, three side-by-side stat rows, clan and personal reward badges, a
 * win, lose or draw title and an optional upgrade offer. Awake creates the hidden offer panel, and
 * Init, which needs that panel, does all the filling in one pass. The winner is decided only by
 * comparing the two war point totals. On close, personal resource rewards go to a reward handler
 * and, from clan screens, the game returns to the player's own carrier.
 */
namespace Rambo.Gui.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elravan.Auth;
    using Elravan.Log;
    using Rambo.Gui.Controllers.Clans;
    using Rambo.Gui.Controllers.Elements;
    using Rambo.Locales;
    using Rambo.Models;
    using lanvetor;
    using lanvetor.rambo.battleReport;
    using UnityEngine;
    using UnityEngine.UI;
    using Elravan.Locale;
    using Rambo.Utils;
    
    [Resource("Gui/Clans/ClanWarEndWindow")]
    public class ClanWarEndWindow : GuiController
    {
        [SerializeField]
        private Text _clanName1;

        [SerializeField]
        private Text _clanScore1;

        [SerializeField]
        private ClanLogoRenderer _clanLogo1;

        [SerializeField]
        private Image _clanIsDead1;

        [SerializeField]
        private Text _clanName2;

        [SerializeField]
        private Text _clanScore2;

        [SerializeField]
        private ClanLogoRenderer _clanLogo2;

        [SerializeField]
        private Image _clanIsDead2;

        /// <summary>
        /// Init reads indices 0, 1 and 2, so the list needs at least three entries, each bound to
        /// one stats row.
        /// </summary>
        [SerializeField]
        private List<Stats> _stats;

        [SerializeField]
        private GameObject _clanRewardsContainer;

        [SerializeField]
        private GameObject _selfRewardsContainer;

        [SerializeField]
        private GameObject _rewardPrefab;

        [SerializeField]
        private SpritesMap _spritesMap;

        [SerializeField]
        private RibbonTitle _title;
        [SerializeField]
        private Text _clanNoRewards;

        [SerializeField]
        private Text _selfNoRewards;

        [SerializeField]
        private GameObject _starsBlock;
        
        /// <summary>
        /// Created in Awake rather than serialized; it stays hidden unless InitializeContextOffer
        /// recognises an overhead type.
        /// </summary>
        private BattleOfferPanel _battleOfferPanel;
        [SerializeField]
        private RectTransform _battleOfferPanelContainer;
        [SerializeField]
        private GameObject _battleOfferPanelPrefab;

        [SerializeField]
        private Color _defeatColor = Color.red;

        [SerializeField]
        private Color _victoryColor = Color.yellow;

        /// <summary>
        /// Kept from Init because the win properties and OnClose read it later.
        /// </summary>
        private BattleReport _battleReport;

        private void Awake()
        {
            // Must run before Init, since InitializeContextOffer activates and initialises this
            // instance.
            this._battleOfferPanel = _battleOfferPanelPrefab.InstantiateInParent<BattleOfferPanel>(this._battleOfferPanelContainer);
            this._battleOfferPanel.RectTransform().anchoredPosition = Vector2.zero;
            this._battleOfferPanel.gameObject.SetActive(false);
        }

        public void Init(BattleReport battleReport)
        {
            this._battleReport = battleReport;

            this._clanName1.text = this._battleReport.clanWarInfo1.name;
            this._clanScore1.text = Formatter.SplitNumber(this._battleReport.clanWarInfo1.warPoint);
            this._clanLogo1.Init(this._battleReport.clanWarInfo1.logo, _logic.Defs.clan);
            // The mark goes on the losing clan: clan 1 is marked when clan 2 has more points, and
            // on equal points neither clan is marked.
            this._clanIsDead1.enabled = IsSecondClanWin;

            this._clanName2.text = this._battleReport.clanWarInfo2.name;
            this._clanScore2.text = Formatter.SplitNumber(this._battleReport.clanWarInfo2.warPoint);
            this._clanLogo2.Init(this._battleReport.clanWarInfo2.logo, _logic.Defs.clan);
            this._clanIsDead2.enabled = IsFirstClanWin;

            this.FillStats(this._stats[0], "stat_attacks_count2", this._battleReport.clanWarInfo1.attackUsed.ToString(), this._battleReport.clanWarInfo2.attackUsed.ToString());
            this.FillStats(this._stats[1], "stat_win_count2", this._battleReport.clanWarInfo1.winRate.ToString(), this._battleReport.clanWarInfo2.winRate.ToString());
            // For a carrierDamage of 2500 the row shows 100 - 2500 / 100 = 75, followed by " %";
            // both clans use the same formula.
            this.FillStats(this._stats[2], "stat_damage_carrier2", Formatter.SplitNumber(100 - this._battleReport.clanWarInfo1.carrierDamage / 100) + " %", Formatter.SplitNumber(100 - this._battleReport.clanWarInfo2.carrierDamage / 100) + " %");

            // Only the clan section receives the free speed-ups; the personal section passes null
            // for them.
            this.ShowRewards(this._battleReport.clanAchieveResources, this._battleReport.freeSpeedUps, this._clanRewardsContainer, this._clanNoRewards.gameObject);
            this.ShowRewards(this._battleReport.achieveResources, null, this._selfRewardsContainer, this._selfNoRewards.gameObject);
            this.InitializeStarsBlock();
            this.InitializeContextOffer();
        }

        private void InitializeContextOffer()
        {
            // With no overhead entries nothing is shown, and the panel keeps the inactive state
            // set in Awake.
            if (_battleReport.achieveResourcesOverhead == null || _battleReport.achieveResourcesOverhead.Count == 0) return;

            // Only the first key is examined, even if the dictionary holds several.
            string resourcesType = _battleReport.achieveResourcesOverhead.Keys.First();

            switch (resourcesType)
            {
                case "storageCapacity":
                    this._battleOfferPanel.gameObject.SetActive(true);
                    _battleOfferPanel.Init(BattleOfferId.StorageUpgrade, this, this._guiManager, this._dataCenter);
                    break;
                case "dockCapacity":
                     this._battleOfferPanel.gameObject.SetActive(true);
                    _battleOfferPanel.Init(BattleOfferId.DockUpgrade, this, this._guiManager, this._dataCenter);
                    break;
                default:
                    // An unknown type only logs a warning; the panel stays hidden.
                    Tracer.LogWarning("Unknown clan war reward resources overhead type: " + _battleReport.achieveResourcesOverhead);
                    break;
            }

        }

        /// <summary>
        /// Strictly greater, so equal war points count as a win for neither clan.
        /// </summary>
        private bool IsFirstClanWin
        {
            get { return this._battleReport.clanWarInfo1.warPoint > this._battleReport.clanWarInfo2.warPoint;}
        }

        private bool IsSecondClanWin
        {
            get { return this._battleReport.clanWarInfo1.warPoint < this._battleReport.clanWarInfo2.warPoint; }
        }

        private void InitializeStarsBlock()
        {
            bool showStars = false;

            // Stars appear only for a clan 1 win; a draw reuses the victory colour with its own
            // title text and hides the stars.
            if (IsFirstClanWin)
            {
                SetupTitle(this._victoryColor, "battle_end_title_win");
                showStars = true;
            }
            else if (IsSecondClanWin)
            {
                SetupTitle(this._defeatColor, "battle_end_title_lose");
            }
            else
            {
                SetupTitle(this._victoryColor, "battle_end_title_draw");
            }

            this._starsBlock.SetActive(showStars);
        }

        private void SetupTitle(Color color, string titleText)
        {
            this._title.SetColor(color);
            this._title.SetText(titleText.Localize());
        }

        /// <summary>
        /// Expects at least two values: the first goes to the clan 1 column and the second to the
        /// clan 2 column.
        /// </summary>
        private void FillStats(Stats stat, string titleKey, params string[] values)
        {
            stat.text.text = titleKey.Localize();
            stat.value1.text = values[0];
            stat.value2.text = values[1];
        }

        private void ShowRewards(Dictionary<string, int> achieveResources, int[] freeSpeedUps, GameObject container, GameObject noneText)
        {
            int badgesCount = 0;
            // Each badge gets a delay 0.1 higher than the previous one, so the badges animate one
            // after another.
            float animationDelay = 0.1f;
            if (achieveResources != null)
            {
                ClanResources resources = ClanResources.Create(achieveResources);
                // Resources with a zero or negative count are dropped, and the sorted order is
                // kept.
                var res = resources.GetDataSorted().Where(p => p.Value > 0).ToList();
                foreach (var pair in res)
                {
                    BattleEndDialogIconCountItem rewardItem = this._rewardPrefab.InstantiateInParent<BattleEndDialogIconCountItem>(container);
                    rewardItem.Init(this._spritesMap.GetSprite(pair.Key), pair.Value, animationDelay, LocaleDictionary.BattleEndTooltipsLibrary.Dictionary[pair.Key].Key);
                    animationDelay += 0.1f;
                    badgesCount++;
                }
            }

            if (freeSpeedUps != null)
            {
                // Index i selects the matching entry in speedupValues for the badge label.
                for (var i = 0; i < freeSpeedUps.Length; i++)
                {
                    if (freeSpeedUps[i] > 0)
                    {
                        var rewardItem = this._rewardPrefab.InstantiateInParent<BattleEndDialogIconCountItem>(container);
                        rewardItem.InitSpeedUp(Converter.MsToFormatedString(this._logic.Defs.commonVariables.speedupValues[i]
                            , false, false, true), freeSpeedUps[i], animationDelay);
                        badgesCount++;
                    }
                    // Advanced for every slot, including skipped ones, so gaps remain: with no
                    // resources and freeSpeedUps [0, 2], the only badge gets 0.2 rather than 0.1.
                    animationDelay += 0.1f;
                }
            }

            // The no-rewards text is shown only when neither loop created a badge.
            noneText.SetActive(badgesCount == 0);
        }

        protected override void OnClose()
        {
            // Rewards are handed on only when the personal resource dictionary is non-empty; clan
            // rewards are not passed here.
            if (_battleReport.achieveResources != null && _battleReport.achieveResources.Count > 0)
            {
                var data = new Dictionary<string, int>();
                if (_battleReport.achieveResourcesOverhead != null && _battleReport.achieveResourcesOverhead.Count > 0)
                {
                    // Uses the first overhead entry's inner dictionary as the overhead data;
                    // without overhead, an empty dictionary is passed.
                    data = _battleReport.achieveResourcesOverhead.Values.First();
                }
                var resourcesRewardHandler = RewardResourcesRecievedHandler.Create(
                    this._logic, this._battleReport.achieveResources, data);
                resourcesRewardHandler.Handle();
            }

            // Returns to the player's carrier when closing from a clan state other than the own
            // carrier, or from the clan global map.
            if ((GameStateTools.IsClan(GameStateManager.GameState) && !GameStateTools.IsOurCarrier(GameStateManager.GameState))
                || GameStateTools.IsClanGlobalMap(GameStateManager.GameState))
            {
                GameStateManager.GoToOurCarrier();
            }

            // Runs after the reward handling and the state change.
            base.OnClose();
        }

        /// <summary>
        /// Serializable so each row's three texts can be assigned in the inspector; text holds the
        /// localised title, and value1 and value2 hold the two clans' values.
        /// </summary>
        [Serializable]
        public class Stats
        {
            public Text value1;
            public Text value2;
            public Text text;
        }
    }
}
