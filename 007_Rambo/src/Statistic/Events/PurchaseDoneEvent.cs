/*
 * Statistics event for a real-money purchase. It has JSON-named transaction fields and fills a
 * DeltaDNA "transaction" game event. AddDDnaParams adds user and product data, resource amounts
 * and maximums, offer data via SetEventOfferData, and platform-specific receipt data.
 */
using Elravan.Log;
using Rambo.SharedLogic;
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.PurchaseDone)]
	public class PurchaseDoneEvent : OfferEventBase
	{
		[JsonName("tier_name")]
		public string ProductId { get; set; }

		[JsonName("bought_amt")]
		public int BoughtAmt { get; set; }

		[JsonName("window_name")]
		public string WindowName { get; set; }

		[JsonName("trans_sum")]
		public int Price { get; set; }

		[JsonName("trans_currency")]
		public string Currency { get; set; }

		[JsonName("trans_id")]
		public string OrderId { get; set; }

		[JsonName("trans_sum_us_eqv")]
		public string PriceUsd { get; set; }

		[JsonName("sig")]
		public string Signature { get; set; }

		[JsonName("receipt")]
		public string Receipt { get; set; }

		public string CohortGroup { get; set; }

		public override string DDnaEventName()
		{
			return "transaction";
		}

		public override void AddDDnaParams(DeltaDNA.GameEvent gameEvent, ISharedLogic logic)
		{
			gameEvent.AddParam("paymentCountry", Country).AddParam("transactionName", "REAL PURCHASE")
				.AddParam("transactionType", "PURCHASE").AddParam("userLevel", UserLevel)
				.AddParam("userScore", UserRating).AddParam("userRating", UserRating)
				.AddParam("userXP", logic.Data.self.player.exp).AddParam("productID", ProductId);

			// The purchase is recorded as BoughtAmt of premium virtual currency received in
			// exchange for Price in Currency spent.
			gameEvent.AddParam("productsReceived", new DeltaDNA.Product().AddVirtualCurrency("REAL", "PREMIUM", BoughtAmt));
			gameEvent.AddParam("productsSpent", new DeltaDNA.Product().SetRealCurrency(Currency, Price));

			gameEvent.AddParam("bucksAmt", BucksAmt);
			gameEvent.AddParam("bucksAmtMax", BucksAmtMax);
			gameEvent.AddParam("woodAmt", WoodAmt);
			gameEvent.AddParam("woodAmtMax", WoodAmtMax);
			gameEvent.AddParam("stoneAmt", StoneAmt);
			gameEvent.AddParam("stoneAmtMax", StoneAmtMax);
			gameEvent.AddParam("ironAmt", IronAmt);
			gameEvent.AddParam("ironAmtMax", IronAmtMax);
			gameEvent.AddParam("productAmt", ProductAmt);
			gameEvent.AddParam("productAmtMax", ProductAmtMax);
			gameEvent.AddParam("realsAmt", RealsAmt);
			gameEvent.AddParam("hqLevel", HqLevel);
			
			
			// cohortGroup is sent only when set.
			if (CohortGroup != null)
			{
				gameEvent.AddParam("cohortGroup", CohortGroup);
			}
			
			SetEventOfferData(gameEvent);
			
			if (!string.IsNullOrEmpty(OrderId))
			{
				gameEvent.AddParam("transactionID", OrderId);
			}

			// On iPhone the Signature alone is sent as the receipt. Every other platform is
			// labelled GOOGLE and needs both Signature and Receipt.
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				gameEvent.AddParam ("transactionServer", "APPLE");
				if (Signature != null)
				{
					gameEvent.AddParam("transactionReceipt", Signature);
				}
			}
			else
			{
				gameEvent.AddParam ("transactionServer", "GOOGLE");
				if (Signature != null && Receipt != null)
				{
					gameEvent.AddParam ("transactionReceiptSignature", Signature);
					try {
						Dictionary<string, object> obj = 
							JsonReader.Deserialize<Dictionary<string, object>> (Receipt);
						// Only the receipt's "data" field is sent. A missing "data" key or bad
						// JSON throws, and the catch logs it after the signature has already been
						// added.
						if ( obj != null && obj ["data"] != null )
						{
							gameEvent.AddParam ("transactionReceipt", obj["data"]);
						}
					} catch (Exception) {
						Tracer.LogError ("Error converting Google receipt to json", TagType.General);
					}
				}
			}
		}
	}
}
