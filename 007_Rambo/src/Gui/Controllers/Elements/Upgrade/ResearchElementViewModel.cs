/*
 * Drives one research-tree element (a unit or similar item) in the upgrade screen, and the
 * concrete subclasses supply the definition lookups, costs, restrictions and sale matching.
 * Setting DefId binds the element, recomputes mutator state and refreshes every binding. After
 * OnContainerSet, two model events trigger partial refreshes: a research sale change and an
 * element change for this DefId. The display state is derived on each read, including level, icon,
 * cost, discount and the disabled reason. The disabled reason is chosen from upgrade status and
 * from unmet building-level restrictions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Elements.Upgrade
{
	public abstract class ResearchElementViewModel : ViewModelBase
	{
		/// <summary>
		/// Stays null until the element is bound, and CanRefreshBindings uses that to suppress
		/// refreshes before then.
		/// </summary>
		private string _defId;
		/// <summary>
		/// Icon from the last active mutator that defines one. It overrides the definition icon
		/// while it is set.
		/// </summary>
		private string _mutatedElementIcon;

		protected RestrictionManager RestrictionManager { get { return Use<IDataCenter>().RestrictionManager; } }
		protected ResearchModel ResearchModel { get { return Use<IDataCenter>().ResearchModel; } }
		protected PlayerModel PlayerModel { get { return Use<IDataCenter>().PlayerModel; } }
		protected SalesModel SalesModel { get { return Use<IDataCenter>().SalesModel; } }
		/// <summary>
		/// Null at top level, so callers only read it on upgradable elements.
		/// </summary>
		protected RestrictionsDef UpgradeRestriction { get { return IsUpgradable ? GetUpgradeRestriction() : null; } }

		public override bool CanRefreshBindings { get { return _defId != null; } }

		public string DefId
		{
			get { return _defId; }
			set
			{
				// Assigning the same id again skips the mutator scan and the full property
				// refresh.
				if (_defId == value) return;
				_defId = value;
				UpdateMutatedState();
				AllPropertiesChanged();
			}
		}

		public string IconSpriteName { get { return _mutatedElementIcon ?? GetElementIcon(); } }
		/// <summary>
		/// The displayed level is one-based: research level 0 shows as 1.
		/// </summary>
		public int Level { get { return ResearchLevel + 1; } }
		public string DeactivationReasonText { get { return GetDeactivationReasonText(); } }
		public bool IsDisabled { get { return DeactivationReasonText != null; } }
		public PlayerResources UpgradeCost { get { return IsUpgradable ? GetUpgradeCost() : null; } }
		public bool IsResourcesEnough { get { return PlayerModel.IsResourcesEnough(UpgradeCost); } }
		/// <summary>
		/// Not upgradable gives null. With an applicable non-instant sale it gives the subclass's
		/// discounted cost. Otherwise it falls back to the regular UpgradeCost.
		/// </summary>
		public PlayerResources DiscountedUpgradeCost { get { return IsUpgradable ? IsDiscounted ? GetDiscountedUpgradeCost() : UpgradeCost : null; } }
		public bool IsDiscountedResourcesEnough { get { return PlayerModel.IsResourcesEnough(DiscountedUpgradeCost); } }
		/// <summary>
		/// An active sale counts only if the subclass accepts it for this element and it is not
		/// instant-only, with a missing instantOnly flag read as false.
		/// </summary>
		public bool IsDiscounted { get { var sale = SalesModel.GetActiveResearchSale(); return sale != null && CheckSale(sale.type.research) && !sale.type.research.instantOnly.GetValueOrDefault(); } }
		/// <summary>
		/// Unlike IsDiscounted, this ignores instantOnly, so it can report a percentage while
		/// IsDiscounted is false.
		/// </summary>
		public int DiscountPercent { get { var sale = SalesModel.GetActiveResearchSale(); return (sale != null && CheckSale(sale.type.research)) ? sale.type.research.discount : 0; } }
		public bool IsAbilitiesMutated { get; private set; }

		private enum BuildingType
		{
			Headquarters,
			Academy
		}

		protected abstract event Action<string, ResearchItem> ElementChanged;

		protected abstract object ElementDef { get; }
		protected abstract int ResearchLevel { get; }
		protected abstract RestrictionsDef Restriction { get; }
		protected abstract bool IsUpgradable { get; }
		protected abstract bool IsUpgrading { get; }

		protected abstract string GetElementIcon();
		protected abstract RestrictionsDef GetUpgradeRestriction();
		protected abstract PlayerResources GetUpgradeCost();
		protected abstract PlayerResources GetDiscountedUpgradeCost();
		protected abstract bool CheckSale(ResearchSaleCachedData researchSaleData);

		public ResearchElementViewModel(IViewModelFactory factory) : base(factory) { }

		/// <summary>
		/// Raises only the sale-dependent properties, because a sale change leaves level, icon and
		/// restrictions untouched.
		/// </summary>
		private void OnResearchSaleChanged()
		{
			PropertyChanged(() => DiscountedUpgradeCost);
			PropertyChanged(() => IsDiscountedResourcesEnough);
			PropertyChanged(() => IsDiscounted);
			PropertyChanged(() => DiscountPercent);
		}

		private void OnElementChanged(string defId, ResearchItem researchItem)
		{
			// The element event fires for every element of the model, so changes to other ids are
			// ignored here.
			if (defId != DefId) return;

			UpdateMutatedState();

			PropertyChanged(() => IconSpriteName);
			PropertyChanged(() => Level);
			PropertyChanged(() => IsDisabled);
			PropertyChanged(() => DeactivationReasonText);
			PropertyChanged(() => UpgradeCost);
			PropertyChanged(() => DiscountedUpgradeCost);
			PropertyChanged(() => IsDiscountedResourcesEnough);
		}

		private void UpdateMutatedState()
		{
			// Reset first so that a mutator which has expired since the last scan no longer
			// affects the icon or the ability flag.
			_mutatedElementIcon = null;
			IsAbilitiesMutated = false;
			foreach (var mutator in GetMutators())
			{
				// When several mutators define an icon, the last one enumerated wins.
				if (mutator.icon != null) _mutatedElementIcon = mutator.icon;
				if (mutator.abilityEffects != null) IsAbilitiesMutated = true;
			}
		}

		private IEnumerable<UnitMutatorDef> GetMutators()
		{
			var logic = Use<ISharedLogic>();
			double currentTime = logic.TimeProvider.GetTime();
			// Ids of mutators active at the current game time for this DefId are mapped to their
			// definitions. The Select is lazy, so lookups happen as the caller enumerates.
			return logic.Queries.GetActiveUnitMutator(currentTime, DefId).Select(mutatorId => logic.Defs.unitMutators[mutatorId]);
		}

		/// <summary>
		/// Returns the building levels this restriction demands, but only when it is currently
		/// unsatisfied because of building level. Otherwise it returns an empty map, and the caller
		/// treats that as "no building message".
		/// </summary>
		private IDictionary<BuildingType, int> GetBuildingRestrictedLevels(RestrictionsDef def)
		{
			var result = new Dictionary<BuildingType, int>();
			RestrictionFlags missingRestrictionFlags;
			if (RestrictionManager.IsRestrictionSatisfied(def, out missingRestrictionFlags)) return result;
			// Missing requirements of other kinds, such as resources, produce no building entries.
			if ((missingRestrictionFlags & RestrictionFlags.BuildingsLevel) != RestrictionFlags.BuildingsLevel) return result;

			int level;
			if (def.HasAcademyRestriction(out level)) result.Add(BuildingType.Academy, level);
			if (def.HasHeadquartersRestriction(out level)) result.Add(BuildingType.Headquarters, level);
			return result;
		}

		/// <summary>
		/// Returns null when the element can be upgraded, and IsDisabled keys off that. The checks
		/// run in priority order: an upgrade already in progress, top level, the element's own
		/// headquarters requirement, then the upgrade's academy requirement and then its
		/// headquarters requirement. The stored level is passed plus one, so a restricted level of
		/// 4 is shown as 5.
		/// </summary>
		protected virtual string GetDeactivationReasonText()
		{
			if (IsUpgrading) return "research_unit_upgrading".Localize();
			if (!IsUpgradable) return "research_top_level".Localize();

			var result = GetBuildingRestrictedLevels(Restriction);
			if (result.ContainsKey(BuildingType.Headquarters))
				return "need_to_upgrade_headquarters".Localize(result[BuildingType.Headquarters] + 1);

			// Reached only when upgradable, so UpgradeRestriction is not null here.
			result = GetBuildingRestrictedLevels(UpgradeRestriction);
			if (result.ContainsKey(BuildingType.Academy))
				return "need_to_upgrade_academy".Localize(result[BuildingType.Academy] + 1);
			if (result.ContainsKey(BuildingType.Headquarters))
				return "need_to_upgrade_headquarters".Localize(result[BuildingType.Headquarters] + 1);

			return null;
		}

		protected override void OnDispose()
		{
			base.OnDispose();

			// Unsubscribes the same two handlers that OnContainerSet attached, so a disposed
			// element stops receiving model events.
			SalesModel.ResearchSaleChanged -= OnResearchSaleChanged;
			ElementChanged -= OnElementChanged;
		}

		public InfoDialogEntry CreateDialogEntry()
		{
			return InfoDialogEntry.Create(ElementDef, DefId, ResearchLevel, -1, Use<ISharedLogic>(), Use<IDataCenter>().PerkManager);
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();
			// Subscriptions start only once the container is set, because the models are resolved
			// through Use and the ElementChanged accessors forward to the model.
			SalesModel.ResearchSaleChanged += OnResearchSaleChanged;
			ElementChanged += OnElementChanged;
		}
	}
}
