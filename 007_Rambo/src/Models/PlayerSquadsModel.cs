/*
 * Supplies the local player's squads to the shared squad model. Hero assignment and unit
 * recruiting are routed to shared-logic commands, and the caller's callback is passed through
 * unchanged.
 */
using System;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
	public class PlayerSquadsModel : SquadsModel
	{
		public PlayerSquadsModel()
		{

		}
		protected override lanvetor.DispatchingDictionary<int, Squad, Squad> GetSquadsData()
		{
			// Returns null until game data has loaded, so base code sees no squads before then.
			return Logic.Data != null ? Logic.Data.self.squads : null;
		}

		public override void SetHero(int squadId, int? heroId, Action callback)
		{
			// Clearing a hero with a null id is not supported here and throws.
			if (!heroId.HasValue)
			{
				throw new NotImplementedException();
			}

			Logic.Commands.AddHeroToTrainingGround(squadId, heroId.Value, callback);

		}

		public override void SetUnits(int squadId, string unitDefId, bool spendReal, bool instant, Action callback)
		{
			Logic.Commands.RecruitUnits(squadId, unitDefId, spendReal, instant, callback);
		}
	}
}
