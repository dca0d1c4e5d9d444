/*
 * Editable holding area for one squad: an optional hero plus one unit type with a count, where
 * each change raises HeroChanged or UnitsChanged. Once the container is set, it listens for hero
 * changes and drops its hero when the player no longer owns that hero. Unit counts default to the
 * squad's capacity for that unit type, taken from SquadsModel.
 */
using System;
using Rambo.Common;
using Rambo.Models;
using Rambo.Services.ModelServices;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
	public class SquadBuffer : ContainerDependent
	{
		public SquadBuffer(int squadId)
		{
			SquadId = squadId;
		}
		
		public int SquadId { get; private set; }
		public int? HeroId { get; private set; }
		public string UnitDefId { get; private set; }
		public int UnitsCount { get; private set; }

		public bool IsEmpty => !HasHero && !HasUnits;
		public bool HasHero => HeroId.HasValue;
		public bool HasUnits => UnitDefId != null && UnitsCount > 0;
		
		public event Action<SquadBuffer> HeroChanged;
		public event Action<SquadBuffer> UnitsChanged;
		
		private HeroesModel HeroesModel => Container.Use<IDataCenter>().HeroesModel;

		public override void OnContainerSet()
		{
			base.OnContainerSet();
			HeroesModel.OnHeroesChanged += OnHeroesChanged;
		}

		private void OnHeroesChanged()
		{
			TryRemoveMissingHero();
		}

		private void TryRemoveMissingHero()
		{
			if (!HasHero)
				return;
			var hero = HeroesModel.GetOwnHero(HeroId);
			if (hero == null)
				SetHero(null);
		}

		private int GetUnitCapacity(string unitDefId)
		{
			if (unitDefId == null)
				return 0;
			var squadsModel = Container.Use<IDataCenter>().SquadsModel;
			return squadsModel.GetUnitCapacity(SquadId, unitDefId);
		}
		
		public void Clear()
		{
			SetHero(null);
			SetUnits(null);
		}
		
		/// <summary>
		/// Setting the same hero again, or null over null, does nothing, so no event fires.
		/// </summary>
		public void SetHero(int? heroId)
		{
			if (heroId == HeroId && heroId.HasValue == HeroId.HasValue)
				return;
			
			HeroId = heroId;
			HeroChanged?.Invoke(this);
		}
		
		/// <summary>
		/// Without an explicit count the squad capacity is used, and a null unit id gives a count
		/// of 0; an unchanged id and count raise nothing.
		/// </summary>
		public void SetUnits(string unitDefId, int? unitsCount = null)
		{
			int count = unitsCount ?? GetUnitCapacity(unitDefId);
			if (unitDefId == UnitDefId && UnitsCount == count)
				return;
			
			UnitDefId = unitDefId;
			UnitsCount = count;
			UnitsChanged?.Invoke(this);
		}

		/// <summary>
		/// Only the fields the template sets are applied, so a template without a hero keeps the
		/// current one.
		/// </summary>
		public void Apply(SquadTemplate template)
		{
			if (template.heroId.HasValue)
				SetHero(template.heroId);
			if (template.unitDefId != null)
				SetUnits(template.unitDefId);
		}
		
		/// <summary>
		/// Changes the count without raising UnitsChanged.
		/// </summary>
		public void SetMaxUnitsCount()
		{
			UnitsCount = GetUnitCapacity(UnitDefId);
		}

	}
}
