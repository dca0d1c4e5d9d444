/*
 * Builds the premium market carousel entries and handles taps on them. Init fills the entry list
 * in a fixed order: offerwall, in-app products, chests, buffs, then builders. Only after that does
 * the base carousel initialise. SetEnvironment has to run before Init, because entry creation
 * reads both the market manager and the payment manager. Create attaches this class's click
 * handlers to each new element. An in-app purchase first saves payment data on the server and only
 * then starts the store purchase. A blocking overlay stays up until a success, failure or
 * save-error handler takes it down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Payments;
using Elravan.Resources;
using Elravan.Server;
using Prime31;
using Rambo.Gui.Controllers.ChestInfo;
using Rambo.Gui.Controllers.Elements.Market;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Scenarios;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
	internal class PremiumMarketContent : ScreenCarouselContent<MarketElementData>
	{
		/// <summary>
		/// Chest entries are tagged FreeChestItem or CommonChestItem when the list is built, and
		/// OnChestItemClicked picks its dialog from this tag; UniqueFreeChestItem opens the chest
		/// dialog in free mode.
		/// </summary>
		public enum PremiumElementType
		{
			Real,
			FreeChestItem,
			UniqueFreeChestItem,
			CommonChestItem,
			BuffItem,
			BuilderItem
		}

		private IPaymentManager _payments;

		private MarketManager _marketManager;

		/// <summary>
		/// Holds the task from the most recent SavePaymentData call, so its Error subscription can
		/// be removed before a new save starts.
		/// </summary>
		private ServerCommandTask _savePaymentDataTask;

		/// <summary>
		/// Entries are added before base.Init runs.
		/// </summary>
		public override void Init()
		{
			InitWithPremiumItems();
			base.Init();
		}

		/// <summary>
		/// Stores the managers that entry creation and the click handlers rely on; this has to be
		/// called before Init.
		/// </summary>
		public void SetEnvironment(IPaymentManager paymentManager, MarketManager marketManager, ScreenMarket screen)
		{
			_payments = paymentManager;
			_marketManager = marketManager;
		}

		/// <summary>
		/// Every element this creates subscribes to all five handlers of this content, so each
		/// element's taps reach the shared purchase and dialog flow here.
		/// </summary>
		public override ICarouselItem<MarketElementData> Create(RectTransform parent)
		{
			PremiumElement premiumElement = _itemPrefab.gameObject.InstantiateInParent<PremiumElement>(parent);
			premiumElement.SetEnvironment(_logic, _dataCenter, _marketManager);
			premiumElement.InAppClicked += OnInAppItemClicked;
			premiumElement.BuffClicked += OnBuffItemClicked;
			premiumElement.BuilderClicked += OnBuilderClicked;
			premiumElement.ChestClicked += OnChestItemClicked;
			premiumElement.OfferwallClicked += OnOfferwallClicked;
			return premiumElement;
		}

		/// <summary>
		/// Returns the first non-null entry whose Equals accepts the string id, or null when none
		/// does.
		/// </summary>
		protected override MarketElementData GetScrollEntry(string element)
		{
			return _entries.FirstOrDefault((MarketElementData e) => e != null && e.Equals(element));
		}

		private void InitWithPremiumItems()
		{
			CreateOfferwallEntity();
			CreateInAppEntities();
			CreateChestsEntities();
			CreateBuffsEntities();
			CreateBuildersEntities();
		}

		private void CreateChestsEntities()
		{
			string chestId = _dataCenter.FreeChestModel.ChestId;
			// Keeps only chests the market manager marks as active. Sorting on limited == null
			// places limited chests first, because false orders before true; uiOrder then breaks
			// ties, so limited chests with uiOrder 1 and 2 come before an unlimited chest with
			// uiOrder 0.
			List<string> list = _logic.Defs.chests.Keys.Where((string id) => _marketManager.ActiveChestSelector(id)).OrderBy((string z) => _logic.Defs.chests[z].limited == null).ThenBy((string z) => _logic.Defs.chests[z].uiOrder).ToList();
			foreach (string item in list)
			{
				ChestDef chestDef = _logic.Defs.chests[item];
				// The current free chest gets a FreeChestItem entry. If it is not flagged tutorial
				// or free, the check below also gives it a second, CommonChestItem entry.
				if (item == chestId)
				{
					_entries.Add(new MarketChestData(item, PremiumElementType.FreeChestItem));
				}
				// Only a true tutorial or free flag keeps a chest out of the purchasable list.
				if (_logic.Defs.chests[item].tutorial == true || _logic.Defs.chests[item].free == true)
				{
					continue;
				}
				MarketChestData entry = new MarketChestData(item, PremiumElementType.CommonChestItem);
				_entries.Add(entry);
			}
		}

		private void CreateBuffsEntities()
		{
			IOrderedEnumerable<KeyValuePair<string, BuffDef>> orderedEnumerable = _logic.Defs.buffs.OrderBy((KeyValuePair<string, BuffDef> x) => x.Value.uiOrder);
			foreach (KeyValuePair<string, BuffDef> item in orderedEnumerable)
			{
				MarketBuffData entry = new MarketBuffData(item.Key, item.Value);
				_entries.Add(entry);
			}
		}

		private void CreateBuildersEntities()
		{
			// Only the first builders base on the map is looked at, and it is listed only while it
			// can still be upgraded.
			BuildersBaseModel buildersBaseModel = _dataCenter.MapModel.GetMapItems<BuildersBaseModel>().FirstOrDefault();
			if (buildersBaseModel != null && buildersBaseModel.CanUpgrade())
			{
				MarketBuildersData entry = new MarketBuildersData(buildersBaseModel);
				_entries.Add(entry);
			}
		}

		/// <summary>
		/// Products tied to a subscription are grouped under that subscription id, and each group
		/// becomes one subscription entry added after all standalone products. For example, A and B
		/// linked to S plus an unlinked C give entries C, then S with [A, B].
		/// </summary>
		private void CreateInAppEntities()
		{
			IList<string> availableProducts = GetAvailableProducts(_logic);
			Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
			foreach (string item in availableProducts)
			{
				string subscriptionId = GetSubscriptionId(item);
				if (subscriptionId != null)
				{
					if (!dictionary.ContainsKey(subscriptionId))
					{
						dictionary[subscriptionId] = new List<string>();
					}
					dictionary[subscriptionId].Add(item);
					continue;
				}
				MarketInAppData entry = new MarketInAppData(item, _payments);
				_entries.Add(entry);
			}
			foreach (KeyValuePair<string, List<string>> item2 in dictionary)
			{
				_entries.Add(new MarketSubscriptionData(item2.Key, item2.Value));
			}
		}

		/// <summary>
		/// Goes from the product's valueId to its product value reward, returning the linked
		/// subscription id, or null when the reward has no subscription.
		/// </summary>
		private string GetSubscriptionId(string productId)
		{
			string valueId = _logic.Defs.products[productId].valueId;
			ProductValueRewardDef_subscription subscription = _logic.Defs.productValues[valueId].reward.subscription;
			return (subscription != null) ? subscription.subscriptionLink.subscriptionId : null;
		}

		private void CreateOfferwallEntity()
		{
			// The offerwall entry is added only if the ad is available at the moment the list is
			// built.
			if (Rambo.Ads.AdsManager.Instance.IsAdAvailable(Rambo.Ads.AdsManager.AdPlacements.Offerwall))
			{
				_entries.Add(new MarketOfferwallData("offerwall"));
			}
		}

		public IList<string> GetAvailableProducts(Rambo.SharedLogic.ISharedLogic logic)
		{
			// Keeps only the ids of the products DefTools reports as available, dropping their
			// defs.
			return DefTools.GetAvailableProducts(logic).Select((KeyValuePair<string, ProductDef> x) => x.Key).ToList();
		}

		/// <summary>
		/// While the tutorial is active, the free chest is claimed straight away once its available
		/// time has come, and the entries are rebuilt when the claim completes. Otherwise the
		/// entry's type decides the outcome: a free chest starts the daily gifts scenario, a unique
		/// free chest opens the info dialog in free mode, and anything else opens it in buy mode
		/// with an auto-close timer.
		/// </summary>
		private void OnChestItemClicked(PremiumElement elem, MarketChestData marketChestData)
		{
			string defId = marketChestData.DefId;
			FreeChestModel freeChestModel = _dataCenter.FreeChestModel;
			if (_dataCenter.Tutorial.IsTutorActive && defId == freeChestModel.ChestId)
			{
				long time = _logic.TimeProvider.GetTime();
				double chestAvailableTime = freeChestModel.ChestAvailableTime;
				if (time >= chestAvailableTime)
				{
					_logic.Commands.ClaimFreeChest(defId, delegate(OpenChestTask oct)
					{
						oct.Complete += delegate
						{
							InitWithPremiumItems();
						};
						_marketManager.ForceDisableNew(MarketType.Premium, elem.name);
					});
					return;
				}
			}
			if (marketChestData.Type == PremiumElementType.FreeChestItem)
			{
				_container.Use<IScenarioService>().StartScenario<ShowDailyGiftsScenario>(null, delegate
				{
					// The element may have been destroyed by the time the scenario ends, so it is
					// checked before its chest view is refreshed.
					if (elem != null && elem.ChestInitHandler != null)
					{
						elem.ChestInitHandler.InitFreeChestItem();
					}
				});
				return;
			}
			ChestInfoDialog chestInfoDialog = _guiManager.ShowDialog<ChestInfoDialog>(true);
			if (marketChestData.Type == PremiumElementType.UniqueFreeChestItem)
			{
				chestInfoDialog.InitFree(defId, elem);
				return;
			}
			chestInfoDialog.InitBuy(defId);
			ScheduleChestDialogAutoClose(chestInfoDialog, defId);
		}

		/// <summary>
		/// Only limited chests or chests with an active sale get an auto-close timer. Closing the
		/// dialog by hand removes the tick, so it cannot fire on a closed dialog.
		/// </summary>
		private void ScheduleChestDialogAutoClose(ChestInfoDialog dialog, string chestId)
		{
			ChestDef chestDef = _logic.Defs.chests[chestId];
			SaleData activeChestSale = _dataCenter.SalesModel.GetActiveChestSale(chestId);
			if (chestDef.limited != null || activeChestSale != null)
			{
				ITickEvent tick = _logic.MapTicks.AddIn(CalculateChestDialogAutoCloseDelay(chestDef.limited, activeChestSale), delegate
				{
					if (dialog != null)
					{
						dialog.Close();
					}
				});
				dialog.CloseHandler += delegate
				{
					_logic.MapTicks.Remove(tick);
				};
			}
		}

		/// <summary>
		/// The delay runs to whichever ends first, the activity or the sale, less 1000, and is
		/// never negative. For example, time 10000, activity finish 15000 and sale end 13000 give
		/// min(5000, 3000) - 1000 = 2000.
		/// </summary>
		private double CalculateChestDialogAutoCloseDelay(ChestLimitedDef chestLimited, SaleData sale)
		{
			long time = _logic.TimeProvider.GetTime();
			double delay = double.MaxValue;
			if (chestLimited != null)
			{
				ActivityModel activityModel = _dataCenter.ActivitiesModel[chestLimited.activityId];
				delay = activityModel.FinishTime - (double)time;
			}
			if (sale != null)
			{
				delay = Math.Min(delay, sale.startTime + sale.duration - (double)time);
			}
			delay -= 1000.0;
			return (!(delay <= 0.0)) ? delay : 0.0;
		}

		private void OnBuilderClicked(BuildersBaseModel buildersBaseModel)
		{
			// The price shown and checked is the "real" entry of the instant upgrade cost.
			int num = buildersBaseModel.GetInstantUpgradeCost()["real"];
			SimpleDialog simpleDialog = _guiManager.ShowDialog<SimpleDialog>(true);
			simpleDialog.InitOkDialog("market_item_builder_buy_dialog_title".Localize(), "market_item_builder_buy_dialog_description".Localize(num), num.ToString().AsLocalized());
			simpleDialog.InitCostCheck(buildersBaseModel.GetInstantUpgradeCost());
			simpleDialog.OnOkCallback += delegate
			{
				// After a successful upgrade the player market screen is closed, if it is open,
				// and the builder's new mark is cleared.
				buildersBaseModel.Upgrade(true, true, delegate
				{
					_guiManager.TryGet(delegate(ScreenPlayerMarket z)
					{
						z.Close();
					});
					_marketManager.ForceDisableNew(MarketType.Premium, buildersBaseModel.Def.name);
				});
			};
		}

		private void OnBuffItemClicked(string defId, BuffDef def)
		{
			PlayerResources playerResources = PlayerResources.Create(def.buyCost);
			int resource = playerResources.GetResource("real");
			string key;
			// If a buff of the same type is still running longer than this buff's duration, only
			// an information dialog appears and nothing is bought. For example, 7200 left against
			// a duration of 3600 stops here. Any shorter positive remainder switches the text to
			// the alert variant.
			double firstActiveBuffOfTypeTimeLeft = _logic.Queries.GetFirstActiveBuffOfTypeTimeLeft(def.type, _logic.TimeProvider.GetTime());
			if (firstActiveBuffOfTypeTimeLeft > 0.0)
			{
				if (firstActiveBuffOfTypeTimeLeft > (double)def.duration)
				{
					_guiManager.ShowDialog<SimpleDialog>(true).InitOkDialog("buy_buff_dialog_title".Localize(), "buy_buff_dialog_description_with_cancel".Localize(), "ok_button".Localize());
					return;
				}
				key = "buy_buff_dialog_description_with_alert";
			}
			else
			{
				key = "buy_buff_dialog_description";
			}
			SimpleDialog simpleDialog = _guiManager.ShowDialog<SimpleDialog>(true);
			simpleDialog.InitOkDialog("buy_buff_dialog_title".Localize(), key.Localize(def.name.Localize(), resource), resource.ToString().AsLocalized());
			simpleDialog.InitCostCheck(playerResources);
			simpleDialog.OnOkCallback += delegate
			{
				// After activation the main screen's shield status is refreshed and the player
				// market screen is closed.
				_logic.Commands.ActivateBuff(defId, false, delegate
				{
					_guiManager.TryGet(delegate(ScreenMain screen)
					{
						screen.InitShieldStatus();
					});
					_guiManager.TryGet(delegate(ScreenPlayerMarket screen)
					{
						screen.Close();
					});
					_marketManager.ForceDisableNew(MarketType.Premium, defId);
				});
			};
		}

		private void OnInAppItemClicked(string id)
		{
			// Each handler is removed before it is added, so repeated taps never subscribe it
			// twice.
			BlockingOverlay.Show(_guiManager, "blocking_overlay_purchase".Localize());
			_payments.PurchaseSucceeded -= OnPurchaseComplete;
			_payments.PurchaseSucceeded += OnPurchaseComplete;
			_payments.PurchaseFailed -= OnPurchaseFailed;
			_payments.PurchaseFailed += OnPurchaseFailed;
			SavePaymentData(id);
		}

		/// <summary>
		/// Drops every purchase subscription, including the Google IAB failure listener, before
		/// hiding the overlay and showing the success warning.
		/// </summary>
		private void OnPurchaseComplete(IPayment payment)
		{
			Tracer.Log("PremiumMarketContent.OnPurchaseComplete, payment.PurchaseData = " + payment.PurchaseData, TagType.Payments);
			_payments.PurchaseSucceeded -= OnPurchaseComplete;
			_payments.PurchaseFailed -= OnPurchaseFailed;
			GoogleIABManager.purchaseFailedEvent -= OnPaymentClose;
			CloseOverlay();
			_guiManager.ShowWarning("purchasing_item_success".Localize(), -1f);
		}

		private void ClearSavePaymentDataTask()
		{
			if (_savePaymentDataTask != null)
			{
				_savePaymentDataTask.Error -= OnSavePaymentError;
			}
			_savePaymentDataTask = null;
		}

		private void SavePaymentData(string productId)
		{
			ClearSavePaymentDataTask();
			// The store purchase starts only after the server has saved the payment data; the new
			// mark is cleared using the product's valueId rather than its id.
			_savePaymentDataTask = _logic.ServerCommands.SavePaymentData(productId, delegate
			{
				_payments.Purchase(productId);
				string valueId = _logic.Defs.products[productId].valueId;
				_marketManager.ForceDisableNew(MarketType.Premium, valueId);
			});
			_savePaymentDataTask.Error += OnSavePaymentError;
		}

		private void OnSavePaymentError(IProcessingTask processingTask)
		{
			ClearLocks();
		}

		private void OnPurchaseFailed(IPayment payment)
		{
			Tracer.Log("PremiumMarketContent.OnPurchaseFailed", TagType.Payments);
			OnPaymentClose(null, payment.LastErrorResponseCode);
		}

		/// <summary>
		/// The listener is always removed first. With response -1002 it is added again and the
		/// locks stay in place; any other code clears them and shows the error.
		/// </summary>
		private void OnPaymentClose(string message, int response)
		{
			GoogleIABManager.purchaseFailedEvent -= OnPaymentClose;
			if (response == -1002)
			{
				GoogleIABManager.purchaseFailedEvent += OnPaymentClose;
			}
			else
			{
				ClearLocks();
			}
		}

		/// <summary>
		/// Shared by the save-error and purchase-failure paths; it unsubscribes the payment
		/// handlers, hides the overlay and alerts the player.
		/// </summary>
		private void ClearLocks()
		{
			_payments.PurchaseSucceeded -= OnPurchaseComplete;
			_payments.PurchaseFailed -= OnPurchaseFailed;
			CloseOverlay();
			_guiManager.ShowAlert("purchasing_item_error".Localize());
		}

		private void OnOfferwallClicked()
		{
			_guiManager.ShowScreen<Rambo.Ads.AdTaskSelectScreen>().Init();
		}

		private void CloseOverlay()
		{
			BlockingOverlay.Hide(_guiManager);
		}
	}
}
