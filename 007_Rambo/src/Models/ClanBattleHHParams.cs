/*
 * Value-type bundle of level, map id, points and base id.
 */
namespace Rambo.Models
{
	public struct ClanBattleHHParams
	{
		public int Level { get; set; }
		public string MapId { get; set; }
		public int Points { get; set; }
		public string HhBaseId { get; set; }
	}
}
