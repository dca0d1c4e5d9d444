/*
 * View model for one competition map entry, placing a clan's points, chests and background within
 * a window of the scrolling map. CalculatePosition derives that window from the scroll position
 * and map scale and raises change notifications for Progress, BackgroundProgress and
 * MilestonesCount; it runs when the container is set, on chest changes and on every
 * PositionChangedEvent. Positions are relative to the window: 0 at its left edge, 1 at its right.
 * The view hands its milestone view models to SetMilestonesViewModels, which keeps widgets already
 * showing a chest in view and reassigns the rest. Subclasses supply Points, Place and the logo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using lanvetor;
using lanvetor.rambo.defData;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
	public abstract class HeadhuntingCompetitionElementViewModel : ViewModelBase
	{
		/// <summary>
		/// Fraction of the window width added on each side: chests this far outside still count as
		/// visible, and relative progress is capped at 1.1.
		/// </summary>
		private const float _overlappingRange     = 0.1f;
		/// <summary>
		/// Scales the window-dependent value that drives the background's horizontal UV offset.
		/// </summary>
		private const float _backgroundMultiplier = -0.5f;
		private const string _backgroundImage     = "background_city";

		public abstract int    Points   { get; }
		public abstract int    Place    { get; }

		public abstract ClanLogoData CurrentClanLogoData { get; }

		/// <summary>
		/// Notifications raised together every time the window is recalculated.
		/// </summary>
		private readonly List<Expression<Func<object>>> _positionChanged;

		/// <summary>
		/// Scratch lists reused on each call: chests in view that no widget shows yet, and widgets
		/// whose points match no chest in view.
		/// </summary>
		private readonly List<ClanHeadhuntingChestDef> _updatedChests;
		private readonly List<MilestoneViewModel>      _updatedVms;

		/// <summary>
		/// GetCurrentChests returns this field itself, so its contents are replaced on the next
		/// call.
		/// </summary>
		private readonly List<ClanHeadhuntingChestDef> _currentChests;
		
		private Bounds _currentBounds;

		protected HeadhuntingCompetitionElementViewModel(IViewModelFactory factory)
			: base(factory)
		{
			_positionChanged = new List<Expression<Func<object>>>();
			_updatedChests   = new List<ClanHeadhuntingChestDef>();
			_updatedVms      = new List<MilestoneViewModel>();
			_currentChests   = new List<ClanHeadhuntingChestDef>();
			_positionChanged.Add(() => Progress);
			_positionChanged.Add(() => BackgroundProgress);
			_positionChanged.Add(() => MilestonesCount);
		}

		public float Progress => GetRelativeProgress(Points);

		/// <summary>
		/// The point-zero input is fixed, so this value changes only as the window moves.
		/// </summary>
		public float BackgroundProgress => GetRelativeProgress(0) * _backgroundMultiplier;
		public virtual string BackgroundImage => _backgroundImage;
		public float RelativeProgress => GetRelativeProgress(Points);
		/// <summary>
		/// The place badge is shown once any group points are loaded.
		/// </summary>
		public bool PlaceIsVisible => Use<IDataCenter>().HeadhuntingModel.GroupPoints.Count > 0;

		public int MilestonesCount
		{
			get
			{
				// Depends on _currentBounds, so it is meaningful only after CalculatePosition has
				// run.
				return Use<IDataCenter>().HeadhuntingModel.GetChestsData().Where(CheckChestInBounds).Count();
			}
		}
		
		protected Rambo.Models.HeadhuntingCompetitionModel Model => Use<IDataCenter>().HeadhuntingModel.Competition;

		/// <summary>
		/// Window width in progress points; zero or less makes GetRelativeProgress return 0.
		/// </summary>
		private float PointsPerScreen => _currentBounds.Max - _currentBounds.Min;

		public override void OnContainerSet()
		{
			base.OnContainerSet();
			Use<IDataCenter>().HeadhuntingModel.ChestsChanged += OnChestsChanged;
			Use<IEventDispatcher>().Subscribe<HeadhuntingGroupPointsLoaded>(this, OnGroupPointsLoaded);
			Use<IEventDispatcher>().Subscribe<PositionChangedEvent>(this, e => { CalculatePosition();});
			// Computes the window immediately so the first binding reads use real bounds.
			CalculatePosition();
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			Use<IDataCenter>().HeadhuntingModel.ChestsChanged -= OnChestsChanged;
		}

		private void OnChestsChanged(DispatchingDictionary<int, ClanHeadhuntingChestDef, ClanHeadhuntingChestDef> clanHeadhuntingChestDefs)
		{
			CalculatePosition();
		}

		private void OnGroupPointsLoaded(HeadhuntingGroupPointsLoaded evt)
		{
			PropertyChanged(() => Place);
			PropertyChanged(() => PlaceIsVisible);
			RefreshProgress();
		}
		
		private void CalculatePosition()
		{
			// Worked example: scrollMapScale 2 and MaxPoints 1000 give mapWidth 500; at scroll
			// position 1.0 the window is (0.4*500, 1.5*500) = 200 to 750, reaching 0.6 map widths
			// behind the position and 0.5 ahead, with the int casts truncating.
			var screenWidth = Use<ISharedLogic>().Defs.headhunting.scrollMapScale;
			var mapWidth    = Model.MaxPoints / screenWidth;
			var min         = (int) ((Model.CompetitionScrollPosition - 0.6f) * mapWidth);
			var max         = (int) ((Model.CompetitionScrollPosition + 0.5f) * mapWidth);
			_currentBounds = new Bounds(min, max);
			int i = -1;
			while (++i < _positionChanged.Count)
			{
				PropertyChanged(_positionChanged[i]);
			}
		}
		
		/// <summary>
		/// Example: widgets with points 10, 30, 50 and chests in view at 30 and 70 leave the widget
		/// at 30 unchanged; the widget at 10 takes chest 70 and the one at 50 gets -1.
		/// </summary>
		public void SetMilestonesViewModels(MilestoneViewModel[] vms)
		{
			_updatedChests.Clear();
			_updatedVms.Clear();
			var currentChests = GetCurrentChests();
			FillUpdatedLists(vms, currentChests);
			for (int i = 0; i < _updatedVms.Count; i++)
			{
				if (_updatedChests.Count > i)
				{
					_updatedVms[i].Points = _updatedChests[i].points;
				}
				else
				{
					_updatedVms[i].Points = -1;
				}
			}

			int k = -1;
			while (++k < vms.Length)
			{
				// Every widget is recomputed, kept ones included, since the window may have moved;
				// -1 gives progress 0.
				vms[k].Progress = vms[k].Points > -1 ? GetRelativeProgress(vms[k].Points) : 0f;
			}
		}

		private List<ClanHeadhuntingChestDef> GetCurrentChests()
		{
			_currentChests.Clear();
			var chests = Use<IDataCenter>().HeadhuntingModel.GetChestsData();
			int i = -1;
			while (++i < chests.Length)
			{
				if (CheckChestInBounds(chests[i]))
				{
					_currentChests.Add(chests[i]);
				}
			}

			return _currentChests;
		}
		
		/// <summary>
		/// Matching is by points only and stops at the first equal widget, so two chests with the
		/// same points both match that one widget and neither is added to the leftovers.
		/// </summary>
		private void FillUpdatedLists(MilestoneViewModel[] vms, List<ClanHeadhuntingChestDef> chests)
		{
			_updatedChests.Clear();
			_updatedVms.Clear();
			var hasVm = new bool[vms.Length];
			int i = -1;
			while (++i < chests.Count)
			{
				bool found = false;
				int j = -1;
				while (++j < vms.Length)
				{
					if (vms[j].Points == chests[i].points)
					{
						found      = true;
						hasVm[j]   = true;
						break;
					}
				}

				if (!found)
				{
					_updatedChests.Add(chests[i]);
				}
			}

			int k = -1;
			while (++k < vms.Length)
			{
				if (!hasVm[k])
				{
					_updatedVms.Add(vms[k]);
				}
			}
		}
		
		protected void OnPointsChanged(int points)
		{
			RefreshProgress();
		}

		private bool CheckChestInBounds(ClanHeadhuntingChestDef chest)
		{
			// Example: bounds 200 to 750 give width 550 and margin 55, so converted points from
			// 145 to 805 count as in view.
			float cp = (float)Model.ConvertToProgressPoints(chest.points);
			return (cp >= _currentBounds.Min - _overlappingRange * PointsPerScreen) &&
			       (cp <= _currentBounds.Max + _overlappingRange * PointsPerScreen);
		}
		
		private float GetRelativeProgress(int points)
		{
			// Guards the division below, e.g. with default bounds (0, 0) before CalculatePosition
			// runs.
			if (PointsPerScreen <= 0f)
			{
				return 0f;
			}

			// There is no lower cap: with bounds 200 to 750, converted 475 gives 0.5, 100 gives
			// about -0.18, and 900 gives 1.27, capped at 1.1.
			points = (int) Model.ConvertToProgressPoints(points);
			return Math.Min((points - _currentBounds.Min) / PointsPerScreen, 1f + _overlappingRange);
		}
		
		public void RefreshProgress()
		{
			PropertyChanged(() => Points);
			PropertyChanged(() => Progress);
			// Car view models among the children are told about the point change too.
			Children.OfType<HeadhuntingCarViewModel>().ForEach(vm => vm.OnPointsChanged());
		}

		/// <summary>
		/// A plain integer pair; its default (0, 0) counts as zero width in GetRelativeProgress.
		/// </summary>
		public struct Bounds
		{
			public int Min;
			public int Max;

			public Bounds(int min, int max)
			{
				Min = min;
				Max = max;
			}
		}
	}
}
