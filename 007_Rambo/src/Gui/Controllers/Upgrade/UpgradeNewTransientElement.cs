/*
 * New-item element that also shows a rank image when the transient entry carries a rank.
 */
using Rambo.Gui.Data;
using UnityEngine;

namespace Rambo.Gui.Controllers.Upgrade
{
    public class UpgradeNewTransientElement : UpgradeNewElement
    {
        [SerializeField] 
        private PlaceImage _rankImage;
        
        public override void Init(NextLevelItemEntry entry, bool useStateView)
        {
            base.Init(entry, useStateView);
            // Direct cast: any entry that is not a NextLevelTransientItemEntry throws
            // InvalidCastException after the base styling is applied.
            var rankEntry = (NextLevelTransientItemEntry)entry;
            if (rankEntry.Rank.HasValue)
            {
                _rankImage.Init(rankEntry.Rank.Value);
                _rankImage.gameObject.SetActive(true);
            }
        }
    }
}
