/*
 * Loads the battle's map location from the map id in the initial state and exposes its lightmap
 * data and event handler. An unknown map id or a null loaded location raises Error; otherwise the
 * location grid is hidden and Complete is raised.
 */
using System;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Log;
using Rambo.Common;
using Rambo.Initialization;
using Rambo.SharedLogic;
using Rambo.Views.Behaviours;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Battle.Initialization {

	public class LoadLocationTask : ILoadingTask
	{
		private IResource<GameObject> _locationResource;
		private readonly IBattleDataProvider _battleDataProvider;

		public LoadLocationTask(IBattleDataProvider battleDataProvider)
		{
			_battleDataProvider = battleDataProvider;
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Weight { get { return 10; } }
		public float Progress { get { return -1; } }
		public string LoadingText { get { return null; } }
		public bool SendLoadingEvent { get; private set; }
		public string ErrorMsg { get; private set; }

		public string ErrorCode
		{
			get	{ return "LL"; }
		}

		public LevelLocation LevelLocation { get; private set; }
		public PrefabLightmapData LightmapSettings { get; private set; }
		public LevelEventHandler LevelEventHandler { get; private set; }

		public void Start()
		{
			var mapId = _battleDataProvider.InitState.mapId;
			// Checking existence first turns an unknown map id into an Error callback instead of
			// an exception.
			if (!_battleDataProvider.Defs.maps.exists(mapId))
			{
				if (Error != null)
					Error(this);

				return;
			}

			var mapDef = _battleDataProvider.Defs.maps.get(mapId) as evtedor.battle.MapDef;
            // Loading is asynchronous; the result arrives through OnLocationLoaded.
            var locationLoader = new BattleLocationLoader(mapDef);			
			locationLoader.Load(OnLocationLoaded);
		}


		public void Stop()
		{
			if (_locationResource != null)
			{
				_locationResource.Dispose();
				_locationResource = null;
			}
		}

		/// <summary>
		/// LevelLocation is assigned even when the loaded value is null, so it reads null after a
		/// failed load.
		/// </summary>
		void OnLocationLoaded(LevelLocation levelLocation)
		{
			LevelLocation = levelLocation;

			if(levelLocation != null)
			{
				LightmapSettings = levelLocation.LightmapData;
				LevelEventHandler = levelLocation.LevelEventHandler;

				// The grid is optional; when it exists it is hidden before Complete is raised.
				if (levelLocation.Grid != null) {
					levelLocation.Grid.Show(false);
				}

				if (Complete != null)
					Complete(this);
			}
			else
			{
				if (Error != null)
					Error(this);
			}
		}
	}
}
