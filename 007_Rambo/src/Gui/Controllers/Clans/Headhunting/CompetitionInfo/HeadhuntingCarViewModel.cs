/*
 * Positions a car view model along the competition track using data from its parent element. It
 * finds the parent element lazily and caches it, reading points and relative progress from it. It
 * recomputes progress and focus whenever a PositionChangedEvent arrives or the points change.
 */
using Rambo.Models;
using Rambo.Services.ModelServices.Events;
using System;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
    public class HeadhuntingCarViewModel : HeadhuntingMovableViewModel
    {
        private HeadhuntingCompetitionElementViewModel _elementViewModel = null;

        private const float _focusDeviation = 0.01f;

        private HeadhuntingCompetitionElementViewModel ElementViewModel
        {
            get
            {
                // The parent search runs on the first read only; later reads reuse the cached
                // element.
                return _elementViewModel ?? (_elementViewModel = FindParent<HeadhuntingCompetitionElementViewModel>());
            }
        }

        public int Points => ElementViewModel.Points;

        public HeadhuntingCarViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Use<IEventDispatcher>().Subscribe<PositionChangedEvent>(this, (PositionChangedEvent e) => { this.CalculatePosition(); });
        }

        public bool IsFocused
        {
            get
            {
                var competition = Use<Rambo.Services.ModelServices.IDataCenter>().HeadhuntingModel.Competition;
                // The competition model decides focus for these points, with a tolerance of 0.01.
                return competition.PointsIsFocused(Points, _focusDeviation);
            }
        }

        private void CalculatePosition()
        {
            Progress = ElementViewModel.RelativeProgress;
            PropertyChanged(() => IsFocused);
        }

        public void ScrollToCar()
        {
            Use<Rambo.Services.ModelServices.IDataCenter>().HeadhuntingModel.Competition.ScrollToPoints(Points);
        }

        /// <summary>
        /// Points is raised before the position is recalculated, so the text and the new progress
        /// update in the same call.
        /// </summary>
        public void OnPointsChanged()
        {
            PropertyChanged(() => Points);
            CalculatePosition();
        }
    }
}
