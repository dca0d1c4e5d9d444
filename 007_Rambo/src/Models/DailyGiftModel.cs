/*
 * Tracks the daily gift and the free chest together and collects both in one call. When both are
 * gone, it dispatches DailyGiftsCollected, checked after each free chest change and after a daily
 * gift is received.
 */
using System.Linq;
using Rambo.Fx.Chest;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;

namespace Rambo.Models
{
	public class DailyGiftModel : ModelBase
	{
		public bool IsDailyGiftCollected => !Logic.Queries.IsDailyGiftCollectAvailable();

		/// <summary>
		/// Both the daily gift and the free chest must be gone.
		/// </summary>
		public bool IsAllGiftsCollected => IsDailyGiftCollected && !FreeChestModel.IsChestAvailable;

		public bool IsFeatureAvailable => Logic.Queries.HasAvailableDailyGifts();

		private FreeChestModel FreeChestModel => DataCenter.FreeChestModel;

		
		public DailyGiftModel()
		{
		}

		private void OnFreeChestChanged(FreeChestChanged parameters)
		{
			TrySendCollectedEvent();
		}

		private void TrySendCollectedEvent()
		{
			if (!IsAllGiftsCollected)
			{
				return;
			}

			Use<IEventDispatcher>().Dispatch(new DailyGiftsCollected());
		}

		private void TryCollectFreeChest()
		{
			if (!FreeChestModel.IsChestAvailable)
			{
				return;
			}

			FreeChestModel.ClaimChest();
		}

		private void TryCollectDailyGift()
		{
			if (IsDailyGiftCollected)
			{
				return;
			}

			var pendingGift = Logic.Queries.GetPendingDailyGift();
			
			// The pending gift is read before the command, so the callback displays what was
			// received.
			Logic.Commands.ReceiveDailyGift(result =>
			{
				var chestManager = new OpenChestManager(this);
				var chestToken = Enumerable.Empty<string>();

				foreach (var reward in pendingGift)
				{
					if (reward.Value.chests != null)
					{
						// Each chest id is repeated by its count, so {"a": 2} yields a, a.
						chestToken = reward.Value.chests.SelectMany(chest => Enumerable.Repeat(chest.Key, chest.Value));
					}
				}

				chestManager.ShowCommonReward(chestToken, result, null);

				TrySendCollectedEvent();
			});
		}

		public void CollectReward()
		{
			TryCollectFreeChest();
			TryCollectDailyGift();
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();

			// Subscribing only once the container is set makes the dispatcher available.
			Dispatcher.Subscribe<FreeChestChanged>(this, OnFreeChestChanged);
		}
	}
}
