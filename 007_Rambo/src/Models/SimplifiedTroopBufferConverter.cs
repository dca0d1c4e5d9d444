/*
 * Troop buffer converter that gives the hero id as text and a unit def id only when the squad
 * holds units, otherwise null.
 */
using Rambo.SharedLogic;

namespace Rambo.Models
{
	public class SimplifiedTroopBufferConverter : TroopBufferConverter
	{
		public SimplifiedTroopBufferConverter()
		{
		}
		
		protected override string ExtractHeroId(SquadBuffer squadBuffer)
		{
			return squadBuffer.HeroId.ToString();
		}

		protected override string ExtractUnitDefId(SquadBuffer squadBuffer)
		{
			return squadBuffer.UnitsCount > 0 ? squadBuffer.UnitDefId : null;
		}
	}
}
