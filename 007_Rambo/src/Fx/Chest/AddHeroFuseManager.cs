using Elravan.Common;

namespace Rambo.Fx.Chest
{
	/// <summary>
	/// Shows the hero the player has just fused, its card's stars and stats rising, through the
	/// ChestController effect; Complete fires when the effect closes.
	/// </summary>
	class AddHeroFuseManager : UiEffectManager<ChestController>
	{
		private int _heroId;

		public AddHeroFuseManager(IContainerDependent containerDependent) : base(containerDependent)
		{
		}

		public void Init(int heroId)
		{
			_heroId = heroId;
			Init();
		}

		protected override void OnControllerInited(ChestController controller)
		{
			controller.Init(Logic, DataCenter, GuiManager, 0f, _modal.SetText, _modal.SetHeroName, _modal.ShowShareButtons,
				SetModalClickClose, false);
			controller.ShowFusedHero(_heroId);
		}
	}
}
