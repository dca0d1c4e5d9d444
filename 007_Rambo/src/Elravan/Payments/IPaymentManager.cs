/*
 * Payment service that holds in-app items and a prices-initialized flag. Purchase returns an
 * IPayment, and events report price setup and the success or failure of a purchase.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;

namespace Elravan.Payments
{
	public interface IPaymentManager : IModelService, IResettable
	{
		event Action PricesInited;
		event Action<IPayment> PurchaseSucceeded;
		event Action<IPayment> PurchaseFailed;

		bool PricesInitialized { get; }
		List<InAppItem> InAppItems { get; }
		void Init();
		IPayment Purchase(string productId);
		void SetPromotionInappVisibilityStatus(string productId, bool visible);
	}
}
