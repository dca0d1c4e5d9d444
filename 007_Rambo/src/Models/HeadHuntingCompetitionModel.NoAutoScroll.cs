/*
 * Works out the scroll bounds of the competition progress view from chest points and the clan's
 * points, and stores a clamped scroll position. Points become progress through a power curve set
 * by progressRatio. MaxPosition grows when the clan's progress passes the top chest. Setting the
 * position dispatches PositionChangedEvent only when the clamped value changes.
 */
using System;
using System.Linq;
using Elravan.SharedLogic;
using Rambo.Services.ModelServices.Events;
using Rambo.ServcieContainer;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models {
    public class HeadHuntingCompetitionModel : ModelBase
    {
        /// <summary>
        /// Floor for MaxPoints when the chests have few or no points.
        /// </summary>
        private const int _minPoints = 100;
        
        private float _competitionScrollPosition;
        public readonly float MinPosition = 0.4f;

        public HeadHuntingCompetitionModel()
        {
        }

        public int MaxChestPoints {
            get {
                var chests = Use<Services.ModelServices.IDataCenter>().ClanHeadhantingModel.GetChestsData();
                // No chests gives 0, which makes ConvertToProgressPoints return points unchanged
                // and MaxPosition use a factor of 1.
                return chests.Length > 0 ? chests.Max(c => c.points) : 0;
            }
        }

        public int MaxPoints {
            get {
                return Mathf.Max(MaxChestPoints, _minPoints);
            }
        }
        
        public int OvergrowthPoints {
            get {
                var clan = Use<ISharedLogic>().Clan;
                return clan != null && clan.clanHeadhunting != null ? clan.clanHeadhunting.points : 0;
            }
        }

        public float MaxPosition {
            get {
                var maxChestValue = MaxChestPoints;
                // The factor is at least 1: with a top chest of 1000 and progress 2000 it is 2,
                // and with scrollMapScale 1.5 this gives 3 - 0.4 = 2.6.
                var maxPointsMapValue = maxChestValue > 0 ? Math.Max(ConvertToProgressPoints(OvergrowthPoints)/maxChestValue, 1) : 1;
                return (float) (Use<ISharedLogic>().Defs.clanHeadhunting.scrollMapScale * maxPointsMapValue) - MinPosition;
            }
        }
        
        public double ConvertToProgressPoints(int points)
        {
            var maxPoints = MaxChestPoints;
            if (maxPoints <= 0)
            {
                return points;
            }

            var value = points/(float)maxPoints;
            var ratio = (float)Use<ISharedLogic>().Defs.clanHeadhunting.progressRatio;
            
            // Points 250, top chest 1000 and ratio 2 give 0.25^0.5 * 1000 = 500, so a ratio above
            // 1 lifts low scores.
            return Math.Pow(value, 1/ratio) * maxPoints;
        }

        public float CompetitionScrollPosition {
            get {
                return _competitionScrollPosition;
            }
            set {
                // A clamped value equal to the stored one returns early, without an event.
                float newValue = ClampInBound(value);
                if (newValue == _competitionScrollPosition)
                    return;

                _competitionScrollPosition = newValue;
                // The event carries the clamped value that was stored.
                Use<IEventDispatcher>().Dispatch(new PositionChangedEvent(newValue));
            }
        }

        /// <summary>
        /// MinPosition is checked first, so if MaxPosition falls below it, values under the minimum
        /// still give MinPosition.
        /// </summary>
        public float ClampInBound(float val) {
            if (val < MinPosition) {
                return MinPosition;
            }

            return val > MaxPosition ? MaxPosition : val;
        }
    }
}
