/*
 * Turns game model events into FacebookOpenGraph story posts: level-ups, headquarters and building
 * upgrades, finished buildings, research results, tournament starts and units whose unlock
 * restriction becomes satisfied. Init must be called once to attach to the data center. Each map
 * initialization then re-attaches the map model handlers and rebuilds the unit unlock watchers.
 * Building, headquarters and unit stories are posted only while the shared logic reports the
 * primary owned map.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Models;
using Rambo.Social;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
 
using Task = System.Threading.Tasks.Task;

namespace Rambo.Common
{
	public class OpenGraphEventDispatcher
	{
		private readonly ISharedLogic _logic;
		private readonly IDataCenter _dataCenter;

		private readonly List<IRestrictionEntry> _unitRestrictions = new List<IRestrictionEntry>();

		public OpenGraphEventDispatcher(ISharedLogic logic, IDataCenter dataCenter)
		{
			_logic = logic;
			_dataCenter = dataCenter;
		}

		public void Init()
		{
			_dataCenter.DataInited += OnDataInited;

			_dataCenter.PlayerModel.LevelChanged += OnLevelUp;

			_dataCenter.ResearchModel.ActionChanged += OnActionChanged;
			_dataCenter.ResearchModel.UnitChanged += OnUnitChanged;
			_dataCenter.ResearchModel.MineChanged += OnMineChanged;

			_dataCenter.Tournament.SeasonStarted += OnTournamentStarted;
		}

		private void OnDataInited(GameData gamedata)
		{
			// The current map is handled right away, as well as on later map changes.
			gamedata.mapChanged += OnMapInited;
			OnMapInited(gamedata.map);
		}

		private void OnMapInited(MapData map)
		{
			// Removing before adding keeps one handler per event when several maps are initialized
			// in turn.
			_dataCenter.MapModel.HeadquartersLevelChanged -= OnHeadquartersLevelChanged;
			_dataCenter.MapModel.HeadquartersLevelChanged += OnHeadquartersLevelChanged;
			_dataCenter.MapModel.MapItemModelCreated -= OnMapModelModelCreated;
			_dataCenter.MapModel.MapItemModelCreated += OnMapModelModelCreated;

			// Watchers from the previous map are disposed before new ones are set up, so stale
			// watchers do not linger.
			ClearUnitRestrictions();
			SetupUnitRestrictions();
		}

		private void OnMapModelModelCreated(IMapItemModel item, bool autoSelect)
		{
			item.LevelChanged += OnMapItemLevelChanged;
			item.BuildingComplete += OnMapItemBuildingComplete;
		}

		private void OnLevelUp(int level)
		{
			// The story gets the reported level plus one, e.g. level 4 posts 5.
			int actualLevel = level + 1;
			FacebookOpenGraph.PostLevelUpStory(actualLevel);
		}

		private void OnHeadquartersLevelChanged(int level)
		{
			if (!_logic.Queries.IsPrimaryOwnedMap())
			{
				return;
			}

			FacebookOpenGraph.PostUpgradeHeadquartersStory(level + 1);
		}

		private void OnActionChanged(string defId, ResearchItem item)
		{
			// Level 0 of an action is posted as an unlock story and higher levels as research
			// stories; for units and mines below, level 0 posts nothing.
			if (item.level == 0)
			{
				PostActionUnlockedStory(defId);
			}
			else
			{
				string label = _logic.Defs.actions[defId].name.Localize();

				FacebookOpenGraph.PostAcademyResearchStory(label, defId);
			}
		}

		private void OnUnitChanged(string defId, ResearchItem item)
		{
			if (item.level == 0)
			{
				return;
			}

			string label = _logic.Defs.units[defId].name.Localize();

			FacebookOpenGraph.PostAcademyResearchStory(label, defId);
		}

		private void OnMineChanged(string defId, ResearchItem item)
		{
			if (item.level == 0)
			{
				return;
			}

			string label = _logic.Defs.mapItems[defId].name.Localize();

			FacebookOpenGraph.PostAcademyResearchStory(label, defId);
		}

		private void PostActionUnlockedStory(string actionId)
		{
			string imageUrl = string.Empty;
			string label = _logic.Defs.actions[actionId].name.Localize();
			FacebookOpenGraph.PostAbilityUnlockStory(label, imageUrl, actionId);
		}

		private void OnQuestComplete(string questId)
		{
			LocalizedString label = "dailyquests_title".Localize();
			FacebookOpenGraph.PostDailyQuestStory(label);
		}

		private void OnTournamentStarted()
		{
			FacebookOpenGraph.PostTournamentStartedStory();
		}

		#region Building Story

		private IMapItemModel GetItem(int itemId)
		{
			var item = _dataCenter.MapModel.GetMapItem(itemId);
			if(item == null)
			{
				return null;
			}
			return item;
		}

		private void OnMapItemBuildingComplete(int itemId)
		{
			if(!_logic.Queries.IsPrimaryOwnedMap())
			{
				return;
			}

			var item = GetItem(itemId);
			if (item == null)
			{
				return;
			}
			string def = item.DefId;

			string label = _logic.Defs.mapItems[def].name.Localize();
			FacebookOpenGraph.PostConstructBuildingStory(label);
		}

		private void OnMapItemLevelChanged(int itemId)
		{
			if(!_logic.Queries.IsPrimaryOwnedMap())
			{
				return;
			}

			var item = GetItem(itemId);
			// Headquarters upgrades are posted by OnHeadquartersLevelChanged, and mines get no
			// building upgrade story.
			if (item == null || item is HeadquartersModel || item is MineModel)
			{
				return;
			}

			string label = _logic.Defs.mapItems[item.DefId].name.Localize();
			FacebookOpenGraph.PostUpgradeBuildingStory(label, item.Level + 1);
		}

		#endregion Building Story

		#region Unit Story

		private void ClearUnitRestrictions()
		{
			foreach(IRestrictionEntry restriction in _unitRestrictions)
			{
				restriction.Dispose();
			}
			_unitRestrictions.Clear();
		}

		private void SetupUnitRestrictions()
		{
			if (!_logic.Queries.IsPrimaryOwnedMap())
			{
				return;
			}
			
			foreach(var pair in _logic.Defs.units)
			{
				// A null hidden flag counts as visible.
				if (pair.Value.hidden ?? false)
				{
					continue;
				}
				string defId = pair.Key;
				// The name is localized now and captured with defId for the callback, so the story
				// uses the text from setup time.
				string name = _logic.Defs.units[defId].name.Localize();
				WatchRestriction(pair.Value.restriction, _unitRestrictions, () =>
				{
					FacebookOpenGraph.PostUnitUnlockStory(name, defId);
				});
			}
		}

		private void WatchRestriction(RestrictionsDef restrictionDef, List<IRestrictionEntry> restrictionList, Action callback)
		{
			// An already satisfied restriction gets no watcher and no story, so units unlocked
			// before setup are never posted.
			if (_dataCenter.RestrictionManager.IsRestrictionSatisfied(restrictionDef))
				return;

			IRestrictionEntry restriction = _dataCenter.RestrictionManager.WatchRestriction(restrictionDef);
			// Fires the story once, then removes and disposes its own watcher so
			// ClearUnitRestrictions does not dispose it again.
			restriction.Satisfied += () =>
			{
				callback();
				restrictionList.Remove(restriction);
				restriction.Dispose();
			};
			restrictionList.Add(restriction);
		}

		#endregion Unit Story
	}
}
