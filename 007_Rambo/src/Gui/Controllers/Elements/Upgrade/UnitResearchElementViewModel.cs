/*
 * Specializes the research element for units. It resolves the unit definition from the data center
 * by DefId and uses the unit's current research level to select the level entry that carries the
 * upgrade cost and restriction. Element-change notifications are routed to the research model's
 * unit event, and a research sale applies when its unit list contains this DefId.
 */
using System;
using System.Linq;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Elements.Upgrade
{
	public class UnitResearchElementViewModel : ResearchElementViewModel
	{
		private UnitDef UnitDef { get { return Use<IDataCenter>().Defs.units[DefId]; } }
		/// <summary>
		/// Indexed by the current research level, so it changes as soon as the research model
		/// reports a new level.
		/// </summary>
		private UnitLevelDef UnitLevelDef { get { return UnitDef.levels[ResearchLevel]; } }

		protected override event Action<string, ResearchItem> ElementChanged
		{
			add { ResearchModel.UnitChanged += value; }
			remove { ResearchModel.UnitChanged -= value; }
		}

		protected override object ElementDef { get { return UnitDef; } }
		protected override int ResearchLevel { get { return ResearchModel.GetUnitLevel(DefId); } }
		protected override RestrictionsDef Restriction { get { return UnitDef.restriction; } }
		/// <summary>
		/// A level without an upgrade entry is the top level, and that is what hides costs in the
		/// base class.
		/// </summary>
		protected override bool IsUpgradable { get { return UnitLevelDef.upgrade != null; } }
		protected override bool IsUpgrading { get { return ResearchModel.GetUpgradingUnit() == DefId; } }

		public UnitResearchElementViewModel(IViewModelFactory factory) : base(factory) { }

		protected override string GetElementIcon()
		{
			return UnitDef.icon;
		}

		protected override RestrictionsDef GetUpgradeRestriction()
		{
			return UnitLevelDef.upgrade.restriction;
		}

		protected override PlayerResources GetUpgradeCost()
		{
			return PlayerResources.Create(UnitLevelDef.upgrade.cost);
		}

		protected override PlayerResources GetDiscountedUpgradeCost()
		{
			// The discounted price comes from the shared-logic query for this unit and level, not
			// from a percentage applied locally.
			return PlayerResources.Create(Use<ISharedLogic>().Queries.GetUnitUpgradeCost(DefId, ResearchLevel).cost);
		}

		protected override bool CheckSale(ResearchSaleCachedData researchSaleData)
		{
			return researchSaleData.units.Contains(DefId);
		}
	}
}
