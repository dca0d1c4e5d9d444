/*
 * Concrete view model for the strengthen dialog that takes its data from the training grounds on
 * the map. Only grounds in the idle state that have free unit space count. That query runs again
 * on every access, so groups, prices and instant hiring all use the current map. Hire and HireVip
 * forward the negated resourcesEnough flag to Logic.Commands, and HireAd adds a false flag and the
 * ad watch callback.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Extension;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    public class StrengthenSquadsDialogViewModel : StrengthenSquadsDialogViewModelBase
    {
        public StrengthenSquadsDialogViewModel(IViewModelFactory factory)
            : base(factory)
        { }

        private IEnumerable<TrainingGroundModel> TrainingGrounds
        {
            get
            {
                return DataCenter.MapModel.GetMapItems<TrainingGroundModel>()
                    .Where(item => item.EmptyUnitFreeSpace() > 0 && item.State.stateId == "idle");
            }
        }

        protected override Dictionary<string, int> CreateRecruitGroups()
        {
            var groups = new Dictionary<string, int>();
            foreach (var model in TrainingGrounds)
            {
                var unitDefInfo = model.GetNewUnitDefInfoProvider();
                // The icon of the new unit definition wins; the ground's own icon is used only
                // when no provider is returned.
                var icon = unitDefInfo != null ? unitDefInfo.Icon : model.IconName;
                var count = model.EmptyUnitFreeSpace();

                // Grounds that share an icon are merged: two grounds with the same icon and 3 and
                // 2 free slots give one entry of 5.
                if (!groups.ContainsKey(icon))
                {
                    groups.Add(icon, count);
                }
                else
                {
                    groups[icon] += count;
                }
            }
            return groups;
        }

        protected override IEnumerable<PlayerResources> GetPrices(bool isInstant)
        {
            foreach (var model in TrainingGrounds)
            {
                yield return model.CalculateUnitRecruitCost(isInstant);
            }
        }

        public override void Hire(bool resourcesEnough)
        {
            Logic.Commands.RecruitUnitsToAllSquads(!resourcesEnough);
        }

        protected override void HireAd(bool resourcesEnough)
        {
            Logic.Commands.RecruitUnitsToAllSquads(!resourcesEnough, false, Ads.ReinforceSpeedupRewardAdWrapper.StartWatch);
        }

        protected override void HireVip(bool resourcesEnough)
        {
            Logic.Commands.InstantRecruitUnitsAndHeroes(!resourcesEnough);
        }
        
        public override void HireInstant()
        {
            // Recruits directly on each ground, without the resourcesEnough flag the other hire
            // methods take.
            foreach (var model in TrainingGrounds)
            {
                model.RecruitUnits(model.UnitDefId, false, true);
            }
        }
    }
}
