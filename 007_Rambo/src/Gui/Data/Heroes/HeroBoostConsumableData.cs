/*
 * Carousel entries for hero boost consumables, and for ability cards that extend them with a
 * level. Each one resolves its own definition from the game defs.
 */
namespace Rambo.Gui.Data.Heroes
{
	public class HeroBoostConsumableData : ScreenHeroSelectData
	{
		public string DefId { get; private set; }
		public int Count { get; private set; }

		public HeroBoostConsumableData(string defId, int count)
		{
			DefId = defId;
			Count = count;
		}

		/// <summary>
		/// Looks up the definition by DefId in defs.heroBoostConsumables.
		/// </summary>
		public virtual lanvetor.rambo.defData.HeroBoostConsumableDef GetConsumableDef(lanvetor.rambo.defData.DefData defs)
		{
			return defs.heroBoostConsumables[DefId];
		}
	}

	public class HeroAbilityCardData : HeroBoostConsumableData
	{
		public int Level { get; private set; }

		public HeroAbilityCardData(string defId, int level, int count): base(defId, count)
		{
			Level = level;
		}

		/// <summary>
		/// Looks the id up in defs.heroAbilityCards instead, but returns the same
		/// HeroBoostConsumableDef type, so callers can treat both entry kinds alike.
		/// </summary>
		public override lanvetor.rambo.defData.HeroBoostConsumableDef GetConsumableDef(lanvetor.rambo.defData.DefData defs)
		{
			return defs.heroAbilityCards[DefId];
		}
	}
}
