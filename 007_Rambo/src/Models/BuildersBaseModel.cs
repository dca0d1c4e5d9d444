/*
 * Holds the builders' base map item model and a counter of build threads in use. The model reports
 * whether layout slots exist and forwards headquarters level changes to its own event.
 * BuildThreadsController keeps the map item models that currently occupy a builder, keyed by item
 * id, compares their count with a settable maximum and picks the item that is cheapest to speed up
 * in a given resource. Its Changed event carries the affected item id, or -1 when the maximum
 * changes.
 */
using System;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Elravan.Common;
using Elravan.Rambo.Resources;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Services;
using System.Collections.Generic;
using Rambo.Models.MapItemTickStateStrategies;

namespace Rambo.Models
{
    public class BuildersBaseModel : MapItemModel<BuildersBaseDef, BuildersBaseLevelDef>
    {
        #region Game logic

        public bool LayoutsAvailable()
        {
            // True only when at least one layout slot exists.
            return _sharedLogic.MapLayoutQuerires.getNumOfSlots() > 0;
        }

        #endregion //Game logic

        #region Event handlers

        public event Action<int> HeadquartersLevelChanged;

        #endregion //Event handlers

        #region Constructors

        public BuildersBaseModel(MapItem item, BuildersBaseDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        #endregion //Constructors
        
        #region Private members

        protected override void OnHeadquartersLevelChanged(int level)
        {
            // Listeners of this model are told before the base class handles the change.
            HeadquartersLevelChanged?.Invoke(level);
            base.OnHeadquartersLevelChanged(level);
        }

        #endregion //Private members
    }

	public class BuildThreadsController
	{
		public event Action<int> Changed;

		private int _maxThreads;
		private readonly Dictionary<int, IMapItemModel> _items = new Dictionary<int, IMapItemModel>();

		public int MaxThreads
		{
			get { return _maxThreads; }
			set
			{
				_maxThreads = value;
				// -1 marks a change that concerns no single item.
				Changed?.Invoke(-1);
			}
		}
		public int CurrentThreads => _items.Count;

		public bool HasFreeBuilders => CurrentThreads < MaxThreads;
		
		/// <summary>
		/// Items without ticking state info are skipped. The strict comparison keeps the first item
		/// found on ties: costs 30, 12 and 12 select the first item costing 12. A cost of
		/// int.MaxValue is never selected, and false is returned when nothing was chosen.
		/// </summary>
		public bool GetCheapestSpeedUp(string resType, out IMapItemModel model, out PlayerResources cheapestCost)
		{
			model = null;
			cheapestCost = null;
			var cheapestValue = int.MaxValue;
			foreach (var item in _items)
			{
				if (item.Value.TickingStateInfo == null)
					continue;
                
				var speedUpCost = item.Value.TickingStateInfo.GetSpeedUpCost();
				if (speedUpCost.GetResource(resType) < cheapestValue)
				{
					model = item.Value;
					cheapestCost = speedUpCost;
					cheapestValue = cheapestCost.GetResource(resType);
				}
			}

			return (model != null);
		}

		public void Add(int itemId, IMapItemModel model)
		{
			// A duplicate id is ignored and raises no event; Remove likewise ignores unknown ids.
			if (_items.ContainsKey(itemId))
				return;
			
			_items.Add(itemId, model);
			Changed?.Invoke(itemId);
		}

		public void Remove(int itemId)
		{
			if (!_items.ContainsKey(itemId))
				return;
			
			_items.Remove(itemId);
			Changed?.Invoke(itemId);
		}
	}
}
