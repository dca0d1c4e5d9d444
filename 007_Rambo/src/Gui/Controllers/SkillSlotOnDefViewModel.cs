/*
 * Shows a skill from a definition with a given level, not from a hero. It is never Locked: a skill
 * id sets HasSkill, and the level may add SuperiorView.
 */
using Rambo.Extension;

namespace Rambo.Gui.Controllers
{
	public class SkillSlotOnDefViewModel : SkillSlotItemViewModel
	{
		private int _slotLevel;
		private string _skillId;

		public SkillSlotOnDefViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		/// <summary>
		/// Until this runs the skill id is null, so State is Empty.
		/// </summary>
		public void Init(int level, string skillId)
		{
			_slotLevel = level;
			_skillId = skillId;
		}

		protected override int SlotLevel { get { return _slotLevel; } }
		protected override string SkillId { get { return _skillId; } }

		public override SkillSlotState State
		{
			get
			{
				var state = SkillSlotState.Empty;
				if (!string.IsNullOrEmpty(SkillId))
				{
					state |= SkillSlotState.HasSkill;
					// The level alone decides the superior look, through NeedSuperiorView.
					if (SlotLevel.NeedSuperiorView(Logic))
					{
						state |= SkillSlotState.SuperiorView;
					}
				}

				return state;
			}
		}

		public override string Description
		{
			get { return SkillId.GetSkillDescription(SlotLevel, true, Logic); }
		}
	}
}
