/*
 * Holds one snapshot of a player's clan-war figures taken around a battle.
 */
namespace Rambo.Battle.Initialization
{
	public class ClanBattleData
	{
		public int WarDamage { get; set; }

		public int Points { get; set; }

		public float Multiplier { get; set; }

		public float CarrierHqHealth { get; set; }
	}
}
