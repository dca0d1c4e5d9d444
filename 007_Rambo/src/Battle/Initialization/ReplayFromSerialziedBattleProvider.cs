/*
 * Rebuilds replay input from a stored BattleData record: after a version check, it unserializes
 * the Haxe-encoded defs and initial state and converts each recorded action into the battle
 * engine's ActionEntry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evtedor.battle;
using Rambo.Common;
using lanvetor.rambo.gameData;
using BattleState = evtedor.battle.State;

namespace Rambo.Battle.Initialization
{
	class ReplayFromSerialziedBattleProvider : IReplayDataProvider
	{
		public ReplayFromSerialziedBattleProvider(BattleData battle)
		{
			// A version mismatch throws before any unserializing, so a record from another state
			// version is rejected outright.
			if (battle.version != BattleState.VERSION)
			{
				throw new ArgumentException(string.Format("Can't show replay. Battle version: {0}, State version {1}", battle.version, BattleState.VERSION));
			}
			Defs = (Defs)haxe.Unserializer.run(battle.defs);
			InitState = (InitState)haxe.Unserializer.run(battle.state);
			ReplayActions = Array.ConvertAll(battle.actions, ConvertBattleActionToInitAction).ToList();
		}

		public Defs Defs { get; private set; }
		public InitState InitState { get; private set; }
		public List<ActionEntry> ReplayActions { get; private set; }
		/// <summary>
		/// Always 0 for replays built this way.
		/// </summary>
		public int BattleDuration { get { return 0; } }

		/// <summary>
		/// Copies fields one to one, narrowing posX and posY to float.
		/// </summary>
		private ActionEntry ConvertBattleActionToInitAction(lanvetor.rambo.actionEntry.ActionEntry battleAction)
		{
			return new ActionEntry
			{
				arg = battleAction.arg,
				name = battleAction.name,
				posX = (float)battleAction.posX,
				posY = (float)battleAction.posY,
				time = battleAction.time
			};
		}
	}
}
