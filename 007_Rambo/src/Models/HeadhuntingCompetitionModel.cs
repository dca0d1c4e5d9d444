/*
 * Holds the horizontal scroll position of the headhunting competition view, kept between
 * MinPosition and a MaxPosition computed from clan points. ScrollToPoints sets a target, and the
 * periodic Update tick registered in OnContainerSet moves toward it at a fixed speed, snapping on
 * overshoot. Setting CompetitionScrollPosition directly cancels any target. Every real change of
 * position dispatches a PositionChangedEvent. Points are mapped to positions through the power
 * curve in ConvertToProgressPoints and then scaled by the defs' scrollMapScale.
 */
using System;
using System.Linq;
using Elravan.Common;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Models
{
    public class HeadhuntingCompetitionModel : ModelBase
    {
        /// <summary>
        /// Position units per second, since Update multiplies it by Time.deltaTime.
        /// </summary>
        private const float _scrollingSpeed = 0.8f;
        public readonly float MinPosition = 0.4f;
        
        private ITickEvent _updateTick;
        private float _competitionScrollPosition;
        /// <summary>
        /// Null means no auto-scroll is in progress.
        /// </summary>
        private float? _targetScrollPosition;

        public HeadhuntingCompetitionModel()
        {
        }

        private bool IsAutoScrolling
        {
            get { return _targetScrollPosition.HasValue; }
        }

        private float TargetScrollPosition
        {
            get { return _targetScrollPosition.GetValueOrDefault(); }
        }

        public int MaxPoints
        {
            get
            {
                // Chest points set the scale with a floor of 1000: chests at 600 and 800 give
                // 1000, and a chest at 1500 gives 1500. The length check avoids Max throwing on an
                // empty array.
                var chestsData = this.Use<IDataCenter>().HeadhuntingModel.GetChestsData();
                var first = chestsData.Length > 0 ? chestsData.Max(c => c.points) : 0;
                return Math.Max(first, 1000);
            }
        }

        public int OvergrowthPoints
        {
            get
            {
                var clan = this.Use<ISharedLogic>().Clan;
                return clan != null && clan.headhunting != null ? clan.headhunting.points : 0;
            }
        }

        public float MaxPosition
        {
            get
            {
                float maxPoints = MaxPoints;
                // The ratio is at least 1, so the map is never narrower than scrollMapScale;
                // converted clan points of 1500 against a max of 1000 widen it to 1.5 times the
                // scale, less MinPosition.
                double progressWidth = Math.Max(ConvertToProgressPoints(OvergrowthPoints) / maxPoints, 1);
                double scaledWidth = this.Use<ISharedLogic>().Defs.headhunting.scrollMapScale * progressWidth;
                return (float)scaledWidth - MinPosition;
            }
        }

        private void Update()
        {
            if (!IsAutoScrolling)
            {
                return;
            }

            // Reaching the target is found by a change of sign: once a step would cross it, the
            // position snaps there, and the setter used for this also ends the auto-scroll.
            float direction = Math.Sign(TargetScrollPosition - CompetitionScrollPosition);
            var newPosition = CompetitionScrollPosition + _scrollingSpeed * Time.deltaTime*direction;
            var newDirection = Math.Sign(TargetScrollPosition - newPosition);
            if (direction != newDirection) // Target reached
            {
                CompetitionScrollPosition = TargetScrollPosition;
                return;
            }

            SetCompetitionScrollPosition(newPosition);
        }

        private void SetCompetitionScrollPosition(float position)
        {
            var newPosition = ClampInBound(position);
            // Skips both the store and the event when clamping leaves the value unchanged.
            if (newPosition.Equals(_competitionScrollPosition))
            {
                return;
            }

            _competitionScrollPosition = newPosition;
            // The event carries the clamped position, matching the stored value.
            this.Use<IEventDispatcher>().Dispatch(new PositionChangedEvent(newPosition));
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // Update runs off this periodical global tick, which OnDispose releases.
            _updateTick = this.Use<ITickingService>().Global.AddPeriodical(0, false, Update);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            DisposeUpdateTick();
        }

        private void DisposeUpdateTick()
        {
            if (_updateTick == null) return;
            _updateTick.Dispose();
            _updateTick = null;
        }

        public double ConvertToProgressPoints(int points)
        {
            var maxPoints = MaxPoints;
            if (maxPoints <= 0f)
            {
                return points;
            }

            // progress^(1/progressRatio) scaled back by MaxPoints; with ratio 2 and max 1000, 250
            // points gives sqrt(0.25) * 1000 = 500. Points above the max give progress above 1.
            float progress = points / (float)maxPoints;
            var progressRatio = (float)this.Use<ISharedLogic>().Defs.headhunting.progressRatio;
            float progressPower = 1f / progressRatio;
            return Math.Pow(progress, progressPower) * maxPoints;
        }

        public void ScrollToPoints(int points)
        {
            _targetScrollPosition = PointsToScrollPosition(points);
        }

        private float PointsToScrollPosition(int points)
        {
            double scrollMapScale = this.Use<ISharedLogic>().Defs.headhunting.scrollMapScale;
            // Converted points as a fraction of MaxPoints, times scrollMapScale, then clamped to
            // the scroll range.
            float focusPosition = (float)(ConvertToProgressPoints(points) / MaxPoints * scrollMapScale);
            return ClampInBound(focusPosition);
        }

        /// <summary>
        /// The default tolerance demands an almost exact match with the clamped focus position.
        /// </summary>
        public bool PointsIsFocused(int points, float tolerance = float.Epsilon)
        {
            float focusPosition = PointsToScrollPosition(points);
            return Math.Abs(CompetitionScrollPosition - focusPosition) < tolerance;
        }

        public float CompetitionScrollPosition
        {
            get { return _competitionScrollPosition; }
            // A manual set cancels any running auto-scroll before the position is applied.
            set
            {
                _targetScrollPosition = null;
                SetCompetitionScrollPosition(value);
            }
        }

        /// <summary>
        /// MaxPosition is recomputed from current data on each call, and the lower bound is tested
        /// first.
        /// </summary>
        public float ClampInBound(float val)
        {
            if (val < MinPosition)
            {
                return MinPosition;
            }

            if (val > MaxPosition)
            {
                return MaxPosition;
            }

            return val;
        }
    }

    /// <summary>
    /// Dispatched with the clamped position whenever the stored scroll position actually changes.
    /// </summary>
    public class PositionChangedEvent : IEvent
    {
        public PositionChangedEvent(float position)
        {
            Position = position;
        }

        public float Position { get; private set; }
    }
}
