/*
 * Headquarters preview that keeps all defense preview behaviour, including the range ring and
 * battle view setup. Its init override only calls the base.
 */
using Rambo.Battle.Fx;
using Rambo.Battle.View;
using Rambo.Extension;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Models.HeroEffectManager;
using Rambo.Models.HeroEffectManager.EffectSources;
using Rambo.Services.ModelServices;
using Rambo.Views.Behaviours;
using evtedor.battle;
using UnityEngine;

namespace Rambo.Views.Preview
{
    public class HeadquartersPreview : DefenseMapItemPreview
    {
        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();
        }
    }
}
