/*
 * Marks a hero unavailable for one NPC chain when the shared logic's check of that chain reports a
 * non-null message for the hero. SetNpcChainId should be called before IsAvailable is read.
 * Nothing is subscribed, so the check runs again on each query.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
	public class NpcChainRestrictionChecker : HeroAvailabilityChecker
	{
		private string chainId;

		public override DisabledHeroCardParams DisabledHeroCardParams
		{
			get
			{
				LocalizedString description = "npcchain_units_dialog_unavailable_hero".Localize();
				return DisabledHeroCardParams.CreateCommonParams(description);
			}
		}

		public void SetNpcChainId(string chainId)
		{
			this.chainId = chainId;
		}

		protected override bool GetIsAvailable()
		{
			if (HeroId == null)
			{
				return true;
			}
			var logic = Container.Use<ISharedLogic>();
			var result = logic.Queries.NpcChain.CheckHeroes(chainId);
			string localizedString;
			// A hero missing from the result, or mapped to null, is available.
			return !result.TryGetValue(HeroId.Value, out localizedString) || localizedString == null;
		}

		protected override void Subscribe()
		{
		}

		protected override void Unsubscribe()
		{
		}

		protected override void Unsubscribe(Models.HeroModel heroModel)
		{
		}

		protected override void Subscribe(Models.HeroModel heroModel)
		{
		}
	}
}
