/*
 * Shows a panel of daily reward items that appears only when the free chest is ready or chain
 * rewards can be claimed. Init takes the shared service container and then subscribes to
 * free-chest events and chain-data changes. Each of these events calls InitItems, which destroys
 * the current items and builds new ones from the current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Scenarios;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class FreeDailyPanel : MonoBehaviour, IDisposable, IEventSubscriber, IContainerDependent
	{
		[SerializeField] private DailyRewardItem _chestItemPrefab;
		IServiceContainer _container;
		DailyRewardsChainData _signeDailyRewardsChainData;
		readonly List<DailyRewardItem> _dailyItems = new List<DailyRewardItem>();

		void IContainerDependent.SetContainer(IServiceContainer container)
		{
			_container = container;
		}

		void IContainerDependent.OnContainerSet()
		{
		}

		void IContainerDependent.ShareContainer(IContainerDependent to)
		{
			to.SetContainer(_container);
		}

		/// <summary>
		/// Each of these properties resolves its service from the container every time it is read,
		/// so the container must be set first.
		/// </summary>
		ISharedLogic Logic => _container.Use<ISharedLogic>();
		IDataCenter DataCenter => _container.Use<IDataCenter>();
		IGuiManager GuiManager => _container.Use<IGuiManager>();
		IEventDispatcher EventDispatcher => _container.Use<IEventDispatcher>();
		IScenarioService ScenarioService => _container.Use<IScenarioService>();

		bool _inited;

		public void Init(IContainerDependent containerHolder)
		{
			// The container must be shared before the first service property is read below.
			containerHolder.ShareContainer(this);
			// Releasing first means that calling Init again does not leave a second subscription.
			EventDispatcher.Release(this);
			EventDispatcher.Subscribe<FreeChestChanged>(this, OnFreeChestChanged);
			Logic.Data.self.dailyRewardsChainDataChanged += SignOnChanges;
			// Hooks the chain data that exists now. The event above handles later replacements.
			SignOnChanges(Logic.Data.self.dailyRewardsChainData);
			InitItems();
			// Set last, so the SignOnChanges call above does not build the items before InitItems
			// does.
			_inited = true;
		}

		public void OnStreakCountChanged(int streak)
		{
			InitItems();
		}

		public void OnClaimedIdsChanged(int[] ids)
		{
			InitItems();
		}

		void Unsubscribe()
		{
			// Stays null until the first SignOnChanges call.
			if (_signeDailyRewardsChainData == null)
				return;

			_signeDailyRewardsChainData.claimedIdsChanged -= OnClaimedIdsChanged;
			_signeDailyRewardsChainData.streakCountChanged -= OnStreakCountChanged;
		}

		void SignOnChanges(DailyRewardsChainData newData)
		{
			Unsubscribe();

			_signeDailyRewardsChainData = newData;

			// The handlers go onto the chain data that Logic.Data.self holds now, and newData is
			// kept so Unsubscribe can detach them later.
			Logic.Data.self.dailyRewardsChainData.claimedIdsChanged += OnClaimedIdsChanged;
			Logic.Data.self.dailyRewardsChainData.streakCountChanged += OnStreakCountChanged;

			if (_inited)
				InitItems();
		}

		public void Dispose()
		{
			ClearItems();

			if (EventDispatcher != null)
			{
				EventDispatcher.Release(this);
			}

			if (Logic != null)
			{
				Logic.Data.self.dailyRewardsChainDataChanged -= SignOnChanges;
				Logic.Data.self.dailyRewardsChainData.claimedIdsChanged -= OnClaimedIdsChanged;
				Logic.Data.self.dailyRewardsChainData.streakCountChanged -= OnStreakCountChanged;
			}

			Unsubscribe();
		}

		void OnFreeChestChanged(FreeChestChanged parameters)
		{
			InitItems();
		}

		void InitItems()
		{
			// An inactive panel skips the rebuild. Only code outside this method turns the panel
			// back on after it hid itself.
			if (!gameObject.activeSelf)
				return;

			ClearItems();

			var lastAvailable = false;
			var now = Logic.TimeProvider.GetTime();

			if (DataCenter.FreeChestModel.IsChestAvailable)
			{
				var chestId = DataCenter.FreeChestModel.ChestId;
				var availableTime = DataCenter.FreeChestModel.ChestAvailableTime;

				if (now >= availableTime)
				{
					lastAvailable = true;
					var item = CreateItem();
					item.InitPanelChestItem(Logic, chestId);

					item.ClickCallback += _ => { ScenarioService.StartScenario<CollectDailyGiftsScenario>(); };
				}
			}

			// The chain item is built whether or not the chest was added, so the panel can show
			// both. It stays visible if either one exists.
			lastAvailable |= InitDailyRewardChainItem();

			// While a tutorial is active, the panel is always hidden.
			if (DataCenter.Tutorial.IsTutorActive)
				lastAvailable = false;

			gameObject.SetActive(lastAvailable);
		}

		bool InitDailyRewardChainItem()
		{
			var availableFreeDailyRewards = Logic.Queries.GetAvailableFreeDailyRewards();
			if (availableFreeDailyRewards.Length <= 0)
				return false;

			var item = CreateItem();

			// The item shows the highest value. For example, [2, 5] shows 5.
			item.InitPanelRewardItem(Logic, availableFreeDailyRewards.Max());
			item.ClickCallback += lastItem =>
			{
				GuiManager
					.ShowDialog<DailyRewardDialog>()
					.Init();
			};

			return true;
		}

		void ClearItems()
		{
			foreach (var dailyItem in _dailyItems)
			{
				// Items destroyed elsewhere compare equal to null in Unity and are skipped.
				if (dailyItem == null)
					continue;

				Destroy(dailyItem.gameObject);
			}

			_dailyItems.Clear();
		}

		DailyRewardItem CreateItem()
		{
			var item = _chestItemPrefab.gameObject.InstantiateInParent<DailyRewardItem>(gameObject.transform, false);
			_dailyItems.Add(item);

			return item;
		}
	}
}
