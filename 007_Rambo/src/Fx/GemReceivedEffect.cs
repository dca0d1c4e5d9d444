/*
 * Plays the feedback for receiving a gem. Half a second after Play, the map's effects controller
 * spawns a world grab effect and a GUI grab effect. Half a second after that, GemReceivedDialog is
 * shown. The nested GemEffectProvider wraps the caller's provider: it swaps in an emerald prefab
 * for the GrabResource effect and passes every other query through to the caller's provider.
 */
using Elravan.Common;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Services;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Fx
{
    public class GemReceivedEffect
    {
        /// <summary>
        /// Used for both timers, so the dialog appears about one second after Play.
        /// </summary>
        private const float _gemEffectDelay = 0.5f;

        private readonly IDataCenter _dataCenter;
        private readonly IGuiManager _guiManager;
        
        public GemReceivedEffect(IDataCenter dataCenter, IGuiManager guiManager)
        {
            _guiManager = guiManager;
            _dataCenter = dataCenter;
        }

        public void Play(IEffectDataProvider source)
        {
            Timer.Create(_gemEffectDelay, () =>
            {
                var controller = _dataCenter.MapView.GetEffectsController();
                // When the map has no effects controller, both effects are skipped, but the dialog
                // timer below is still started.
                if (controller != null)
                {
                    // One wrapper serves both CreateEffect calls; they differ only in effect type
                    // and callback.
                    var provider = new GemEffectProvider(source);
                    controller.CreateEffect(provider, EffectType.GrabResource, null);
                    // The callback receives the created GUI object and fills it for a single gem.
                    controller.CreateEffect(provider, EffectType.GrabResourceGui,
                        go => ResourceEffectsController.PlayGrabResourceGuiEffect(_guiManager, go, "gem", 1));
                }

                // This timer is created only when the first one fires, so the two delays add up.
                Timer.Create(_gemEffectDelay, () => 
                {
                    _guiManager.ShowDialog<GemReceivedDialog>().Init();

                }, false);

            }, false);
        }
        
        private class GemEffectProvider : IEffectDataProvider
        {
            private readonly IEffectDataProvider _source;
            private readonly IGuiManager _guiManager;

            public GemEffectProvider(IEffectDataProvider source)
            {
                _source = source;
            }

            /// <summary>
            /// Only GrabResource is overridden. Every other type, GrabResourceGui included, keeps
            /// the source's prefab name.
            /// </summary>
            public string GetPrefabName(EffectType type)
            {
                if (type == EffectType.GrabResource)
                {
                    return "Effects/GrabEmeraldEffect";
                }

                return _source.GetPrefabName(type);
            }

            public Transform GetParent(EffectType type)
            {
                return _source.GetParent(type);
            }
        }
    }
}
