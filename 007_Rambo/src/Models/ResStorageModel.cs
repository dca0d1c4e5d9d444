/*
 * Reports how full a resource storage is and forwards fill changes from its map location as an
 * event carrying the new fill value. The subscription made in the constructor is removed in
 * Dispose.
 */
using System;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Linq;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;

namespace Rambo.Models
{
	public class ResStorageModel : ResStorageBaseModel<ResourceStorageDef, ResourceStorageLevelDef>
	{
		public event Action<float> StorageFilledChanged;

		public ResStorageModel(MapItem item, ResourceStorageDef def, ISharedLogic sharedLogic, 
			Elravan.Common.ITickScheduler tickScheduler, ObstaclesController obstaclesController, 
			IDataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
			_mapItemLocation.FilledChanged += OnFilledChanged;
		}

		public float GetFilledStatus()
		{
			// Reads the fill for the first resource key in the capacity table. An empty table
			// passes the key type's default.
			return _mapItemLocation.GetFilled(LevelDef.capacity.Keys.FirstOrDefault());
		}

		private void OnFilledChanged()
		{
			// The fill value is computed only when at least one listener is attached.
			if (StorageFilledChanged != null)
			{
				StorageFilledChanged(GetFilledStatus());
			}
		}

		public override void Dispose()
		{
			// Unsubscribing before base.Dispose stops the location from calling back into a
			// disposed model.
			_mapItemLocation.FilledChanged -= OnFilledChanged;

			base.Dispose();
		}
	}
}
