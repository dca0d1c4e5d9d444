using Elravan.Common;

namespace Rambo.Fx.Chest
{
	/// <summary>
	/// Shows the rare hero the player has just made from a recipe through the ChestController
	/// effect; Complete fires when the effect closes.
	/// </summary>
	class AddRareHeroManager : UiEffectManager<ChestController>
	{
		private int _heroId;

		public AddRareHeroManager(IContainerDependent containerDependent) : base(containerDependent)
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
			controller.ShowNewRareHero(_heroId);
		}
	}
}
