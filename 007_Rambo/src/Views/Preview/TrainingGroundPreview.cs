/*
 * Training ground preview whose battle stats are always a fresh, default-valued
 * MapItemViewBattleStats.
 */
using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views.Preview
{
    public class TrainingGroundPreview : MapItemPreview<IMapItemModel>
    {
        public TrainingGroundPreview() { }

        protected override MapItemViewBattleStats GetObjectStats()
        {
            var batStats = new MapItemViewBattleStats();
            
            return batStats; 
        }
    }
}
