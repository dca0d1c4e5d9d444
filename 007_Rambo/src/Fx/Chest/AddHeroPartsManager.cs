using lanvetor.rambo.gameData;
using Rambo.Gui;
using Rambo.SharedLogic;

namespace Rambo.Fx.Chest
{
	/// <summary>
	/// Shows the hero parts a reward gave, or the hero they completed, through the ChestController
	/// effect, and reports the reveal; Complete fires when the effect closes.
	/// </summary>
	class AddHeroPartsManager : UiEffectManager<ChestController>
	{
		private AddHeroPartsClientResult _heroParts;

		public AddHeroPartsManager(ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter) : base(logic)
		{
		}

		public void Init(AddHeroPartsClientResult heroParts, string sourceId)
		{
			_heroParts = heroParts;
			HeroPartEffectTools.SendStats(heroParts, Logic, sourceId);
			Init();
		}

		protected override void OnControllerInited(ChestController controller)
		{
			controller.Init(Logic, DataCenter, GuiManager, 0f, _modal.SetText, _modal.SetHeroName, _modal.ShowShareButtons,
				SetModalClickClose, false);
			HeroPartEffectTools.InitChestController(_heroParts, controller);
		}
	}
}
