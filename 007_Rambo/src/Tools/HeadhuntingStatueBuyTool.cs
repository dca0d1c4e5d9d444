/*
 * Statue buy tool whose expiry and collection use the personal headhunting reward.
 */
using UnityEngine;

namespace Rambo.Tools
{
	public class HeadhuntingStatueBuyTool : StatueBuyTool
	{
		protected override double ExpireTime
		{
			get { return DataCenter.HeadhuntingModel.GetRewardExpireTime(); }
		}

		protected override void Collect(Vector2 position, System.Action done)
		{
			// Coordinates are truncated to whole cells; done is handed on to the server command.
			Logic.ServerCommands.CollectPersonalHeadhuntingFinalReward((int)position.x, (int)position.y, done);
		}
	}
}
