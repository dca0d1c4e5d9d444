/*
 * Mirrors the player's unit, action and mine research items in three local dictionaries, kept
 * current from game-data change events. A matching event is raised per category when an item
 * changes. The upgrading item is found by scanning for the "upgrade" state in units, then actions,
 * then mines. Name, duration, speed-up, abort and finish all follow that order. Everything is
 * reloaded when the player's own data object is replaced.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;
using Rambo.Extension;


namespace Rambo.Models
{


	public class ResearchModel : Rambo.ServcieContainer.ModelBase
	{
		public const string IdleState = "idle";

		public const string UpgradeState = "upgrade";

		/// <summary>
		/// These dictionaries are replaced wholesale by the Set methods and updated per key by the
		/// change handlers.
		/// </summary>
		private Dictionary<string, ResearchItem> _units = new Dictionary<string, ResearchItem>();
		private Dictionary<string, ResearchItem> _actions = new Dictionary<string, ResearchItem>();
		private Dictionary<string, ResearchItem> _mines = new Dictionary<string, ResearchItem>();
		private readonly List<IRestrictionEntry> _watchedRestrictions = new List<IRestrictionEntry>();

		public event Action<string, ResearchItem> ActionChanged;
		public event Action<string, ResearchItem> UnitChanged;
		public event Action<string, ResearchItem> MineChanged;

		public ResearchModel() : base()
		{
		}

		protected override void OnDataInited(GameData gameData)
		{
			base.OnDataInited(gameData);

			ClearRestrictions();

			// Each Set call copies the incoming collection and subscribes to its per-item changes.
			// The collection-level events hand in a whole new collection.
			SetUnits(gameData.self.units);
			gameData.self.unitsChanged += SetUnits;
			SetActions(gameData.self.actions);
			gameData.self.actionsChanged += SetActions;
			SetMines(gameData.self.mines);
			gameData.self.minesChanged += SetMines;

			// The player's data comes anew (self) with each switch back to his own map: the
			// researches are taken again from it.
			gameData.selfChanged -= OnSelfChanged;
			// Paired with the removal just above, so repeated runs through OnSelfChanged leave
			// exactly one handler.
			gameData.selfChanged += OnSelfChanged;
		}

		private void OnSelfChanged(PlayerData self)
		{
			// Reads Logic.Data rather than the argument, so it uses whichever data object is
			// current at that moment.
			OnDataInited(Logic.Data);
		}

		protected override void OnDispose()
		{
			ClearRestrictions();

			_units.Clear();
			_actions.Clear();
			_mines.Clear();

			// Unsubscribes only from the current self's collection events, and is skipped when no
			// data is loaded.
			if (Logic.Data != null)
			{
				Logic.Data.self.unitsChanged -= SetUnits;
				Logic.Data.self.actionsChanged -= SetActions;
				Logic.Data.self.minesChanged -= SetMines;
			}

			ActionChanged = null;
			UnitChanged = null;
			MineChanged = null;

			base.OnDispose();
		}

		private void ClearRestrictions()
		{
			foreach (var restriction in _watchedRestrictions)
			{
				restriction.Dispose();
			}
			_watchedRestrictions.Clear();
		}

		public bool HasNewActions()
		{
			// isNew is nullable, and null counts as not new.
			return _actions.Values.Any(action => action.isNew.HasValue && action.isNew.Value);
		}

		public int GetUnitLevel(string defId)
		{
			return Logic.Queries.GetUnitResearchLevel(defId);
		}

		public int GetActionLevel(string defId)
		{
			return Logic.Queries.GetActionResearchLevel(defId);
		}

		public int GetMineLevel(string defId)
		{
			return Logic.Queries.GetMineResearchLevel(defId);
		}

		public string GetUpgradingAction()
		{
			return GetUpgradingItem(_actions);
		}

		public string GetUpgradingUnit()
		{
			return GetUpgradingItem(_units);
		}

		public string GetUpgradingMine()
		{
			return GetUpgradingItem(_mines);
		}

		public string GetUpgradingItemName()
		{
			string name = null;

			// Only one handler runs, for the first upgrading item found. The name stays null when
			// nothing is upgrading.
			GetUpgradingDef(
				(string defId, UnitDef def) => { name = def.name; },
				(string defId, ActionDef def) => { name = def.name; },
				(string defId, MapItemDef def) => { name = def.name; }
			);

			return name;
		}

		public int GetUpgradeItemDuration()
		{
			UpgradeDef upgradeDef = null;

			GetUpgradingDef(
				(string defId, UnitDef def) => { upgradeDef = def.levels[GetUnitLevel(defId)].upgrade; },
				(string defId, ActionDef def) => { upgradeDef = def.levels[GetActionLevel(defId)].upgrade; },
				(string defId, MapItemDef def) => { upgradeDef = def.levels[GetMineLevel(defId)].upgrade; }
			);

			// Returns zero when nothing is upgrading. The duration is truncated to int.
			return upgradeDef != null ? (int)upgradeDef.duration : 0;
		}

		/// <summary>
		/// Speeds up whichever research is running: a unit, else an action, else a mine. False
		/// when nothing is upgrading or the command fails.
		/// </summary>
		public bool TrySpeedUpUpgrade()
		{
			return TryDo(Logic.Commands.SpeedUpUnitUpgrade, _units)
				|| TryDo(Logic.Commands.SpeedUpActionUpgrade, _actions)
				|| TryDo(Logic.Commands.SpeedUpMineUpgrade, _mines);
		}

		public bool TryAbortUpgrade()
		{
			// Follows the same unit, action, mine order as speed-up. A category whose command
			// throws falls through to the next one.
			return TryDo(Logic.Commands.AbortUnitUpgrade, _units)
				|| TryDo(Logic.Commands.AbortActionUpgrade, _actions)
				|| TryDo(Logic.Commands.AbortMineUpgrade, _mines);
		}

		/// <summary>
		/// Called on every tick of the research timer; the shared logic refuses a research whose
		/// time has not run out, which counts as false here.
		/// </summary>
		public bool TryFinishUpgrade()
		{
			return TryDo(Logic.Commands.FinishUnitUpgrade, _units)
				|| TryDo(Logic.Commands.FinishActionUpgrade, _actions)
				|| TryDo(Logic.Commands.FinishMineUpgrade, _mines);
		}

		public List<string> GetSortedUnits()
		{
			var units = new List<string>();
			foreach (var unit in Logic.Defs.units)
			{
				// Units with hidden set to true are skipped; null or false counts as visible.
				if (unit.Value.hidden != null && unit.Value.hidden == true)
				{
					continue;
				}

				units.Add(unit.Key);
			}

			// Units without a restriction sort first. The rest sort ascending by required
			// headquarters level, for example 3 before 5. A restricted unit with no headquarters
			// value makes the comparer throw. List.Sort is unstable, so ties have no fixed order.
			units.Sort(
				(first, second) =>
				{
					var firstRestr = Logic.Defs.units[first].restriction;
					var secondRestr = Logic.Defs.units[second].restriction;
					if (firstRestr == null && secondRestr == null)
					{
						return 0;
					}

					if (firstRestr == null)
					{
						return -1;
					}

					if (secondRestr == null)
					{
						return 1;
					}

					int firstHq, secondHq;
					if (!firstRestr.HasHeadquartersRestriction(out firstHq) || !secondRestr.HasHeadquartersRestriction(out secondHq))
					{
						throw new Exception("Unit restriction must have headquarters value");
					}

					return firstHq.CompareTo(secondHq);
				});
			return units;
		}


		private void GetUpgradingDef(Action<string, UnitDef> unitsHandler, Action<string, ActionDef> actionsHandler, Action<string, MapItemDef> minesHandler)
		{
			// Returns after the first category that has an upgrading item, so at most one handler
			// is called. None is called when nothing is upgrading.
			var defId = GetUpgradingItem(_units);
			if (!string.IsNullOrEmpty(defId))
			{
				unitsHandler(defId, Logic.Defs.units[defId]);
				return;
			}
			defId = GetUpgradingItem(_actions);
			if (!string.IsNullOrEmpty(defId))
			{
				actionsHandler(defId, Logic.Defs.actions[defId]);
				return;
			}
			defId = GetUpgradingItem(_mines);
			if (!string.IsNullOrEmpty(defId))
			{
				minesHandler(defId, Logic.Defs.mapItems[defId]);
				return;
			}
		}

		/// <summary>
		/// Returns the first key in the "upgrade" state in dictionary enumeration order, or null.
		/// </summary>
		private string GetUpgradingItem(Dictionary<string, ResearchItem> items)
		{
			foreach (var item in items)
			{
				if (item.Value.stateId == UpgradeState)
				{
					return item.Key;
				}
			}
			return null;
		}

		/// <summary>
		/// The command is called with a null callback, so only its immediate return or throw is
		/// seen. Any exception is swallowed and reported as false.
		/// </summary>
		private bool TryDo(Action<string, Action> function, Dictionary<string, ResearchItem> items)
		{
			var defId = GetUpgradingItem(items);
			if (string.IsNullOrEmpty(defId))
			{
				return false;
			}

			try
			{
				function(defId, null);
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		private void SetActions(lanvetor.DispatchingDictionary<string, ResearchItem, ResearchItem> actions)
		{
			if (actions == null)
			{
				return;
			}
			// Copies the entries into a separate local dictionary, which is then kept current
			// through ItemChanged.
			_actions = new Dictionary<string, ResearchItem>(actions);
			actions.ItemChanged += OnActionLevelChanged;
		}

		private void SetUnits(lanvetor.DispatchingDictionary<string, ResearchItem, ResearchItem> units)
		{
			if (units == null)
			{
				return;
			}
			_units = new Dictionary<string, ResearchItem>(units);
			units.ItemChanged += OnUnitLevelChanged;
		}

		private void SetMines(lanvetor.DispatchingDictionary<string, ResearchItem, ResearchItem> mines)
		{
			if (mines == null)
			{
				return;
			}
			_mines = new Dictionary<string, ResearchItem>(mines);
			mines.ItemChanged += OnMineLevelChanged;
		}

		private void OnActionLevelChanged(string defId, ResearchItem action)
		{
			OnResearchItemLevelChanged(defId, action, _actions, ActionChanged);
		}

		private void OnUnitLevelChanged(string defId, ResearchItem unit)
		{
			OnResearchItemLevelChanged(defId, unit, _units, UnitChanged);
		}

		private void OnMineLevelChanged(string defId, ResearchItem mine)
		{
			OnResearchItemLevelChanged(defId, mine, _mines, MineChanged);
		}

		private void OnResearchItemLevelChanged(string defId, ResearchItem item,
			Dictionary<string, ResearchItem> items, Action<string, ResearchItem> evnt)
		{
			// The entry is added or replaced before the event fires, so listeners that query the
			// model see the new item.
			if (items.ContainsKey(defId))
			{
				items[defId] = item;
			}
			else
			{
				items.Add(defId, item);
			}

			if (evnt != null)
			{
				evnt(defId, item);
			}
		}
	}
}
