/*
 * Feeds the competition panel with rival clan ids, a display state, reward availability and
 * horizontal scroll handling, all read from the headhunting model. Model events and a
 * group-points-loaded event raise property change notifications. A refresh made while no group
 * points are cached marks the panel as loading until the points arrive. The state is chosen in a
 * fixed priority: loading, then no members while active, then matching or coming.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rambo.Models;
using Rambo.Models.Headhunting;
using UnityEngine;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using lanvetor.rambo.clanData;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
	public class HeadhuntingCompetitionInfoViewModel : ViewModelBase
	{
		private HeadhuntingModel Model => Use<IDataCenter>().HeadhuntingModel;

		public IEnumerable<string> RivalClans
		{
			get
			{
				var userClanId = Use<ISharedLogic>().Clan.id;
				// Leaves out the user's own clan, which the view shows separately; the query
				// reruns on each enumeration.
				return Model.GetClansGroup().Where(id => id != userClanId);
			}
		}

		public bool IsFinalRewardAvailable => Model.IsFinalRewardAvailable();

		public bool IsMatching => Model.CanInitGroup();

		#region states 

		private bool _isRivalsDataUpdating;

		public bool IsRivalsDataUpdating
		{
			get => _isRivalsDataUpdating;
			private set
			{
				if (_isRivalsDataUpdating == value)
					return;
				_isRivalsDataUpdating = value;
				PropertyChanged(() => IsRivalsDataUpdating);
				// A change in the flag recomputes the state, so clearing it moves the display off
				// Loading.
				UpdateCompetitionState();
			}
		}

		private HeadhuntingCompetitionState _competitionState;

		public HeadhuntingCompetitionState CompetitionState
		{
			get => _competitionState;
			private set
			{
				if (_competitionState == value)
					return;
				_competitionState = value;
				PropertyChanged(() => CompetitionState);
			}
		}
		#endregion

		#region movement

		public bool Move(float delta)
		{
			var clanData = Use<ISharedLogic>().Clan;
			if (!Model.HasStartTime(clanData))
			{
				return false;
			}
			// Returns true only if the stored position differs after adding delta; for example,
			// 0.5 plus 0.25 gives 0.75 and true, while a zero delta gives false.
			var lastPos = Model.Competition.CompetitionScrollPosition;
			Model.Competition.CompetitionScrollPosition += delta;
			return Math.Abs(lastPos - Model.Competition.CompetitionScrollPosition) > float.Epsilon;
		}
		#endregion

		public HeadhuntingCompetitionInfoViewModel(IViewModelFactory factory) : base(factory)
		{

		}

		public override void OnContainerSet()
		{
			// The scroll position restarts at zero each time the container is set.
			Model.Competition.CompetitionScrollPosition = 0;
			Model.PointsChanged += OnPointsChanged;
			Model.RivalGroupIdChanged += OnRivalGroupIdChanged;
			Model.EventPeriodChanged += OnEventPeriodChanded;
			Model.ResultChanged += OnResultChanged;

			Use<IEventDispatcher>().Subscribe<HeadhuntingGroupPointsLoaded>(this, OnGroupPointsLoaded);

			// The state is computed before the refresh; if the refresh sets the loading flag, its
			// setter switches the state to Loading.
			UpdateCompetitionState();
			UpdateRivalsData();
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			Model.PointsChanged -= OnPointsChanged;
			Model.RivalGroupIdChanged -= OnRivalGroupIdChanged;
			Model.EventPeriodChanged -= OnEventPeriodChanded;
			Model.ResultChanged -= OnResultChanged;
		}

		private void OnPointsChanged(int points)
		{
			UpdateRivalsData();
		}

		private void OnRivalGroupIdChanged(string groupId)
		{
			UpdateRivalsData();
		}

		private void OnEventPeriodChanded()
		{
			PropertyChanged(() => IsMatching);
			UpdateCompetitionState();
		}

		private void OnGroupPointsLoaded(HeadhuntingGroupPointsLoaded evt)
		{
			PropertyChanged(() => RivalClans);
			// Clearing the flag recomputes the state away from Loading.
			IsRivalsDataUpdating = false;
		}

		private void OnResultChanged(ClanHeadhuntingResult clanHeadhuntingResult)
		{
			PropertyChanged(() => IsFinalRewardAvailable);
		}

		public void UpdateRivalsData()
		{
			var clan = Use<ISharedLogic>().Clan;
			// With no clan, no headhunting data or no rival group, nothing is requested and the
			// loading flag stays as it is.
			if (clan == null || clan.headhunting == null || clan.headhunting.rivalGroupId == null)
			{
				return;
			}
			// Loading shows only when no points are cached; a refresh with cached points keeps the
			// current display.
			if (Model.GroupPoints.Count == 0)
			{
				IsRivalsDataUpdating = true;
			}
			Model.UpdateRivalsData();
		}

		#region competition info states 
		private void UpdateCompetitionState()
		{
			if (IsRivalsDataUpdating)
			{
				CompetitionState = HeadhuntingCompetitionState.Loading;
				return;
			}
			if (Model.IsActive(Logic.Clan) && Model.IsMembersAbsent())
			{
				CompetitionState = HeadhuntingCompetitionState.NoMembers;
				return;
			}
			CompetitionState = IsMatching ? HeadhuntingCompetitionState.Matching : HeadhuntingCompetitionState.Comming;
		}
		#endregion
	}
}
