/*
 * Declares the view of one item on the base map. Init binds it to its model and to the tick, data
 * and GUI services. Its events report movement, coordinate changes, initialization and selection.
 * It also exposes size, id, slot and position, selection, levitation, and hero boost and zone
 * effects, and Destroy removes it.
 */
using System;

using Rambo.Common;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using Rambo.Models.HeroEffectManager.EffectSources;

using Elravan.Common;


using UnityEngine;
using UnityEngine.EventSystems;
using Rambo.Models.HeroEffectManager;
using Rambo.Gui.Controllers;
using Rambo.Views.Behaviours;
using System.Collections.Generic;
using lanvetor;
using Rambo.Battle;

namespace Rambo.Views.Common
{
    public interface IMapItemView
    {
        event Action StopMoving;
        event Action<Vector3> CoordsChanged;

        event Action<IMapItemView> MapObjectInited;
        event Action<IMapItemView> ObjectSelected;

        void Init(IMapItemModel model,
                  ITickScheduler tickScheduler,
                  IDataCenter dataCenter,
                  IGuiManager guiManager,
                  bool swappable);

        bool Loaded { get; }

        void SetSelected();

        void AddBoostedEffect(List<HeroEffectSource> heroes);
        void RemoveBoostedEffect();
        void SetZoneEffectVisible(bool visible);
        int Size { get; }
        int ItemId { get; }

        bool IsBuilding { get; }
        string SlotId { get; }

        Vector3 Coords { get; }
        /// <summary>
        /// CurrentPosition is a settable Vector2, while Coords is a read-only Vector3 announced by
        /// CoordsChanged.
        /// </summary>
        Vector2 CurrentPosition { get; set; }

        void Destroy();
        IMapItemModel Model { get; }        

        void StartLevitation();
        void StopLevitation();

        ViewData ViewData { get; }

        void RefreshMapZoneEffects();
    }
}
