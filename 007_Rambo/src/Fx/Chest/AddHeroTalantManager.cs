using Elravan.Common;

namespace Rambo.Fx.Chest
{
	/// <summary>
	/// Shows the talent a hero has just got in a skill slot through the ChestController effect;
	/// Complete fires when the effect closes.
	/// </summary>
	class AddHeroTalantManager : UiEffectManager<ChestController>
	{
		private int _heroId;
		private int _skillSlotId;

		public AddHeroTalantManager(IContainerDependent containerDependent) : base(containerDependent)
		{
		}

		public void Init(int heroId, int skillSlotId)
		{
			_heroId = heroId;
			_skillSlotId = skillSlotId;
			Init();
		}

		protected override void OnControllerInited(ChestController controller)
		{
			controller.Init(Logic, DataCenter, GuiManager, 0f, _modal.SetText, _modal.SetHeroName, _modal.ShowShareButtons,
				SetModalClickClose, false);
			HeroPartEffectTools.ShowTalantEffect(_heroId, _skillSlotId, controller);
		}
	}
}
