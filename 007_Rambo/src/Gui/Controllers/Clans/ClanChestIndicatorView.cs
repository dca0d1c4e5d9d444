/*
 * Provides the chest event indicator, its view model and a reward tooltip that pages through chest
 * levels. The view model reports no reward and no active event while the feature is disabled in
 * defs. It re-raises all its properties on every chest state change, subscribing in OnContainerSet
 * and unsubscribing in OnDispose. The tooltip clamps the requested level, shows it as "n/total"
 * and, for the level matching the clan's rewardIdx, shows the clan's actual reward instead of the
 * defined one; the left and right buttons wrap around.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanChestIndicatorView : EventStateIndicatorView<ClanChestIndicatorViewModel>
    {
    }

    public class ClanChestIndicatorViewModel : ClanEventStateIndicatorViewModelBase
    {
        public ClanChestIndicatorViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// Resolved through Use on every access rather than cached.
        /// </summary>
        private ClanChestModel ClanChestModel => Use<IDataCenter>().ClanChestModel;

        protected override bool IsRewardAvailable
        {
            get
            {
                if (!Use<ISharedLogic>().Defs.clanChest.enabled)
                    return false;
                return ClanChestModel.IsRewardAvailable(Use<ISharedLogic>().Clan);
            }
        }

        protected override bool IsEventActive
        {
            get
            {
                if (!Use<ISharedLogic>().Defs.clanChest.enabled)
                    return false;
                return ClanChestModel.IsActive(Clan);
            }
        }

        protected override void OnDispose()
        {
            ClanChestModel.ClanChestStateChanged -= AllPropertiesChanged;
            base.OnDispose();
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            
            // Subscribes after the base call, since ClanChestModel resolves through Use.
            ClanChestModel.ClanChestStateChanged += AllPropertiesChanged;
        }
    }

    public class ClanChestTooltip : ClanRewardTooltipBase
    {
        [SerializeField] private Text _level = null;
        private int _chestLevel;

        private ClanChestModel _chestModel;

        public void Init(ISharedLogic logic, ClanChestModel chestModel, int chestLevel)
        {
            _chestModel = chestModel;
            var chestSet = chestModel.CurrentChestSet(logic.Clan);
            // Example: level 7 in a set of 5 is clamped to 4 and shown as "5/5".
            _chestLevel = Mathf.Clamp(chestLevel, 0, chestSet.Length - 1);
            _level.text = $"{_chestLevel + 1}/{chestSet.Length}";

            var chestReward = chestSet[_chestLevel].rewards;
            if (logic.Clan != null && logic.Clan.clanChest != null && _chestLevel == logic.Clan.clanChest.rewardIdx)
            {
                chestReward = logic.Clan.clanChest.reward;
            }

            Init(logic, chestReward);
        }


        protected override void LeftClicked()
        {
            // Stepping left from level 0 in a set of 5 wraps to 4.
            int val = _chestLevel - 1 < 0 ? _chestModel.CurrentChestSet(Logic.Clan).Length - 1 : _chestLevel - 1;
            Init(Logic, _chestModel, val);
        }

        protected override void RightClicked()
        {
            // Stepping right from level 4 in a set of 5 wraps to 0.
            int val = _chestLevel + 1 == _chestModel.CurrentChestSet(Logic.Clan).Length ? 0 : _chestLevel + 1;
            Init(Logic, _chestModel, val);
        }
    }
}
