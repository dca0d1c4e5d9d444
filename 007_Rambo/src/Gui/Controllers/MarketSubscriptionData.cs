/*
 * Market entry for a subscription: it has no DefId or Def and a RequiredLevel of -1, and carries
 * only the subscription id and its product ids.
 */
using System.Collections.Generic;
using Rambo.Gui.Data;

namespace Rambo.Gui.Controllers
{
	internal class MarketSubscriptionData : MarketElementData
	{
		public MarketSubscriptionData(string subscriptionId, List<string> products) : base(null, null, -1)
		{
			this.SubscriptionId = subscriptionId;
			this.Products = products;
		}

		public readonly string SubscriptionId;

		public readonly List<string> Products;
	}
}
