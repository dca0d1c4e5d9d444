/*
 * Turns a map item definition into its runtime model. Create looks up the definition's exact
 * runtime type in a fixed table, finds the model class registered for it and builds that class by
 * reflection. Every model class gets the same six constructor arguments: the stored item data, the
 * definition, the shared logic, the tick scheduler, an obstacles controller obtained at that
 * moment, and the data center. The table is filled once when the factory is created and is only
 * read afterwards.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Log;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class MapItemModelFactory
    {
        private readonly ITickScheduler _tickScheduler;
        private readonly ISharedLogic _sharedLogic;
        /// <summary>
        /// Invoked once per Create call rather than in the constructor, so each model receives
        /// whatever controller the accessor returns at the moment that model is built.
        /// </summary>
        private readonly Func<ObstaclesController> _obstaclesMapAccessor;
        private readonly IDataCenter _dataCenter;

        /// <summary>
        /// Keys are matched by exact type, so a subclass of a listed definition finds no entry.
        /// Several definitions share one model: TowerDef, MachineGunDef and StunRemovingTurretDef
        /// all build a SniperTowerModel.
        /// </summary>
        private readonly Dictionary<Type, Type> _map = new Dictionary<Type, Type>
        {
            {typeof (HeadquartersDef), typeof (HeadquartersModel) },
            {typeof (OutpostDef), typeof (OutpostModel) },
            {typeof (ResGeneratorDef), typeof (ResGeneratorModel) },
            {typeof (CommandPostDef), typeof (CommandPostModel) },
            {typeof (ResourceStorageDef), typeof (ResStorageModel) },
            {typeof (TrainingGroundDef), typeof (TrainingGroundModel) },
            {typeof (DockDef), typeof (DockModel) },
            {typeof (TowerDef), typeof (SniperTowerModel) },
            {typeof (MachineGunDef), typeof (SniperTowerModel) },
            {typeof (BuildersBaseDef), typeof (BuildersBaseModel) },
            {typeof (HeroPlaceDef), typeof (HeroPlaceModel) },
            {typeof (MercenaryCenterDef), typeof (MercenaryCenterModel) },
            {typeof (TrainingCampDef), typeof (AcademyModel) },
            {typeof (SafeBoxDef), typeof (SafeBoxModel) }, 
            {typeof (ObstacleDef), typeof (ObstacleModel) }, 
            {typeof (MineDef), typeof (MineModel) }, 
            {typeof (RocketLauncherDef), typeof (RocketLauncherModel) }, 
            {typeof (TeslaTowerDef), typeof (TimeTowerModel) },
            {typeof (FlameGunDef), typeof (FlameGunModel) },
            {typeof (SupplyMapItemDef), typeof (SupplyMapItemModel) },
            {typeof (HeroTombDef), typeof (HeroTombModel) },
            {typeof (DeployTransportDef), typeof (DeployTransportModel) },
            {typeof (ClanHeadquartersDef), typeof (ClanBase.ClanHeadquartersModel) },
            {typeof (ClanFactoryDef), typeof (ClanBase.ClanFactoryModel) },
            {typeof (ClanClubDef), typeof (ClanBase.ClanClubModel) },
            { typeof(LockedAreaDef), typeof(ClanLockedAreaModel) },
            { typeof(AirportDef), typeof(AirportModel) },
            {typeof (BlackMarketDef), typeof(BlackMarketModel)},
            {typeof (WorkshopDef), typeof(WorkshopModel)},
            {typeof (GuerillaFacilityDef), typeof(GuerillaFacilityModel)},
            {typeof (WeaponStorageDef), typeof(WeaponStorageModel)},
            {typeof (NeuroMachinegunDef), typeof(NeuroMachinegunModel)},
            {typeof (HiddenFlameGunDef), typeof(HiddenFlameGunModel)},
            {typeof (StatueMapItemDef), typeof(StatueMapItemModel)},
            {typeof (StunRemovingTurretDef), typeof(SniperTowerModel)},
            {typeof (ShieldGeneratorDef), typeof(ShieldGeneratorModel)}
        };

        public MapItemModelFactory(ISharedLogic sharedLogic, ITickScheduler tickScheduler, 
            IDataCenter dataCenter, Func<ObstaclesController> obstaclesMapAccessor)
        {
            _tickScheduler = tickScheduler;
            _sharedLogic = sharedLogic;
            _obstaclesMapAccessor = obstaclesMapAccessor;
            _dataCenter = dataCenter;
        }

        public IMapItemModel Create(MapItemDef def, MapItem model)
        {
            Type type = def.GetType();
            // An unregistered definition is first logged with the item's ids and then raises an
            // exception instead of returning null.
            if (!_map.ContainsKey(type))
            {
                Tracer.Log("model.defId:" + model.defId, TagType.Exception);
                Tracer.Log("model.itemId:" + model.itemId, TagType.Exception);
                Tracer.Log("type name:" + model.GetType().Name, TagType.Exception);
                throw new Exception(string.Format("No model type specified for {0}. Check MapItemModelFactory", type.Name));
            }
            Type modelType = _map[type];

            // Activator picks the constructor that matches these six arguments in this order. A
            // model class without such a constructor fails here at runtime, not at compile time.
            return (IMapItemModel) Activator.CreateInstance(modelType, model, def, _sharedLogic, _tickScheduler, _obstaclesMapAccessor.Invoke(), _dataCenter);
        }
    }
}
