/*
 * Wraps a resource-generating map item. Its output is collected through a shared-logic command.
 * The produced resource type, rate and capacity are read from the current level definition.
 */
using System;
using System.Linq;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
	public class ResGeneratorModel : MapItemModel<ResGeneratorDef, ResGeneratorLevelDef>
	{
		public ResGeneratorModel(MapItem item, ResGeneratorDef def, Rambo.SharedLogic.ISharedLogic sharedLogic, 
			Elravan.Common.ITickScheduler tickScheduler, ObstaclesController obstaclesController, 
			Rambo.Services.ModelServices.IDataCenter dataCenter)
			: base(item, def,sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		public void Collect(Action<bool> cb)
		{
			// Gem state is sampled before collecting. The callback then reports true only when
			// this collection made a gem appear, for example no gem before and a gem after.
			var hadGem = _dataCenter.SalesModel.HasGem();
			_sharedLogic.Commands.CollectResource(ItemId, () =>
			{
				cb?.Invoke(!hadGem && _dataCenter.SalesModel.HasGem());
			});
		}

		public bool IsStorageFilled()
		{
			// Throws if the capacity table is empty, because First has no default.
			var capacityRow = LevelDef.capacity.First(pair => true);
			return _sharedLogic.Queries.IsStorageFilledFor(capacityRow.Key, 1);
		}

		public string GetResType()
		{
			return LevelDef.rate.Select(resource => resource.Key).FirstOrDefault();
		}

		public int GetMaxRate()
		{
			// Appending 0 keeps Max from throwing on an empty rate table and floors the result at
			// zero.
			return LevelDef.rate.Select(rate => rate.Value).Concat(new[] { 0 }).Max();
		}

		public int GetMaxCapacity()
		{
			return LevelDef.capacity.Select(capacity => capacity.Value).Concat(new[] { 0 }).Max();
		}
	}
}
