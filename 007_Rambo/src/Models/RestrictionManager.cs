/*
 * Checks restriction definitions against player level, building levels, clan headquarters and clan
 * level, and global-map cells. A watched restriction returns an entry that fires Satisfied once
 * when a later player-level or headquarters-level change makes it pass, then removes itself.
 * Disposing an entry removes it without firing. Disposing the manager unsubscribes from both
 * models and disposes all remaining entries.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Extension;
using Rambo.GlobalMap;
using lanvetor.rambo.defData;

namespace Rambo.Models
{
	public class RestrictionManager : IDisposable
	{
		/// <summary>
		/// Keeps a reference to its owning list so Dispose can unlink itself. Clearing Satisfied on
		/// dispose releases the handlers.
		/// </summary>
		private class RestrictionEntry : IRestrictionEntry
		{
			public readonly RestrictionsDef Def;
			private readonly LinkedList<RestrictionEntry> _container;

			public event Action Satisfied;

			public RestrictionEntry(RestrictionsDef def, LinkedList<RestrictionEntry> container)
			{
				Def = def;
				_container = container;
			}

			public void DispatchSatisfied()
			{
				Satisfied?.Invoke();
			}

			public void Dispose()
			{
				Satisfied = null;
				_container.Remove(this);
			}
		}

		private readonly PlayerModel _playerModel;
		private readonly MapModel _mapModel;
		private readonly ClanManager _clanManager;
		private readonly GlobalMapModel _globalMapModel;

		private readonly LinkedList<RestrictionEntry> _entries = new LinkedList<RestrictionEntry>();

		public RestrictionManager(PlayerModel playerModel, MapModel mapModel, GlobalMapModel globalMapModel, ClanManager clanManager)
		{
			_globalMapModel = globalMapModel;
			_playerModel = playerModel;
			_mapModel = mapModel;
			_clanManager = clanManager;

			_playerModel.LevelChanged += OnPlayerLevelChanged;
			_mapModel.HeadquartersLevelChanged += OnHeadquartersLevelChanged;
		}

		/// <summary>
		/// A null restriction always passes. Checks run in order and stop at the first failure.
		/// </summary>
		public bool IsRestrictionSatisfied(RestrictionsDef restriction)
		{
			if (restriction == null)
			{
				return true;
			}
			return CheckPlayerLevel(restriction) && CheckBuildingsLevel(restriction) && CheckOpenCell(restriction) && CheckCaptureCell(restriction) && CheckClanLevel(restriction);
		}

		/// <summary>
		/// Unlike the other overload, this one runs every check so the flags name all failing
		/// parts; for example, a low player level and a closed cell give PlayerLevel | OpenCell.
		/// </summary>
		public bool IsRestrictionSatisfied(RestrictionsDef restriction, out RestrictionFlags unsatisfied)
		{
			unsatisfied = RestrictionFlags.None;

			if (restriction == null)
			{
				return true;
			}

			if (!CheckPlayerLevel(restriction))
			{
				unsatisfied |= RestrictionFlags.PlayerLevel;
			}

			if (!CheckBuildingsLevel(restriction))
			{
				unsatisfied |= RestrictionFlags.BuildingsLevel;
			}

			if (!CheckOpenCell(restriction))
			{
				unsatisfied |= RestrictionFlags.OpenCell;
			}

			if (!CheckCaptureCell(restriction))
			{
				unsatisfied |= RestrictionFlags.CaptureCell;
			}

			if (!CheckClanLevel(restriction))
			{
				unsatisfied |= RestrictionFlags.ClanLevel;
			}

			return unsatisfied == RestrictionFlags.None;
		}

		private bool CheckPlayerLevel(RestrictionsDef restriction)
		{
			return !restriction.IsRestrictedWithPlayerLevel(_playerModel.Level);
		}

		private bool CheckBuildingsLevel(RestrictionsDef restriction)
		{
			if (restriction.mapItems != null)
			{
				// The clan headquarters key is compared with the clan's headquarters level instead
				// of the player's buildings, and the loop below skips it.
				var csHqName = "clanHeadquarters";
				int csHqValue;
				if (restriction.HasClanHeadquartersRestriction(out csHqValue))
				{
					var currentCsHqLevel = _clanManager.ClanHeadquartersLevel;
					if (currentCsHqLevel < csHqValue)
					{
						return false;
					}
				}

				// Fails at the first building below its required level.
				foreach (var mapItem in restriction.mapItems)
				{
					if (mapItem.Key != csHqName && _playerModel.GetMapItemLevel(mapItem.Key) < mapItem.Value)
					{
						return false;
					}
				}
			}

			return true;
		}

		private bool CheckOpenCell(RestrictionsDef restriction)
		{
			if (restriction != null && restriction.openCell != null && !_globalMapModel.IsCellOpen(restriction.openCell.id))
			{
				return false;
			}
			return true;
		}
		
		private bool CheckCaptureCell(RestrictionsDef restriction)
		{
			if (restriction != null && restriction.captureCell != null)
			{
				if (!_globalMapModel.IsCellOpen(restriction.captureCell.id))
				{
					return false;
				}

				// The cell must be open and must have been taken over at least once.
				if (!_globalMapModel.GetOpenCell(restriction.captureCell.id).IsEverTakeover)
				{
					return false;
				}
			}
			return true;
		}

		private bool CheckClanLevel(RestrictionsDef restriction)
		{
			return !restriction.IsRestrictedWithClanLevel(_clanManager.GetCurrentLevel());
		}

		public IRestrictionEntry WatchRestriction(RestrictionsDef restriction)
		{
			var entry = new RestrictionEntry(restriction, _entries);
			_entries.AddLast(entry);
			return entry;
		}

		public void Dispose()
		{
			_playerModel.LevelChanged -= OnPlayerLevelChanged;
			_mapModel.HeadquartersLevelChanged -= OnHeadquartersLevelChanged;

			// Iterates over a copy because each entry's Dispose removes it from _entries.
			foreach (var entry in new List<RestrictionEntry>(_entries))
			{
				entry.Dispose();
			}
			_entries.Clear();
		}

		private void CheckEntries()
		{
			var current = _entries.First;
			while (current != null)
			{
				// Next is saved before dispatching, since Dispose unlinks the current node.
				var next = current.Next;
				var entry = current.Value;
				if (IsRestrictionSatisfied(entry.Def))
				{
					// A satisfied entry fires once and is then removed, so it cannot fire again.
					entry.DispatchSatisfied();
					entry.Dispose();
				}

				current = next;
			}
		}

		private void OnPlayerLevelChanged(int level)
		{
			CheckEntries();
		}

		private void OnHeadquartersLevelChanged(int level)
		{
			CheckEntries();
		}
	}
}
