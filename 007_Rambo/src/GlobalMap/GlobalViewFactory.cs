/*
 * Attaches the matching view component to a global map cell's GameObject. Create looks up the
 * cell's definition by id and checks its runtime type against a table of definition types to view
 * types. With a live model, it adds the mapped view, initializes it with the model and services,
 * and puts the object on the "Interactive" layer. Without a model, it adds a plain
 * GlobalMapItemView, or the mapped view for temporary buff cells, and initializes it from the cell
 * id alone. GetViewType turns the shared EnemyView entry into a player or NPC view.
 */
using System;
using System.Collections.Generic;
using lanvetor.rambo.defData;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;
using Assets.Scripts.Rambo.Views.GlobalMap;
using Elravan.Common;
using Rambo.GlobalMap;
using Rambo.SharedLogic;

namespace Rambo.GlobalMap
{
	public class GlobalViewFactory
	{
		private readonly IDataCenter _dataCenter;
		private readonly IGuiManager _guiManager;
		private readonly ITickScheduler _tickScheduler;
		private ISharedLogic _logic;

		/// <summary>
		/// Keys are matched against the exact runtime type from GetType, so a def subclass that is
		/// not listed here has no entry and Create throws. Three def types share EnemyView, which
		/// GetViewType always replaces with a concrete enemy view.
		/// </summary>
		private readonly Dictionary<Type, Type> _map = new Dictionary<Type, Type>()
		{
			{typeof (GlobalMapCellPlayerBaseDef), typeof (HomeView) },
			{typeof (GlobalMapCellZoneDef), typeof (EnemyView) },
			{typeof (GlobalMapCellMissionDef), typeof (EnemyView) },
			{typeof (GlobalMapCellMineDef), typeof (MineView) },
			{typeof (GlobalMapCellStoryDef), typeof (EnemyView)},
			{typeof (GlobalMapCellClanBaseDef), typeof (ClanBaseView)},
			{typeof (GlobalMapCellNpcChainDef), typeof (NpcChainView)},
			{typeof (GlobalMapCellHeroPartsDef), typeof (HeroCellView)},
		    {typeof(GlobalMapCellInformersBaseDef), typeof(InformersGlobalMapItemView)},
            {typeof(GlobalMapCellTemporaryBuffDef), typeof(TemporaryBuffCellView)}
		};

		public GlobalViewFactory(
			ISharedLogic logic,
            IDataCenter dataCenter,
		    IGuiManager guiManager,
			ITickScheduler tickScheduler)
		{
			_logic = logic;
			_dataCenter = dataCenter;
			_guiManager = guiManager;
			_tickScheduler = tickScheduler;

		}

		public GlobalMapItemView Create(GameObject parent, string cellId, GlobalMapItem model)
		{
			var cellDef = _logic.Defs.globalMap.cells[cellId];
		    var defType = cellDef.GetType();

            // The check runs before any component is added, so an unmapped def leaves the parent
            // GameObject untouched.
            if (!_map.ContainsKey(defType))
                throw new Exception($"No view type specified for {cellDef.type}. Check {nameof(GlobalViewFactory)}");
            
            GlobalMapItemView view = null;
			if (model != null)
			{
				// Only cells created with a model get the mapped view, the full Init with GUI and
				// tick services, and the interactive layer.
				view = (GlobalMapItemView)parent.AddComponent(GetViewType(defType, model));
				view.Init(_logic, model, _dataCenter, _guiManager, _tickScheduler);
				parent.layer = LayerMask.NameToLayer("Interactive");
			}
			else
			{
                // GetViewType reads the model only when the mapped type is EnemyView, so passing a
                // null model is fine here because the buff def maps to TemporaryBuffCellView.
                if (cellDef is GlobalMapCellTemporaryBuffDef)
                {
                    view = (GlobalMapItemView)parent.AddComponent(GetViewType(defType, model));
			    }
			    else
			    {
			        view = parent.AddComponent<GlobalMapItemView>();
                }
			    // Both model-less branches use the cell-id Init overload, which gets no GUI
			    // manager or tick scheduler.
			    view.Init(_logic, cellId, _dataCenter);
			}

		    return view;
		}

		private Type GetViewType(Type defType, GlobalMapItem model)
		{
			Type viewType = _map[defType];

			// Example: a zone, mission or story def maps to EnemyView; if model.PlayerMapId is a
			// non-empty id the view becomes EnemyPlayerView, and if it is null or empty the view
			// becomes NpcView.
			if (viewType == typeof(EnemyView))
				viewType = !String.IsNullOrEmpty(model.PlayerMapId) ? typeof(EnemyPlayerView) : typeof(NpcView);

			return viewType;
		}
	}
}
