/*
 * Declares the base map view service and its helper types. The map view builds item views and
 * finds them by id or type, and it reports new ones through OnMapItemCreated. It also drives
 * visual states on them: highlights, arrows, hero boost and zone effects, resource effects and
 * layout previews. Location effects are created asynchronously and returned as promises.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using UnityEngine;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using System.Security.Cryptography;
using lanvetor;
using Rambo.Battle;
using RSG;

namespace Rambo.Views.Common
{
    /// <summary>
    /// Base map mode: buying a new item, moving one, constructing, normal, or an item held where it
    /// cannot stand.
    /// </summary>
    public enum LocationMode
    {
        Buying,
        Moving,
        Normal,
        Constructing,
        NonValidPos
    }

    /// <summary>
    /// Because this is a struct, both fields are null when it is default-constructed, so both must
    /// be assigned before use.
    /// </summary>
    public struct MapItemViewBattleStats
    {
        public Dictionary<Behaviours.MapItemMenuLabels.StatKey, float> Stats;
        public List<Behaviours.MapItemMenuLabels.EffectData> Effects;
    }

    public interface IMapView : IServiceBase
    {
        event Action<IMapItemView> OnMapItemCreated;

        void Init(IMapViewParameters parameters);
        void Initialize();

        void UpdateTribute();

        void SetHighlightOfAllItemsWithCertainDef<TType>(string storageDefId, bool enabled) where TType : class, IMapItemView;
        /// <summary>
        /// Called with only an id, a call binds to this overload with time 3f; pass a bool to use
        /// the on/off overload above.
        /// </summary>
        void SetHighlightOfAllItemsWithCertainDef<TType>(string storageDefId, float time = 3f) where TType : class, IMapItemView;

        void Reset();

        MapSlotView GetSlot(string id);
        DockView GetDock();

        Behaviours.EffectsController GetEffectsController();

        IEnumerable<IMapItemView> GetMapItemViews();
        List<T> GetMapItemViews<T>() where T : class, IMapItemView;
        IMapItemView GetMapItemView(int id);
        Vector3 GetMapItemPosition(int id);
        IMapItemView CreateMapItemView(IMapItemModel model);

        void ShowResourceEffects(bool show);

        void SetBoostedItems(int heroId, Dictionary<int, List<Rambo.Models.HeroEffectManager.MapHeroEffectManager.HeroEffect>> affectedItems);
        void ShowZoneEffect(HashSet<int> mapItems);

        void ClearBoostedItems();

        void HideZoneEffect();

        void ShowMapItemArrow(int id);
        void HideMapItemArrow(int id);

        void HighlightMapItem(int id, bool highlight);

        /// <summary>
        /// SetLayoutPreview previews a given layout; the empty, current and discard calls switch
        /// that preview or drop it.
        /// </summary>
        void SetLayoutPreview(lanvetor.rambo.gameData.MapLayout layout);
        void SetEmptyLayoutPreview();
        void SetCurrentLayoutPreview();
        void DiscardLayoutPreview();

        void RunPickups();

        IPromise<Battle.Fx.LocationEffect> CreateLocationEffect(Battle.Fx.LocationEffectType effectType);

        void SetLocationEffectManager(LocationEffectManager effectManager);
    }
}
