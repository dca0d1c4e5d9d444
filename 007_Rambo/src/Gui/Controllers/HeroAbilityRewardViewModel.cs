/*
 * Reward entry for hero ability cards. The count comes from the reward itself, while the icon and
 * tooltip name are looked up in the hero ability card definitions by the reward's defId. It is
 * drawn with shine but without a border.
 */
using Elravan.Locale;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
	public class HeroAbilityRewardViewModel : RewardViewModel<HeroAbilityReward>
	{
		public override RewardCategory Category { get { return RewardCategory.HeroAbilities; } }
		public override bool ShowBorder { get { return false; } }
		public override bool ShowShine { get { return true; } }

		public HeroAbilityRewardViewModel(IViewModelFactory factory) : base(factory) { }

		protected override int GetCount(HeroAbilityReward data)
		{
			return data.count;
		}

		protected override string GetIcon(HeroAbilityReward data)
		{
			return Logic.Defs.heroAbilityCards[data.defId].icon;
		}

		protected override LocalizedString GetTooltipText(HeroAbilityReward data)
		{
			return Logic.Defs.heroAbilityCards[data.defId].name.Localize();
		}
	}
}
