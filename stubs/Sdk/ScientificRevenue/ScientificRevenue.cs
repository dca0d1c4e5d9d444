// Stand-in for the Scientific Revenue plugin's types that the client names: the notifier contract, tags, balance reasons and payment wall data.
using System;
using System.Collections.Generic;

namespace ScientificRevenuePlugin
{
	public enum SRBalanceIncreaseReason
	{
	}

	public class SrTag
	{
	}

	public class SRPaymentWallSlot
	{
		public string sku;
		public string title;
		public string adjustment;
		public string extra;
		public int displayPosition;
		public Dictionary<string, int> redemptionValue = new Dictionary<string, int>();
	}

	public class WallDisplayData
	{
	}

	public interface ISrNotifier : IDisposable
	{
		string GoldWallid { get; set; }

		void NotifyGoldShopDisplayed();

		void NotifyOfferWallDisplayed(string wallId);

		void NotifyBalanceIncreaseAfterPurchaise(int amount, string transactionId);

		void NotifyPurchaiseStarted(string wallId, int slotId);

		void NotifyWallClosed();

		void AddTag(SrTag tag);

		void RemoveTag(SrTag tag);

		void NotifyGoldGain(int delta, int newValue, SRBalanceIncreaseReason reason);

		void NotifyRealBalance();

		void NotifyPurchaseSuccessIos(string wallId, int displayPosition, string receipt, string transactionId);

		void NotifyPurchaseSuccessAndroid(string wallId, int displayPosition, string sku, string googlePurchaseData, string signature);
	}
}
