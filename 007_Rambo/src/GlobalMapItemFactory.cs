/*
 * Builds GlobalMapItem models from state cells by looking up each cell's exact runtime type in a
 * fixed table and constructing the mapped model with reflection.
 */
using Elravan.Common;
using Rambo.GlobalMap;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;

public class GlobalMapItemFactory
{ 
    readonly ITickScheduler _tickScheduler;
    readonly ISharedLogic _sharedLogic;
    readonly IDataCenter _dataCenter;

    /// <summary>
    /// Keys match exact runtime types, not base types, so a subclass absent from this table throws
    /// in Create. Two cell types share the plain GlobalMapItem model.
    /// </summary>
    readonly Dictionary<Type, Type> _map = new Dictionary<Type, Type>()
    {
        {typeof(CarrierMapCell),    typeof(ClanBaseMapItem)},
        {typeof(MineMapCell),       typeof(MineMapItem)},
        {typeof(NpcChainMapCell),   typeof(NpcChainMapItem)},
        {typeof(NpcChainMapHeroCell), typeof(GlobalMapItem)},
        {typeof(GlobalMapCell),     typeof(GlobalMapItem)},
        {typeof(TemporaryBuffCell), typeof(TemporaryBuffGlobalMapItem)},
        {typeof(InformersMapCell), typeof(InformersBaseMapItem)},
    };

    public GlobalMapItemFactory(ISharedLogic sharedLogic, IDataCenter dataCenter, ITickScheduler tickScheduler)
    {
        _sharedLogic = sharedLogic;
        _dataCenter = dataCenter;
        _tickScheduler = tickScheduler;
    }

    public GlobalMapItem Create(GlobalMapCell stateCell)
    {
        var t = stateCell.GetType();
        if(!_map.ContainsKey(t))
        {
            throw new Exception(String.Format("No model type specified for {0}. Check GlobalMapItemFactory",t.Name));
        }
        var modelType = _map[t];
        // Activator passes four arguments, so each mapped type needs a public constructor taking
        // the state cell, shared logic, data center and tick scheduler in that order.
        return (GlobalMapItem)Activator.CreateInstance(modelType, stateCell, _sharedLogic, _dataCenter, _tickScheduler);
    }
}
