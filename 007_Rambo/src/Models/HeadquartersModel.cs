/*
 * Headquarters building model that extends resource storage with an upgrade preview and level-up
 * side effects. GetNewLevelItems builds the entries for the next level from three sources. These
 * are buildings unlocked in three market categories, units restricted to exactly the next HQ
 * level, and slot providers for map layouts and troop templates, each created per call and given
 * the data center's container. Level changes send an analytics event for certain levels, and an
 * upgrade that leaves Level at 3 registers local notifications.
 */
using System;
using System.Collections.Generic;
using Elravan;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.SharedLogic;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Extension;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Services.ModelServices;
using Elravan.Notifications;
using Rambo.Common;
using Rambo.Statistic;

namespace Rambo.Models
{
	public class HeadquartersModel : ResStorageBaseModel<HeadquartersDef, HeadquartersLevelDef>, INewItemsContainable
	{
		/// <summary>
		/// Source of a slot-based item. The preview compares GetAvailableCount at the current and
		/// next HQ level.
		/// </summary>
		interface INextLevelItemDataProvider
		{
			string Icon { get; }
			string Name { get; }
			string Description { get; }
			int GetAvailableCount(int headquarterLevel);
		}

		/// <summary>
		/// Reads troop-template defs and slot counts through the container, so it works only after
		/// ShareContainer has given it one.
		/// </summary>
		class TroopTemplateDataProvider : ContainerDependent, INextLevelItemDataProvider
		{
			#region Properties

			private IDataCenter DataCenter { get { return Container.Use<IDataCenter>(); } }
			private TroopsTemplatesModel Model { get { return DataCenter.TroopsTemplates; } }
			private TroopsTemplatesDef Def { get { return DataCenter.Defs.troopsTemplates; } }

			#endregion

			#region INextLevelItemDataProvider

			public string Icon { get { return Def.icon; } }
			public string Name { get { return Def.name; } }
			public string Description { get { return Def.description; } }

			public int GetAvailableCount(int headquarterLevel)
			{
				return Model.GetAvailableSlotsCount(headquarterLevel);
			}

			#endregion

			#region Constructor

			public TroopTemplateDataProvider()
			{

			}

			#endregion
		}

		/// <summary>
		/// Same role for map-layout slots, with counts taken from the shared logic queries.
		/// </summary>
		class MapLayoutDataProvider : ContainerDependent, INextLevelItemDataProvider
		{
			#region Properties

			private ISharedLogic Logic { get { return Container.Use<ISharedLogic>(); } }
			private MapLayoutsDef Def { get { return Logic.Defs.mapLayouts; } }

			#endregion

			#region INextLevelItemDataProvider

			/// <summary>
			/// Fixed icon key; name and description still come from defs.
			/// </summary>
			public string Icon { get { return "layouts"; } }
			public string Name { get { return Def.name; } }
			public string Description { get { return Def.desc; } }

			public int GetAvailableCount(int headquarterLevel)
			{
				return Logic.Queries.MapLayout.GetNumOfSlotsOnHqLevel(headquarterLevel);
			}

			#endregion

			#region Constructor

			public MapLayoutDataProvider()
			{

			}

			#endregion
		}

		/// <summary>
		/// Prefix only; SendCompleteHqLevelEvent appends the displayed level number.
		/// </summary>
		const string AppsflyerEventName = "completeHQlevel";

		public HeadquartersModel(MapItem item, HeadquartersDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		/// <summary>
		/// When upgrading and a next level exists, only the first base entry is kept. Example: with
		/// 10 levels, Level 8 is trimmed because 9 &lt; 10, while Level 9 returns the full list.
		/// </summary>
		public override List<ItemDetailsEntry> GetDetailsInfo(bool upgrade)
		{
			var entries = base.GetDetailsInfo(upgrade);

			if (upgrade && Level + 1 < Def.levels.Length)
			{
				return new List<ItemDetailsEntry> { entries[0] };
			}
			else
			{
				return entries;
			}
		}

		public bool UseStateView
		{
			get
			{
				return false;
			}
		}

		public List<NextLevelItemEntry> GetNewLevelItems()
		{
			// Level is a zero-based index into the levels, so the last index has no preview and
			// yields null.
			if (Level + 1 >= MapItemDef.levels.Length)
			{
				return null;
			}

			// 1. Get unlocked buildings per level
			// NOTE: We have hardcoded here MarketType list, because they are specific for NewLevelItemsPopup. 
			var newLevelEntries = MapItemDefExtension.GetNewLevelItems(
				MapItemDef, 
				new MarketType[] { MarketType.Defense, MarketType.Economy, MarketType.Support }, 
				Level, 
				_sharedLogic.Defs);

			// 2. Get new units - have hardcoded predicate of "unit have restriction on next hq level"
			Func<RestrictionsDef, bool> filter = restr => restr != null && restr.HasHeadquartersRestriction(out int restrVal) && restrVal == Level +1;
			// A unit is listed only when its headquarters restriction equals Level + 1 exactly, so
			// it appears at the one level that unlocks it.
			foreach (var unitDef in _sharedLogic.Defs.units.Values)
			{
				if (filter(unitDef.restriction))
				{
					newLevelEntries.Add(new NextLevelItemEntry(unitDef.icon, 0.5f, "new".Localize(), NextLevelItemEntry.StateType.New, unitDef.name, unitDef.desc));
				}
			}

			// 3. Get other new items (it consists from one which are constant):
			// 3.1. MapLayout slots
			// 3.2. Troop template slots
			AddNextLevelItems<MapLayoutDataProvider>(newLevelEntries);
			// Each provider adds at most one entry, and only if its slot count grows at the next
			// level.
			AddNextLevelItems<TroopTemplateDataProvider>(newLevelEntries);

			// Ordering comes from NextLevelItemEntry's own comparison, not from the order entries
			// were added.
			newLevelEntries.Sort();

			return newLevelEntries;
		}

		/// <summary>
		/// The provider needs the container before its counts are read. Example: 0 slots going to 1
		/// gives a "new" entry, and 2 going to 3 gives "x1" with the Plus state. An unchanged or
		/// lower count adds nothing.
		/// </summary>
		private void AddNextLevelItems<TDataProvider>(ICollection<NextLevelItemEntry> entries)
			where TDataProvider : ContainerDependent, INextLevelItemDataProvider, new()
		{
			var provider = new TDataProvider();
			_dataCenter.ShareContainer(provider);

			var currentSlotsCount = provider.GetAvailableCount(Level);
			var nextSlotsCount = provider.GetAvailableCount(Level + 1);
			var diff = nextSlotsCount - currentSlotsCount;
			if (diff <= 0)
			{
				return;
			}
			var isNew = currentSlotsCount == 0;
			var textMode = isNew ? "new".Localize() : ("x" + diff).AsLocalized();
			var stateMode = isNew ? NextLevelItemEntry.StateType.New : NextLevelItemEntry.StateType.Plus;
			entries.Add(new NextLevelItemEntry(provider.Icon, 0.5f, textMode, stateMode, provider.Name, provider.Description));
		}

		/// <summary>
		/// Every level change goes through the analytics check, whatever caused it.
		/// </summary>
		protected override void OnLevelChanged(int level)
		{
			base.OnLevelChanged(level);
			SendCompleteHqLevelEvent();
		}

		private void SendCompleteHqLevelEvent()
		{
			// The displayed level is one above the zero-based index. Level 4, 5 and 9 send
			// completeHQlevel5, completeHQlevel6 and completeHQlevel10.
			string levelStr = (Level + 1).ToString("D");

			if (Level == 4
				|| Level == 5
				|| Level == 9)
			{
				var d = new Dictionary<string, string>() { { "hqlevel", levelStr } };
				StatisticSystem.SendAppsFlyerEvent(AppsflyerEventName + levelStr, d);
			}
		}

		public override void Upgrade(bool instantly, bool spendReal, Action callback)
		{
			base.Upgrade(instantly, spendReal, callback);

			// Level is read right after base.Upgrade returns; index 3 is displayed as level 4.
			if (Level == 3) // hq Level is 3 ( indexes)
			{
				LocalNotificationManager.Instance.RegisterForLocalNotification(true);
			}
		}
	}
}
