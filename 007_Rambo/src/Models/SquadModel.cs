/*
 * Mirrors one squad's game data as flat properties (unit def id, count, training count, hero id)
 * and reports each change through a single owner callback. The constructor copies the current
 * values and subscribes to the squad's events. Unit count and training count changes come from the
 * nested SquadUnits object, which SetUnits subscribes to. Dispose detaches the squad-level
 * handlers and clears the callback and the TrainingGroundLevelChanged event.
 */
using System;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
	public class SquadModel : IDisposable
	{
		internal readonly int Id;

		public SquadModel(HeroesModel heroes, Squad squad, int id, Action<SquadModel> onChange = null)
		{
			_heroes = heroes;
			Id = id;
			_onChange = onChange;
			Squad = squad;
			SetUnits(squad.units);
			heroId = squad.heroId;
			squad.unitsChanged += OnUnitsChanged;
			squad.heroIdChanged += OnHeroChanged;
			squad.trainingGroundLevelChanged += OnTrainingGroundLevelChanged;
		}

		public event Action TrainingGroundLevelChanged;

		public Squad Squad { get; private set; }

		public string defId { get; private set; }
		public int count { get; private set; }
		public int? trainingCount { get; private set; }
		public int? heroId;
		void OnUnitsChanged(SquadUnits value)
		{
			SetUnits(value);
			if (_onChange != null)
			{
				_onChange(this);
			}
		}

		void OnHeroChanged(int? _heroId)
		{
			heroId = _heroId;
			if (_onChange != null)
			{
				_onChange(this);
			}
		}

		void OnUnitTrainingCountChanged(int? value)
		{
			trainingCount = value;
			if (_onChange != null)
			{
				_onChange(this);
			}
		}

		void OnUnitCountChanged(int value)
		{
			count = value;
			if (_onChange != null)
			{
				_onChange(this);
			}
		}

		/// <summary>
		/// The level value is dropped, so listeners only learn that the training ground level
		/// changed.
		/// </summary>
		void OnTrainingGroundLevelChanged(int level)
		{
			if (TrainingGroundLevelChanged != null)
			{
				TrainingGroundLevelChanged();
			}
		}

		/// <summary>
		/// With null units the squad holds nothing: def id is null, count is 0 and training count
		/// is null, so IsEmpty then depends only on the hero.
		/// </summary>
		public void SetUnits(SquadUnits units)
		{
			if (units != null)
			{
				defId = units.defId;
				count = units.count;
				trainingCount = units.trainingCount;
				units.countChanged += OnUnitCountChanged;

				units.trainingCountChanged += OnUnitTrainingCountChanged;
			}
			else
			{
				defId = null;
				count = 0;
				trainingCount = null;
			}
		}

		/// <summary>
		/// A squad counts as not empty if it has a defined unit type with a positive count, or a
		/// hero who is not dead. For example, a set defId with count 0 and a dead hero gives true.
		/// </summary>
		public bool IsEmpty()
		{
			if (defId != null && count > 0)
			{
				return false;
			}

			if (heroId.HasValue)
			{
				var hero = _heroes.Heroes[heroId.Value];
				if (!hero.Dead)
				{
					return false;
				}
			}

			return true;
		}

		public void Dispose()
		{
			// The callback and event are cleared first, so this model stops reporting to its owner
			// before the squad handlers are removed.
			_onChange = null;
			TrainingGroundLevelChanged = null;
			Squad.unitsChanged -= OnUnitsChanged;
			Squad.heroIdChanged -= OnHeroChanged;
			Squad.trainingGroundLevelChanged -= OnTrainingGroundLevelChanged;
		}

		private Action<SquadModel> _onChange;
		private HeroesModel _heroes;
	}
}
