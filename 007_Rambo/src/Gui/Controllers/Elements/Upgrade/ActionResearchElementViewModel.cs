/*
 * Supplies action-specific data to the shared research element base class. Each member resolves
 * the action def from the data center by DefId and picks the level def by the current research
 * level that ResearchModel reports. Change notifications are forwarded to
 * ResearchModel.ActionChanged. Upgrade cost comes from the level def, and the discounted cost
 * comes from a shared logic query. The deactivation text can also point the player at the command
 * post level that unlocks the action.
 */
using System;
using System.Linq;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Extension;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements.Upgrade
{
    public class ActionResearchElementViewModel : ResearchElementViewModel
    {
        public ActionResearchElementViewModel(IViewModelFactory factory) : base(factory) { }

        /// <summary>
        /// The accessors attach handlers straight to ResearchModel.ActionChanged, so whatever the
        /// base class subscribes lives on the model's event.
        /// </summary>
        protected override event Action<string, ResearchItem> ElementChanged
        {
            add { ResearchModel.ActionChanged += value; }
            remove { ResearchModel.ActionChanged -= value; }
        }

		private ActionDef ActionDef
        {
            get { return this.Use<IDataCenter>().Defs.actions[DefId]; }
        }

        private ActionLevelDef ActionLevelDef
        {
            // Indexed by the current research level, so research level 2 reads levels[2].
            get { return ActionDef.levels[ResearchLevel]; }
        }

        protected override object ElementDef
        {
            get { return ActionDef; }
        }

        protected override int ResearchLevel
        {
            get { return ResearchModel.GetActionLevel(DefId); }
        }

        protected override RestrictionsDef Restriction
        {
            // Actions supply no restriction of their own here.
            get { return null; }
        }
        
        protected override bool IsUpgradable
        {
            // GetUpgradeRestriction and GetUpgradeCost dereference upgrade, so they depend on this
            // being true for the current level.
            get { return ActionLevelDef.upgrade != null; }
        }
        
        protected override bool IsUpgrading
        {
            get { return ResearchModel.GetUpgradingAction() == DefId; }
        }

        protected override string GetDeactivationReasonText()
        {
            // Takes the first command post on the map. It finds the level index whose ability is
            // this action, and if that index is above the post's level, it names the zero-based
            // index plus one (index 2 gives "3"). Otherwise it falls back to the base text.
            var commandPostModel = this.Use<IDataCenter>().MapModel.GetMapItems<CommandPostModel>()[0];
            var levelData = commandPostModel.MapItemDef.levels;
            for (var i = 0; i < levelData.Length; i++)
            {
                var actionId = ((lanvetor.rambo.defData.CommandPostLevelDef)levelData[i]).ability;
                if (actionId != DefId)
                    continue;
                if (i > commandPostModel.Level)
                    return "need_to_upgrade_helipad".Localize(i + 1);
                break;
            }
            return base.GetDeactivationReasonText();
        }

        protected override string GetElementIcon()
        {
            return ActionDef.icon;
        }

        protected override RestrictionsDef GetUpgradeRestriction()
        {
            return ActionLevelDef.upgrade.restriction;
        }

        protected override PlayerResources GetUpgradeCost()
        {
            return PlayerResources.Create(ActionLevelDef.upgrade.cost);
        }

        protected override PlayerResources GetDiscountedUpgradeCost()
        {
            // The discounted price is computed by shared logic for this action at its current
            // level, not read from the def.
            return PlayerResources.Create(this.Use<ISharedLogic>().Queries.GetActionUpgradeCost(DefId, ResearchLevel).cost);
        }
        
        protected override bool CheckSale(ResearchSaleCachedData researchSaleData)
        {
            // Counts as on sale when the cached sale data lists this DefId among its actions.
            return researchSaleData.actions.Contains(DefId);
        }
    }
}
