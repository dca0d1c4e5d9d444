/*
 * Models the clan club map item, whose ticking strategy switches to a perk research timer while
 * the clan has a perk grade research in progress. It subscribes to the clan's research changes
 * only when a clan exists, and removes that subscription on Dispose. On each change it installs
 * the research strategy or returns to the normal ticking strategy, and then raises
 * OnResearchStateChanged.
 */
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Elravan.Common;
using Elravan.Rambo.Resources;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using UnityEngine;

namespace Rambo.Models.ClanBase
{
	public class ClanClubModel : MapItemModel<ClanClubDef, ClanClubLevelDef>
	{
		#region Public members

		public bool IsInResearchState => _sharedLogic.Clan.perkGradeResearch != null;

		public event Action OnResearchStateChanged;

		#endregion //Public members

		#region Constructors

		public ClanClubModel(MapItem item, ClanClubDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
			// Without a clan nothing is subscribed and no research strategy is set up.
			if (_sharedLogic.Clan == null)
			{
				return;
			}

			_sharedLogic.Clan.perkGradeResearchChanged += OnPerkGradeResearchChanged;
			InitResearchStrategy(_sharedLogic.Clan.perkGradeResearch);
		}

		#endregion //Constructors

		#region Overrides

		public override void Dispose()
		{
			base.Dispose();

			if (_sharedLogic.Clan != null)
			{
				_sharedLogic.Clan.perkGradeResearchChanged -= OnPerkGradeResearchChanged;
			}
		}
		#endregion //Overrides
		
		#region Private members

		private void OnPerkGradeResearchChanged(PerkGradeResearch perkGradeResearch)
		{
			// The state is read again from the clan rather than from the argument.
			if (IsInResearchState)
			{
				InitResearchStrategy(perkGradeResearch);
			}
			else
			{
				InitTickingStrategy(false);
			}
			
			OnResearchStateChanged?.Invoke();
		}

		/// <summary>
		/// Does nothing for a null research. The research time comes from the perk grade definition
		/// and is cast to long, dropping any fraction. When that time is zero or less, the current
		/// strategy is kept.
		/// </summary>
		private void InitResearchStrategy(PerkGradeResearch perkGradeResearch)
		{
			if (perkGradeResearch == null)
			{
				return;
			}
			
			var def = _sharedLogic.Queries.GetClanPerkGrade(perkGradeResearch.treeId, perkGradeResearch.packId, perkGradeResearch.gradeIndex);
			var time = def.researchTime;
		
			if (time > 0)
			{
				// The old strategy is disposed before it is replaced.
				DisposeTickingStateStrategy(ref _tickingStateStrategy);
				_tickingStateStrategy = new PerkResearchStrategy(this, _sharedLogic, _dataCenter, _tickScheduler, (long)time);
			}
		}

		#endregion //Privte members
	}
}
