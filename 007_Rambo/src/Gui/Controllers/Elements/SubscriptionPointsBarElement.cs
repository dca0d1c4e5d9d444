/*
 * Builds a subscription progress bar from the bonus reward thresholds. Every bonus except the last
 * gets a segment, with a delimiter before each segment after the first. The last bonus is shown by
 * a separate element. Each segment's fill shows how far the player's current points have moved
 * from that segment's threshold toward the next one. Selection index i refers to bonusRewards[i],
 * and an index of segment count or higher highlights the last element. Init must run before
 * SetSelected.
 */
namespace Rambo.Gui.Controllers.Elements
{
    using System;
    using System.Collections.Generic;
    using Rambo.SharedLogic;
    using UnityEngine;
    using lanvetor.rambo.defData;

    public class SubscriptionPointsBarElement : MonoBehaviour
    {
        [SerializeField]
        private SubscriptionPointsElement _lastPointsElement;
        [SerializeField]
        private SubscriptionSegmentElement _segmentPrefab;
        [SerializeField]
        private GameObject _delimeterPrefab;

        /// <summary>
        /// A value of -1 means nothing is selected yet.
        /// </summary>
        private int _curSelected = -1;
        private List<SubscriptionSegmentElement> _segments;
        private Action<SubscriptionBonusDef> _onSelected;
        private ISharedLogic _logic;

        public void Init( ISharedLogic logic, Action<SubscriptionBonusDef> onSelected )
        {
            _logic      = logic;
            _onSelected = onSelected;

            var bonuses         = _logic.Defs.subscription.bonusRewards;
            // A player without a subscription counts as having 0 points.
            var curPoints       = _logic.Data.self.subscription != null ? _logic.Data.self.subscription.points : 0;
            // Returns the icon of the bonus's chest. It returns null when the bonus has no chest
            // id or the chest is not defined.
            Func<SubscriptionBonusDef, string> spriteIdProvider =
                (bonus) =>
                {
                    string id = null;
                    string chestId = bonus.chestId;
                    if (chestId != null && _logic.Defs.chests.ContainsKey(chestId))
                    {
                        id = _logic.Defs.chests[chestId].icon;
                    }
                    
                    return id;
                };
            _segments = new List<SubscriptionSegmentElement>();

            // The loop stops one short because the last bonus uses _lastPointsElement. An empty
            // bonus array makes the later lookup of bonuses[-1] throw.
            for ( int i = 0; i < bonuses.Length - 1; i++ )
            {
                // The index is copied so that each click lambda captures its own value rather than
                // the shared loop variable.
                int index = i;
                if ( i > 0 )
                {
                    _delimeterPrefab.gameObject.InstantiateInParent( gameObject, false );
                }

                var points      = bonuses[i].points;
                var nextPoints  = bonuses[i + 1].points;
                var fillPct     = 0f;

                // For example, with thresholds 10 and 30 and 25 current points, the fill is
                // (25-10)/(30-10) = 0.75. At 30 points or more the fill is 1, and below 10 points
                // it stays 0.
                if ( curPoints >= nextPoints )
                {
                    fillPct = 1f;
                }
                else if ( curPoints >= points )
                {
                    if ( nextPoints > points )
                    {
                        var clamped = ( float )( curPoints - points );
                        fillPct = Mathf.Clamp( clamped / ( nextPoints - points ), 0, 1 );
                    }
                    else
                    {
                        // When two thresholds are equal, reaching them fills the segment fully,
                        // which also avoids dividing by zero.
                        fillPct = 1f;
                    }
                }

                var segment     = _segmentPrefab.gameObject.InstantiateInParent<SubscriptionSegmentElement>( gameObject, false );
                // A zero threshold gets no label.
                var text        = points == 0 ? string.Empty : points.ToString();
                segment.Init( spriteIdProvider(bonuses[i]), text, () => { SetSelected( index ); }, fillPct );
                _segments.Add( segment );
            }

            var last = bonuses[bonuses.Length - 1];
            _lastPointsElement.InitWithResource( spriteIdProvider(last), last.points.ToString(), () => { SetSelected( bonuses.Length - 1 ); } );
        }

        public void SetSelected( int i )
        {
            // Reselecting the current index does nothing and does not fire the callback again.
            if ( _curSelected == i )
                return;

            _lastPointsElement.SetSelected( i >= _segments.Count );
            for ( int j = 0; j < _segments.Count; j++ )
            {
                _segments[j].SetSelected( j == i );
            }

            _curSelected = i;

            // i must be a valid index into bonusRewards, or the lookup throws.
            if ( _onSelected != null )
                _onSelected.Invoke( _logic.Defs.subscription.bonusRewards[i] );
        }
    }
}
