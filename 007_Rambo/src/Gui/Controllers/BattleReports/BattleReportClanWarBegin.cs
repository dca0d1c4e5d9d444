/*
 * Fills the panel for a clan-war start report with the attacking clan's logo, name and three stat
 * rows: level, member count and rating. Init runs the base setup first, so _battleReport,
 * _sharedLogic and _dataCenter are available to every later step. OnScout closes the carrier
 * screen's info panels and opens the attacking clan's info dialog once its data arrives.
 */
using System.Collections.Generic;
using Rambo.Gui.Controllers.Clans;
using static Rambo.Models.ClanInfoManager;
using ClanInfo = Rambo.Models.ClanInfoManager.ClanInfo;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.battleReport;
using Rambo.SharedLogic;
using Elravan.Locale;
using lanvetor.rambo.clanData;
using Rambo.Clans;

namespace Rambo.Gui.Controllers.BattleReports
{
    public sealed class BattleReportClanWarBegin : BattleReportInfoBase
    {
        [System.Serializable]
        public class Stat
        {
            public Text text;
            public Text value;
        }

        #region Fields

        [SerializeField] private GameObject _arrowLeft = null;
        [SerializeField] private GameObject _arrowDown = null;

        [SerializeField] private Text _clanName;
        [SerializeField] private ClanLogoRenderer _clanLogo = null;
        /// <summary>
        /// Init writes entries 0, 1 and 2, so the inspector list needs at least three rows.
        /// </summary>
        [SerializeField] List<Stat> _stats;

        #endregion
        #region Methods

        public override void Init(IGuiManager guiManager, BattleReport battleReport, ISharedLogic sharedLogic, IDataCenter dataCenter, Rambo.Views.Behaviours.TouchOutsideHandler touchOutsideHandler = null, BattleReportCell.CreateInfoMode mode = BattleReportCell.CreateInfoMode.None)
        {
            base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, mode);

            if (_mode == BattleReportCell.CreateInfoMode.PointAtMapItem)
            {
                _arrowDown.SetActive(true);
            }
            else
            {
                _arrowLeft.SetActive(true);
            }

            // A missing logo value becomes the default before the cast to ClanLogo.
            _clanLogo.Init((ClanLogo)_battleReport.aggressorLogo.GetValueOrDefault(), _sharedLogic.Defs.clan, true);
            _clanName.text = _battleReport.aggressorName;

            _stats[0].text.text = "stat_level".Localize();
            // The clan level is computed from the aggressor's experience, with missing experience
            // counting as 0, and is shown plus one.
            _stats[0].value.text = (_dataCenter.ClanManager.GetLevel(_battleReport.aggressorExp.GetValueOrDefault()) + 1).ToString();

            _stats[1].text.text = "stat_members_count".Localize();
            _stats[1].value.text = _battleReport.aggressorMembersCount.GetValueOrDefault().ToString();

            _stats[2].text.text = "stat_rating".Localize();
            _stats[2].value.text = _battleReport.aggressorRating.ToString();
        }

        protected override void InitBattleReportPosting( out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine )
        {
        	// Chained assignment sets all four flags to false.
        	isNpc       = 
            isAttack    =
            isRevenge   = 
            isMine      = false;
        }

        public void OnScout()
        {
            // Closes the carrier screen's info panels if that screen can be obtained, before the
            // dialog opens.
            _guiManager.TryGet<ScreenCarrierMain>((ScreenCarrierMain screen) =>
            {
                screen.CloseInfoPanels();
            });
            // The dialog is created inside the callback, so it appears only once the aggressor
            // clan's info has been delivered.
            _dataCenter.ClanManager.GetClanInfo(_battleReport.aggressorClanId, false, delegate(ClanInfo info)
            {
                _guiManager.ShowDialog<Rambo.Gui.Controllers.Clans.ClanInfoDialog>().Init(info.clanData);
            }, true);
        }

        #endregion
    }
}
