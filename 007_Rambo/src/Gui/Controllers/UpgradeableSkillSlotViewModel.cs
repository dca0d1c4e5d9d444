/*
 * Derives an upgradeable skill slot's display data from the hero record and game definitions:
 * progress bar state, enabled tooltips, needed and spent consumable counts, and label texts. Init
 * subscribes to the hero's skillSlotsChanged only when the slot index exists, and OnDispose
 * unsubscribes under the same check. Every slot change raises AllPropertiesChanged, so all
 * computed getters are re-read. Progress bar and tooltips appear only for the player's own hero.
 * It also builds child view models for the next-level and spend-consumable tooltips.
 */
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.Gui.Tooltips;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers
{
	public class UpgradeableSkillSlotViewModel : SkillSlotOnHeroViewModel
	{
		/// <summary>
		/// Set by Init; when false, BarState returns Hiden and Tooltips returns None.
		/// </summary>
		private bool _isOwnHero;
		
		/// <summary>
		/// Declared as flags, but BarState only ever returns a single value.
		/// </summary>
		[System.Flags]
		public enum ProgressBarState
		{
			Hiden									= 0,
			Showing									= 1 << 0,
			SkillRestrictionLocked					= 1 << 1,
			MaximalLevel							= 1 << 2,
			SkillLevelLocked						= 1 << 3,
		}

		[System.Flags]
		public enum TooltipFlags
		{
			None									= 0,
			ProgressBarTooltip						= 1 << 0,
			ElementTooltip							= 1 << 1,
			AddTooltip								= 1 << 2,
		}
		
		public UpgradeableSkillSlotViewModel(IViewModelFactory factory) : base(factory)
		{
		}
		
		public void Init(Hero hero, int slotIndex, bool ownHero)
		{
			base.Init(hero, slotIndex);
			
			if (_hero != null && _hero.skillSlots != null && _hero.skillSlots.Length > _slotIndex)
			{
				_hero.skillSlotsChanged += OnSkillSlotChanged;
			}
			
			_isOwnHero = ownHero;
		}

		public ProgressBarState BarState
		{
			get
			{
				// Non-own hero or empty SkillId gives Hiden. SlotLevel below minUpgradeSkillLevel
				// gives SkillLevelLocked. Otherwise, no next upgrade def gives MaximalLevel, and
				// the restriction check chooses Showing or SkillRestrictionLocked. For example,
				// with min 3 and SlotLevel 2 the result is SkillLevelLocked.
				ProgressBarState state = ProgressBarState.Hiden;
				
				if (_isOwnHero == false)
				{
					return state;
				}

				int minLevel = Logic.Defs.commonVariables.minUpgradeSkillLevel;
				if (!string.IsNullOrEmpty(SkillId))
				{
					if (SlotLevel >= minLevel)
					{
						HeroSkillUpgradeLevelDef upgradeDef = Logic.Queries.GetSkillUpgradeDef(_hero.heroId, _slotIndex);
						if (upgradeDef == null)
						{
							state = ProgressBarState.MaximalLevel;
						}
						else
						{
							bool restrictionComplete = Logic.Queries.CheckHeroSkillUpgradeRestriction(_hero.heroId, _slotIndex);
							state = restrictionComplete ? ProgressBarState.Showing : ProgressBarState.SkillRestrictionLocked;
						}
					}
					else
					{
						state = ProgressBarState.SkillLevelLocked;
					}
				}
				
				return state;
			}
		}

		public TooltipFlags Tooltips
		{
			get
			{
				// An unavailable hero gets None. An existing slot gets Element and Add, plus
				// ProgressBar when a next upgrade def exists. A slot index outside skillSlots gets
				// only Element, and only when it is at or beyond the slot count allowed by
				// fusionCounter.
				TooltipFlags flags = TooltipFlags.None;
				if (IsHeroAvailable == false)
				{
					return flags;
				}
				
				if (_hero.skillSlots != null && _hero.skillSlots.Length > _slotIndex)
				{
					flags |= TooltipFlags.ElementTooltip;
					HeroSkillUpgradeLevelDef def = Logic.Queries.GetSkillUpgradeDef(_hero.heroId, _slotIndex);
					flags |= TooltipFlags.AddTooltip;
					if (def != null)
					{
						flags |= TooltipFlags.ProgressBarTooltip;
					}
				}
				else if (Logic.Queries.GetHeroSlotsCount(_hero.fusionCounter) <= _slotIndex)
				{
					flags |= TooltipFlags.ElementTooltip;
				}
				
				return flags;
			}
		}

		public bool IsOwnHero
		{
			get { return _isOwnHero; }
		}

		public bool IsHeroAvailable
		{
			// Short-circuits, so the hero lookup only happens for the player's own hero.
			get { return _isOwnHero && DataCenter.HeroesModel.GetHero(_hero.heroId).IsAvailable; }
		}
		
		public string RestrictionText
		{
			get
			{
				if (_hero == null || _hero.skillSlots == null)
				{
					return string.Empty;
				}

				return "skill_slot_restriction_upgrade".Localize();
			}
		}

		public string MaximalLevelText
		{
			get { return "max_level_short".Localize(); }
		}
		
		public int SpentConsumableCount
		{
			get
			{
				int count = 0;
				if (_hero == null || _hero.skillSlots == null || _hero.skillSlots.Length <= _slotIndex)
				{
					return count;
				}
				
				// A null resourcesSpent counts as 0.
				count = _hero.skillSlots[_slotIndex].resourcesSpent ?? 0;
				
				return count;
			}
		}
		
		/// <summary>
		/// The items argument is ignored; every property is re-announced.
		/// </summary>
		private void OnSkillSlotChanged(SlotSkillItem[] items)
		{
			AllPropertiesChanged();
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			
			if (_hero != null && _hero.skillSlots != null && _hero.skillSlots.Length > _slotIndex)
			{
				_hero.skillSlotsChanged -= OnSkillSlotChanged;
			}
		}
		
		public int NeedConsumableCount
		{
			get
			{
				if (_hero == null || _hero.skillSlots == null || _hero.skillSlots.Length <= _slotIndex)
				{
					return 0;
				}
				
				HeroSkillUpgradeLevelDef upgradeDef = Logic.Queries.GetSkillUpgradeDef(_hero.heroId, _slotIndex);
				
				int count = 0;
				// The next upgrade def's count is used if it exists. Without a def, a slot below
				// the minimum level needs 1, and one at or above it, which is max level, needs 0.
				if (upgradeDef != null)
				{
					count = upgradeDef.count;
				}
				else
				{
					if (_hero.skillSlots[_slotIndex].level < Logic.Defs.commonVariables.minUpgradeSkillLevel)
					{
						count = 1;
					}
				}
				
				return count;
			}
		}

		public NextTalentLevelTooltipViewModel CreateNextLevelTooltipViewModel()
		{
			NextTalentLevelTooltipViewModel vm = CreateChildViewModel<NextTalentLevelTooltipViewModel>();
			// Shows the level one above the slot's current level.
			vm.Init(SlotLevel + 1, SkillId);
			return vm;
		}

		public SpendSkillConsumablesTooltipViewModel CreateSpendConsumableTooltipViewModel()
		{
			SpendSkillConsumablesTooltipViewModel vm = CreateChildViewModel<SpendSkillConsumablesTooltipViewModel>();
			vm.Init(_hero, _slotIndex);
			return vm;
		}
	}
}
