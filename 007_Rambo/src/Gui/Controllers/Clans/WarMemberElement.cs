/*
 * Shows one clan war member row in a scrolling list: place icon and number, name, level, damage
 * and success and fail counts for attacks and defences. Init fills the row from WarMemberData and
 * may be called again on the same element, while the tooltip handlers are attached only on the
 * first call and removed in OnDispose. The tooltip overrides read player identity from the same
 * Data that Init stores, so they need Init to have run first.
 */
namespace Rambo.Gui.Controllers.Clans
{
    using System;
    using System.Linq;
    using Elravan.Locale;
    using Rambo.Clan;
    using Rambo.Clans.Data;
    using Rambo.Locales;
    using Rambo.Social;
    using Rambo.Utils;
    using lanvetor.rambo.clanData;
    using UnityEngine;
    using UnityEngine.UI;

    public class WarMemberElement : ClanTooltipElement, ICarouselItem<WarMemberData>
    {
        #region Unity inspector fields

        [SerializeField]
        private Text _name;

        [SerializeField]
        private Text _level;

        [SerializeField]
        private Text _place;

        [SerializeField]
        private GameObject _placeBlock;

        [SerializeField]
        private Image _placeImage;

        [SerializeField]
        private PlacementChangeItem _placeChange;

        [SerializeField]
        private Text _successFailedAttacks;

        [SerializeField]
        private Text _successFailedDefenses;

        [SerializeField]
        private Text _damage;

        [SerializeField]
        private Sprite[] _placeIcons;

        [SerializeField]
        private ButtonHelpTooltip _infoDefensesTooltip;

        [SerializeField]
        private ButtonHelpTooltip _infoAttacksTooltip;

        #endregion

        #region Private fields

        /// <summary>
        /// Set after the first Init so that repeated Init calls do not add the tooltip handlers
        /// twice.
        /// </summary>
        private bool isSignedOnEvents;

        #endregion

        #region Public properties

        public RectTransform Rect
        {
            get
            {
                return this.transform as RectTransform;
            }
        }

        public WarMemberData Data { get; private set; }

        #endregion

        #region ClanTooltipElement

        public override string GetMapId()
        {
            return this.Data.PlayerData.MapId;
        }

        public override string GetUserId()
        {
            return this.Data.PlayerData.UserId;
        }

        public override string GetName()
        {
            return this.Data.PlayerData.Name;
        }

        #endregion

        #region Public methods

        public void Init(WarMemberData data)
        {
            this.Data = data;

            // Place is zero-based and clamped to the icon array: with three icons, place 5 uses
            // the last icon and a negative place uses the first.
            this._placeImage.sprite = this._placeIcons[Mathf.Clamp(data.Place, 0, this._placeIcons.Length - 1)];
            this._placeImage.SetNativeSize();

            this._name.text = data.PlayerData.Name;
            // Level is displayed one higher than stored; place likewise shows 1 for place 0.
            this._level.text = "lvl_formatted".Localize(data.PlayerData.Level + 1);
            this._place.text = (data.Place + 1).ToString();

            this._damage.text = Formatter.SplitNumber(data.Damage);

            // A missing battle statistic gives 0 successes and 0 failures on both counters.
            this.SetupSuccessFailCounter(this._successFailedAttacks, data.PlayerBattlesStatistic != null ? data.PlayerBattlesStatistic.PlayerAttacks : null);
            this.SetupSuccessFailCounter(this._successFailedDefenses, data.PlayerBattlesStatistic != null ? data.PlayerBattlesStatistic.PlayerDefends : null);

            // Runs on every Init, unlike the tooltip subscription below.
            this.CreateButtons();

            if (this.isSignedOnEvents)
            {
                return;
            }

            this.InitTooltips();
            this.isSignedOnEvents = true;
        }

        private void InitTooltips()
        {
            this._infoDefensesTooltip.OnTooltipCreated += this.OnDefenseTooltipCreated;
            this._infoAttacksTooltip.OnTooltipCreated += this.OnAttackTooltipCreated;
        }

        private void DisposeTooltips()
        {
            this._infoDefensesTooltip.OnTooltipCreated -= this.OnDefenseTooltipCreated;
            this._infoAttacksTooltip.OnTooltipCreated -= this.OnAttackTooltipCreated;
        }

        private void SetupSuccessFailCounter(Text counter, System.Collections.Generic.List<PlayerBattleInfo> infos)
        {
            // Failures are all entries that are not successes: five entries with three successes
            // show 3 and 2.
            var success = infos != null ? infos.Count(z => z.Success) : 0;
            var fail = infos != null ? infos.Count - success : 0;

            counter.text = "war_top_success_fail_format".Localize(success, fail);
        }

        /// <summary>
        /// Nothing to reset here; Init overwrites the texts and icon it uses.
        /// </summary>
        public void Clear()
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Both handlers share OnInfoTooltipCreated and differ only in the isDefenses flag.
        /// </summary>
        private void OnAttackTooltipCreated(HelpTooltipContentBase tooltip)
        {
            this.OnInfoTooltipCreated(tooltip, false);
        }

        private void OnDefenseTooltipCreated(HelpTooltipContentBase tooltip)
        {
            this.OnInfoTooltipCreated(tooltip, true);
        }

        /// <summary>
        /// Expects the created tooltip to be a ClanWarSuccessFailTooltip, and passes it this row's
        /// Data together with whether the defence or the attack button opened it.
        /// </summary>
        private void OnInfoTooltipCreated(HelpTooltipContentBase tooltip, bool isDefenses)
        {
            var fitter = tooltip.ContainerTooltip.GetComponent<ContentSizeFitter>();
            // Lets the tooltip width follow its content before it is filled.
            fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;

            (tooltip as ClanWarSuccessFailTooltip).Init(this.Data, isDefenses);
        }

        /// <summary>
        /// Removes the handlers added by InitTooltips.
        /// </summary>
        protected override void OnDispose()
        {
            this.DisposeTooltips();
        }

        #endregion

        /// <summary>
        /// Explicit implementation so that the carousel can close the element through the
        /// interface; it forwards to the element's own Close.
        /// </summary>
        void ICarouselItem<WarMemberData>.Close()
        {
            this.Close();
        }
    }
}
