/*
 * Mine counterpart of the research element view model. It looks up the def in the map item defs by
 * DefId and the level def by the mine's research level from ResearchModel. Change subscriptions
 * are forwarded to ResearchModel.MineChanged. The restriction comes from the def itself, the raw
 * upgrade cost from the level def, and the discounted cost from a shared logic query.
 */
using System;
using System.Linq;
using Elravan.Server;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements.Upgrade
{
    public class MineResearchElementViewModel : ResearchElementViewModel
    {
        public MineResearchElementViewModel(IViewModelFactory factory) : base(factory) { }

        protected override event Action<string, ResearchItem> ElementChanged
        {
            add { ResearchModel.MineChanged += value; }
            remove { ResearchModel.MineChanged -= value; }
        }

        private MineDef MineDef
        {
            // The `as` cast yields null if the map item def is not a MineDef, and every member
            // below that dereferences it would then throw.
            get { return this.Use<IDataCenter>().Defs.mapItems[DefId] as MineDef; }
        }

        private MineLevelDef MineLevelDef
        {
            // Uses the current research level as the index into the def's levels.
            get { return MineDef.levels[ResearchLevel] as MineLevelDef; }
        }

        protected override object ElementDef
        {
            get { return MineDef; }
        }

        protected override int ResearchLevel
        {
            get { return ResearchModel.GetMineLevel(DefId); }
        }

        protected override RestrictionsDef Restriction
        {
            // Unlike actions, mines expose the def's own restriction.
            get { return MineDef.restriction; }
        }

        protected override bool IsUpgradable
        {
            // The upgrade restriction and cost getters dereference upgrade and rely on this check.
            get { return MineLevelDef.upgrade != null; }
        }

        protected override bool IsUpgrading
        {
            get { return ResearchModel.GetUpgradingMine() == DefId; }
        }

        protected override string GetElementIcon()
        {
            return MineDef.icon;
        }

        protected override RestrictionsDef GetUpgradeRestriction()
        {
            return MineLevelDef.upgrade.restriction;
        }

        protected override PlayerResources GetUpgradeCost()
        {
            return PlayerResources.Create(MineLevelDef.upgrade.cost);
        }

        protected override PlayerResources GetDiscountedUpgradeCost()
        {
            // The discounted price comes from shared logic for this mine at its current level
            // rather than from the def.
            return PlayerResources.Create(this.Use<ISharedLogic>().Queries.GetMineUpgradeCost(DefId, ResearchLevel).cost);
        }

        protected override bool CheckSale(ResearchSaleCachedData researchSaleData)
        {
            // On sale when the cached sale data lists this DefId among its mines.
            return researchSaleData.mines.Contains(DefId);
        }
    }
}
