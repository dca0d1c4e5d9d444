/*
 * Wraps a hero tomb map item, exposing its reward from the fuse defs, whether it has been
 * collected, and a command that collects tombs.
 */
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Linq;
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Models
{
	public class HeroTombModel : MapItemModel<HeroTombDef, MapItemLevelDef>
	{
		private readonly int _fuse;

		public HeroTombModel(HeroTomb item, HeroTombDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
			_fuse = item.fuse;
		}

		public int RealReward
		{
			get
			{
				// The fuse index is read once from the item at construction; First() throws if
				// that fuse's tombReward is empty.
				return _sharedLogic.Defs.heroFuses[_fuse].tombReward.First().Value;
			}
		}

		public bool IsCollected
		{
			get
			{
				// Outside a location state this is false even when the item is gone from the map.
				return GameStateTools.IsLocation(GameStateManager.GameState) && !_dataCenter.MapModel.IsMapItemExist(ItemId);
			}
		}

		public void CollectAllTombs()
		{
			_sharedLogic.Commands.CollectHeroTombs(null);
		}
	}
}
