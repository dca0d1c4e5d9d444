// Stand-in for the DeltaDNA SDK's event data: GameEvent collects its parameters, Product nothing; Configuration and PopupEventArgs hold settings.
using System;
using System.Collections.Generic;

namespace DeltaDNA
{
	public class GameEvent
	{
		public GameEvent(string name)
		{
			Name = name;
			Parameters = new Dictionary<string, object>();
		}

		public string Name { get; private set; }

		public Dictionary<string, object> Parameters { get; private set; }

		public GameEvent AddParam(string key, object value)
		{
			Parameters[key] = value;
			return this;
		}
	}

	public class Product
	{
		/// <summary>
		/// Type and amount are dropped here; DeltaDNA's Product keeps them as its real-currency
		/// parameters.
		/// </summary>
		public Product SetRealCurrency(string type, int amount)
		{
			return this;
		}

		public Product AddVirtualCurrency(string name, string type, int amount)
		{
			return this;
		}
	}

	public class Configuration
	{
		public string environmentKeyDev;
		public int environmentKey;
		public string collectUrl;
		public string engageUrl;
		public string clientVersion;
		public bool useApplicationVersion;
	}

	public class PopupEventArgs : EventArgs
	{
	}
}
