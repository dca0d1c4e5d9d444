using System;
using Rambo.Initialization;
using Rambo.Services.ModelServices;
using Rambo.Models;
using lanvetor.rambo.clanData;

namespace Rambo.Common.Tasks
{
	/// <summary>
	/// Loading step of a clan's carrier: the clan's data is already at hand, so the map is built
	/// from it with no switch request; the clan becomes the target of the clan limits.
	/// </summary>
	public class SwitchToClanMapTask : ILoadingTask
	{
		readonly IDataCenter _dataCenter;
		readonly ClanDataBase _clanData;

		readonly IMapPreviewParameters _mapParameters;

		public SwitchToClanMapTask(IDataCenter dataCenter, ClanDataBase clanData, string locationId, bool readonlyMode,
			DamageSource damageSource)
		{
			_dataCenter = dataCenter;
			_clanData = clanData;
			_mapParameters = new MapPreviewParameters
			{
				LocationId = locationId,
				ReadOnlyMode = readonlyMode,
				DamageSource = damageSource
			};
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Weight { get { return 1000; } }
		public float Progress { get { return -1; } }
		public string LoadingText { get { return null; } }

		public bool SendLoadingEvent { get; private set; }

		public string ErrorMsg { get; private set; }

		public string ErrorCode { get { return "STC"; } }

		public void Start()
		{
			// The target clan is set first: the damage of an enemy base is read from it while the
			// map's items are made.
			_dataCenter.ClanManager.InitTargetClanData(_clanData);
			_dataCenter.InitializeMap(_mapParameters);
			_dataCenter.MapModel.InitClanMap(_clanData);

			if (Complete != null)
				Complete(this);
		}

		public void Stop()
		{
		}
	}
}
