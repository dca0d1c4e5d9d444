/*
 * Picks and attaches the view component for a map item model. The model's runtime type is looked
 * up in a fixed model-to-view table. The matching view type is added as a component to the given
 * GameObject and initialised with the scheduler, data center, GUI manager and swap flag held by
 * the factory. The object is then moved to the "Interactive" layer. A model type with no table
 * entry stops creation with an exception.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Models;
using Rambo.Models.ClanBase;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.ClanBase;
using Rambo.Views.Preview;
using UnityEngine;

namespace Rambo.Views.Common
{
    public class MapItemViewFactory : IMapItemViewFactory
    {
        private readonly ITickScheduler _tickScheduler;
        private readonly IGuiManager _guiManager;
        private readonly IDataCenter _dataCenter;
        /// <summary>
        /// Handed unchanged to every view's Init, so one factory instance gives all of its views
        /// the same swap setting.
        /// </summary>
        private readonly bool _allowItemSwap;

        /// <summary>
        /// Keyed by the exact runtime type from GetType, so a subclass of a listed model does not
        /// match its base entry and needs a row of its own. Each view type must be a Component that
        /// implements IMapItemView, or the cast in Create fails.
        /// </summary>
        private readonly Dictionary<Type, Type> _map = new Dictionary<Type, Type>
        {
            {typeof (HeadquartersModel), typeof(HeadquartersView)},
            {typeof (OutpostModel), typeof(OutpostView)},
            {typeof (ResGeneratorModel), typeof(ResGeneratorView)},
            {typeof (CommandPostModel), typeof(CommandPostView)},
            {typeof (ResStorageModel), typeof(ResourceStorageView)},
            {typeof (TrainingGroundModel), typeof(TrainingGroundView)},
            {typeof (DockModel), typeof(DockView)},
            {typeof (SniperTowerModel), typeof(SniperTowerView)},
            {typeof (BuildersBaseModel), typeof(BuildersBaseView)},
            {typeof (HeroPlaceModel), typeof(HeroPlaceView)},
            {typeof (MercenaryCenterModel), typeof(MercenaryCenterView)},
            {typeof (AcademyModel), typeof(AcademyView)},
            {typeof (SafeBoxModel), typeof(SafeBoxView)},
            {typeof (ObstacleModel), typeof(ObstacleView)},
            {typeof (MineModel), typeof(MineView)},
            {typeof (RocketLauncherModel), typeof(RocketLauncherView)},
            {typeof (TimeTowerModel), typeof(TimeTowerView)},
            {typeof (FlameGunModel), typeof(FlameGunView)},
            {typeof (SupplyMapItemModel), typeof(SupplyMapItemView)},
            {typeof (HeroTombModel), typeof(HeroTombView)},
            {typeof (DeployTransportModel), typeof(DeployTransportView)},
            {typeof (ClanHeadquartersModel), typeof(ClanHeadquartersView)},
            {typeof (ClanFactoryModel), typeof(ClanFactoryView)},
            {typeof (ClanClubModel), typeof(ClanClubView)},
            {typeof (ClanLockedAreaModel), typeof(ClanLockedAreaView)},
            {typeof (AirportModel), typeof(AirportView)},
            {typeof (BlackMarketModel), typeof(BlackMarketView)},
            {typeof (WorkshopModel), typeof(WorkshopView)},
            {typeof (GuerillaFacilityModel), typeof(GuerillaFacilityView)},
            {typeof(WeaponStorageModel), typeof(WeaponStorageView)},
            {typeof(NeuroMachinegunModel), typeof(NeuroMachinegunView)},
            {typeof(HiddenFlameGunModel), typeof(HiddenFlameGunView)},
            {typeof (StatueMapItemModel), typeof (StatueMapItemView)},
            {typeof (ShieldGeneratorModel), typeof (ShieldGeneratorView)},
        };

        public MapItemViewFactory(ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager,
            bool allowItemSwap
        )
        {
            _tickScheduler = tickScheduler;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _allowItemSwap = allowItemSwap;
        }

        /// <summary>
        /// Lookup happens before any change to the parent, so an unknown model type throws and
        /// leaves the GameObject without a component or a layer change.
        /// </summary>
        public IMapItemView Create(GameObject parent, IMapItemModel model)
        {
            var modelType = model.GetType();
            if (!_map.ContainsKey(modelType))
            {
                throw new Exception($"No view type specified for {modelType.Name}. Check MapItemViewFactory");
            }

            var viewType = _map[modelType];
            // AddComponent returns Component, so the cast relies on the mapped view type
            // implementing IMapItemView.
            var view = (IMapItemView) parent.AddComponent(viewType);
            view.Init(model, _tickScheduler, _dataCenter, _guiManager, _allowItemSwap);
            // Setting layer changes only this GameObject and not its children. It runs after Init,
            // so the view's own setup code sees the object's earlier layer.
            parent.layer = LayerMask.NameToLayer("Interactive");
            return view;
        }
    }
}
