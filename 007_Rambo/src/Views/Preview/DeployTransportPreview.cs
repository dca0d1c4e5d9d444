/*
 * Preview for a deploy transport. It shows an empty battle stats block and an empty level text
 * instead of values taken from the model.
 */
using Rambo.Battle.View;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Models.HeroEffectManager;
using Rambo.Models.HeroEffectManager.EffectSources;
using Rambo.Services.ModelServices;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using evtedor.battle;
using UnityEngine;

namespace Rambo.Views.Preview
{
    class DeployTransportPreview : MapItemPreview<IMapItemModel>
    {
        protected override MapItemViewBattleStats GetObjectStats()
        {
            return new MapItemViewBattleStats();
        }

        protected override string GetObjectLevelText()
        {
            return string.Empty;
        }
    }
}
