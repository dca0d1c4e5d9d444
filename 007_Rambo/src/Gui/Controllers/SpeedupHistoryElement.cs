/*
 * SpeedupLogUserData pairs a speedup log entry with a name, map id and user id.
 * SpeedupHistoryElement is a carousel item showing one entry: the name, how long ago it happened,
 * the time skipped and a localized description chosen by the log's type. SetEnvironment must run
 * before Init, because Init reads the time provider it stores. The name, map and user overrides
 * supply identity to the base tooltip element.
 */
using Elravan.Common;
using Elravan.Locale;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class SpeedupLogUserData
    {
        public string UserId;
        public string Name;
        public string MapId;
        public SpeedupLog SpeedupLog;

        public SpeedupLogUserData(string name, string mapId, string userId, SpeedupLog speedupLog)
        {
            UserId = userId;
            Name = name;
            MapId = mapId;
            SpeedupLog = speedupLog;
        }
    }

    public class
        SpeedupHistoryElement : Clans.ClanTooltipElement, ICarouselItem<SpeedupLogUserData>
    {
        private TimeProvider _timeProvider;

        [SerializeField] private Text _name;
        [SerializeField] private Text _time;
        [SerializeField] private Text _description;
        [SerializeField] private Text _amount;

        public override string GetMapId()
        {
            return Data.MapId;
        }

        public override string GetUserId()
        {
            // Taken from the log entry itself, while SetColorScheme uses Data.UserId.
            return Data.SpeedupLog.userId;
        }

        public override string GetName()
        {
            return Data.Name;
        }

        public override void SetEnvironment(IDataCenter dataCenter, IGuiManager guiManager, ISharedLogic sharedLogic)
        {
            base.SetEnvironment(dataCenter, guiManager, sharedLogic);
            _timeProvider = _logic.TimeProvider;
        }

        public SpeedupLogUserData Data { get; private set; }
        public RectTransform Rect => transform as RectTransform;

        public void Init(SpeedupLogUserData data)
        {
            Data = data;
            var speedupLog = Data.SpeedupLog;
            _name.text = Data.Name;
            // Elapsed time is the provider's current time minus the log time in milliseconds; a
            // null amount is shown as 0.
            _time.text = Converter.MsToFormatedStringShort(_timeProvider.GetTime() - speedupLog.time);
            _amount.text = Converter.MsToFormatedString(speedupLog.amount ?? 0);

            SetColorScheme(data.UserId);

            // Any other type leaves the description text as it was.
            if (speedupLog.type == "Produce")
            {
                _description.text = "speedup_log_iso".Localize();
            }
            else if (speedupLog.type == "MapItemBuilding")
            {
                _description.text = "speedup_log_building".Localize() + " " +
                                    _logic.Defs.mapItems[speedupLog.target].name.Localize();
            }
            else if (speedupLog.type == "MapItemUpgrade")
            {
                _description.text = "speedup_log_upgrade".Localize() + " " +
                                    _logic.Defs.mapItems[speedupLog.target].name.Localize();
            }
            else if (speedupLog.type == "Perk")
            {
                // The target holds two parts split on '/': the first picks the perk tree, the
                // second the pack inside it.
                var perkIds = speedupLog.target.Split('/');
                var perkTreeDef = _logic.Defs.clanPerksTrees[perkIds[0]];
                var perkDef = perkTreeDef.packs[perkIds[1]];
                _description.text = "speedup_log_perk".Localize() + " " + perkDef.title.Localize();
            }

            CreateButtons();
        }

        public void Clear()
        {
        }

        /// <summary>
        /// The explicit interface member forwards to the inherited Close.
        /// </summary>
        void ICarouselItem<SpeedupLogUserData>.Close()
        {
            Close();
        }
    }
}
