/*
 * Supplies TroopBufferConverter with a squad buffer's hero id, as a string, and its unit def id.
 */
namespace Rambo.Models
{
    public class DefaultTroopBufferConverter : TroopBufferConverter
    {
        protected override string ExtractHeroId(SquadBuffer squadBuffer)
        {
            return squadBuffer.HeroId.ToString();
        }

        protected override string ExtractUnitDefId(SquadBuffer squadBuffer)
        {
            return squadBuffer.UnitDefId;
        }
    }
}
