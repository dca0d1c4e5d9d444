using Elravan.Common;

namespace Rambo.Fx.Chest
{
	/// <summary>
	/// Shows the rare skill a hero has just got, with the one it replaced (empty when it had
	/// none), through the ChestController effect; Complete fires when the effect closes.
	/// </summary>
	class AddRareSkillManager : UiEffectManager<ChestController>
	{
		private int _heroId;
		private string _prevRareSkill;

		public AddRareSkillManager(IContainerDependent containerDependent) : base(containerDependent)
		{
		}

		public void Init(int heroId, string prevRareSkill)
		{
			_heroId = heroId;
			_prevRareSkill = prevRareSkill;
			Init();
		}

		protected override void OnControllerInited(ChestController controller)
		{
			controller.Init(Logic, DataCenter, GuiManager, 0f, _modal.SetText, _modal.SetHeroName, _modal.ShowShareButtons,
				SetModalClickClose, false);
			controller.ShowHeroWithRareSkill(_heroId, _prevRareSkill);
		}
	}
}
