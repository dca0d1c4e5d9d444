using System.Collections.Generic;
using lanvetor.rambo.defData;

namespace Rambo.Utils
{
	/// <summary>
	/// Kind checks of the world map cells; the kind is the def's class, which the defs pick by the
	/// cell's type.
	/// </summary>
	public static class GlobalMapCellDefExtension
	{
		#region Public methods

		public static bool IsZone(this GlobalMapCellDef def)
		{
			return def is GlobalMapCellZoneDef;
		}

		public static bool IsMission(this GlobalMapCellDef def)
		{
			return def is GlobalMapCellMissionDef;
		}

		public static bool IsClanBase(this GlobalMapCellDef def)
		{
			return def is GlobalMapCellClanBaseDef;
		}

		/// <summary>
		/// A mine stays shown while the player holds it, so the hero placed there can be reached.
		/// </summary>
		public static bool IsAlwaysDisplayable(this GlobalMapCellDef def)
		{
			return def is GlobalMapCellMineDef;
		}

		/// <summary>
		/// The id of the story cell nearest before this one: the cells that open this cell are
		/// walked back, nearest first, until a story cell is found; null when there is none.
		/// </summary>
		public static string GetNearestPrevStoryCell(this GlobalMapCellDef def, DefData defs)
		{
			var cells = defs.globalMap.cells;
			var visited = new HashSet<GlobalMapCellDef> { def };
			var queue = new Queue<GlobalMapCellDef>();
			queue.Enqueue(def);
			while (queue.Count > 0)
			{
				var current = queue.Dequeue();
				foreach (var pair in cells)
				{
					if (pair.Value.openCells == null || visited.Contains(pair.Value) || !IsOpenedBy(current, pair.Value, cells))
						continue;
					if (pair.Value is GlobalMapCellStoryDef)
						return pair.Key;
					visited.Add(pair.Value);
					queue.Enqueue(pair.Value);
				}
			}
			return null;
		}

		#endregion

		private static bool IsOpenedBy(GlobalMapCellDef cell, GlobalMapCellDef opener, Dictionary<string, GlobalMapCellDef> cells)
		{
			foreach (var id in opener.openCells)
			{
				GlobalMapCellDef opened;
				if (cells.TryGetValue(id, out opened) && opened == cell)
					return true;
			}
			return false;
		}
	}
}
