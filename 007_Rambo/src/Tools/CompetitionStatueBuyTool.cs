/*
 * Statue buy tool whose reward expires when the competition ends.
 */
using UnityEngine;

namespace Rambo.Tools
{
	public class CompetitionStatueBuyTool : StatueBuyTool
	{
		protected override double ExpireTime
		{
			get { return DataCenter.CompetitionModel.TimeProvider.EndTime; }
		}

		protected override void Collect(Vector2 position, System.Action done)
		{
			// Casting truncates toward zero, so a position of (3.7, 5.2) collects cell (3, 5).
			Logic.Commands.CollectCompetitionStatue((int)position.x, (int)position.y, done);
		}
	}
}
