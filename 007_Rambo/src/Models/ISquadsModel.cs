using System.Collections.Generic;

namespace Rambo.Models
{
	/// <summary>
	/// The squads of one owner (the player, a clan war, an NPC chain) as squad models, by id.
	/// </summary>
	public interface ISquadsModel : IEnumerable<SquadModel>
	{
	}
}
