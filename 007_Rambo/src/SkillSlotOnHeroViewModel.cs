using Elravan.Locale;
using Rambo.Extension;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using lanvetor.rambo.gameData;

/// <summary>
/// Builds slot data from a hero and a slot index. Init must run before State, SlotLevel, SkillId or
/// Description are read, since these read _hero directly. The index holds a skill when it is below
/// skillSlots.Length. A slot without a skill is Locked, and needs stars, once the index reaches the
/// slot count for the hero's fusionCounter. E.g. 2 skills and 3 allowed slots: index 1 has a skill,
/// index 2 is open, and index 3 is locked.
/// </summary>
public class SkillSlotOnHeroViewModel : SkillSlotItemViewModel
{
	protected Hero _hero;
	protected int _slotIndex;

	public SkillSlotOnHeroViewModel(IViewModelFactory factory) : base(factory)
	{
	}

	public override SkillSlotState State
	{
		get
		{
			var state = SkillSlotState.Empty;
			// A null skillSlots array counts as no skill at this index.
			if (_hero.skillSlots != null && (_hero.skillSlots.Length > _slotIndex))
			{
				state |= SkillSlotState.HasSkill;
				if (SlotLevel.NeedSuperiorView(Logic))
				{
					state |= SkillSlotState.SuperiorView;
				}
			}
			else
			{
				var maxSlotCount = Logic.Queries.GetHeroSlotsCount(_hero.fusionCounter);
				// Locked only when the index reaches the allowed slot count; otherwise the slot
				// stays Empty and open.
				if (maxSlotCount <= _slotIndex)
				{
					state |= SkillSlotState.Locked;
				}
			}

			return state;
		}
	}

	protected override int SlotLevel
	{
		get { return (_hero.skillSlots != null && (_hero.skillSlots.Length > _slotIndex)) ? _hero.skillSlots[_slotIndex].level : 0; }
	}

	protected override string SkillId
	{
		get { return (_hero.skillSlots != null && (_hero.skillSlots.Length > _slotIndex)) ? _hero.skillSlots[_slotIndex].skillId : string.Empty; }
	}

	public override string Description
	{
		get
		{
			return !string.IsNullOrEmpty(SkillId)
				? SkillId.GetSkillDescription(SlotLevel, true, Logic)
				: (Logic.Queries.GetHeroSlotsCount(_hero.fusionCounter) <= _slotIndex ? "boost_hero_dialog_too_low_fuse".Localize() : "new_skill_slot_available".Localize());
		}
	}

	public int StarCount
	{
		get 
		{ 
			// Nonzero only for locked slots, so the boost dialog hides its stars for every other
			// slot.
			return _hero != null && Logic.Queries.GetHeroSlotsCount(_hero.fusionCounter) <= _slotIndex ? _slotIndex.GetRequiredStars(Logic) : 0; 
		}
	}

	public virtual void Init(Hero hero, int slotIndex)
	{
		_hero = hero;
		_slotIndex = slotIndex;
	}
}
