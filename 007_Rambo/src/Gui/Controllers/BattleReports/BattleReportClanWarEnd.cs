/*
 * Fills the end-of-clan-war report with both clans' war points, three side-by-side stat rows and
 * the resources gained. Awake builds a map from resource keys to their Text fields, and Init walks
 * that map, so Awake must have run before Init. In each row, value1 shows clanWarInfo1 and value2
 * shows clanWarInfo2. Init then picks the arrow by display mode.
 */
using System.Collections.Generic;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.battleReport;
using Rambo.SharedLogic;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.BattleReports
{
    public sealed class BattleReportClanWarEnd : BattleReportInfoBase
    {
        /// <summary>
        /// One comparison row: the first clan's value, a label and the second clan's value.
        /// </summary>
        [System.Serializable]
        public class Stat
        {
            public Text value1;
            public Text text;
            public Text value2;
        }

        #region Fields
        [SerializeField]                private Text _score1                        = null;
        [SerializeField]                private Text _score2                        = null;
        [SerializeField]                private Text _valueWood                     = null;
        [SerializeField]                private Text _valueProduct                  = null;
        [SerializeField]                private Text _valueBucks                    = null;
        [SerializeField]                private Text _valueStone                    = null;
        [SerializeField]                private Text _valueIron                     = null;
        [SerializeField]                private GameObject _arrowLeft               = null;
        [SerializeField]                private GameObject _arrowDown               = null;

        /// <summary>
        /// Init writes entries 0, 1 and 2, so the inspector list needs at least three rows.
        /// </summary>
        [SerializeField] List<Stat> _stats;

        /// <summary>
        /// Maps a resource key to the Text that displays it; filled in Awake and read in Init.
        /// </summary>
        private Dictionary<string, Text> _resources;
        private BlockingOverlay _blockingOverlay = null;
        #endregion

        #region Methods
        private void Awake()
        {
            // Without this map Init's resource loop would hit a null dictionary, so it is built
            // here before any Init call.
            _resources = new Dictionary<string,Text>();

            _resources["product"]      = _valueProduct;
            _resources["bucks"]        = _valueBucks;
            _resources["wood"]         = _valueWood;
            _resources["stone"]        = _valueStone;
            _resources["iron"]         = _valueIron;
        }
        public override void Init(IGuiManager guiManager, BattleReport battleReport, ISharedLogic sharedLogic, IDataCenter dataCenter, Rambo.Views.Behaviours.TouchOutsideHandler touchOutsideHandler = null, BattleReportCell.CreateInfoMode mode = BattleReportCell.CreateInfoMode.None)
        {
            base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, mode);

            _score1.text = Formatter.SplitNumber(_battleReport.clanWarInfo1.warPoint);
            _score2.text = Formatter.SplitNumber(_battleReport.clanWarInfo2.warPoint);

            _stats[0].text.text = "stat_attacks_count".Localize();
            _stats[0].value1.text = _battleReport.clanWarInfo1.attackUsed.ToString();
            _stats[0].value2.text = _battleReport.clanWarInfo2.attackUsed.ToString();

            _stats[1].text.text = "stat_damage_carrier".Localize();
            // Subtracts carrierDamage divided by 100 from 100: a carrierDamage of 2500 gives 100 -
            // 25 = 75, displayed as "75 %".
            _stats[1].value1.text = (Formatter.SplitNumber(100 - _battleReport.clanWarInfo1.carrierDamage / 100) + " %");
            _stats[1].value2.text = (Formatter.SplitNumber(100 - _battleReport.clanWarInfo2.carrierDamage / 100) + " %");

            _stats[2].text.text = "stat_win_count".Localize();
            _stats[2].value1.text = _battleReport.clanWarInfo1.winRate.ToString();
            _stats[2].value2.text = _battleReport.clanWarInfo2.winRate.ToString();

            // Only the five keys registered in Awake are shown; other keys in achieveResources are
            // ignored.
            foreach (var item in _resources)
            {
                // A resource shows 0 when achieveResources is null or lacks the key.
                int value = 0;
                if (_battleReport.achieveResources != null)
                {
                    if (_battleReport.achieveResources.ContainsKey(item.Key))
                    {
                        value = _battleReport.achieveResources[item.Key];
                    }
                }

                item.Value.text = Formatter.ClipThousands(value);
            }

            if (_mode == BattleReportCell.CreateInfoMode.PointAtMapItem)
            {
                _arrowDown.SetActive(true);
            }
            else
            {
                _arrowLeft.SetActive(true);
            }
        }

        protected override void InitBattleReportPosting( out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine )
        {
            isNpc       = false;
            isAttack    = false;
            isRevenge   = false;
            // isMine is true when the target map differs from the player's primary map; the other
            // three flags are always false.
            isMine      = ( _battleReport.targetMapId != _sharedLogic.Data.self.primaryMap );
        }
        #endregion
    }
}
