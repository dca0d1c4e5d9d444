using System;

namespace Rambo.GlobalMap
{
	/// <summary>
	/// A cell held by another player. The player's map is the enemy base; a cell the player has
	/// left falls back to its NPC base.
	/// </summary>
	public class EnemyPlayerView : EnemyView
	{
		protected override string EnemyMapId
		{
			get
			{
				if (!string.IsNullOrEmpty(_model.PlayerMapId))
					return _model.PlayerMapId;

				if (!string.IsNullOrEmpty(_model.NpcMapId))
					return _model.NpcMapId;

				throw new Exception("no id to switch");
			}
		}

		protected override bool HasEnemyMap => !string.IsNullOrEmpty(_model.PlayerMapId) || base.HasEnemyMap;
	}
}
