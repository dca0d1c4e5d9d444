/*
 * Holds an amount per resource name and provides the arithmetic and affordability checks used for
 * costs and balances. A missing name reads as 0, and setting null removes the name. The + and -
 * operators and Create build new instances, while GetData and enumeration expose the live
 * dictionary. The comparer and filter that GetDataSorted uses are virtual, so subclasses can
 * substitute their own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rambo.Configuration;

namespace Rambo.Models
{
	public class PlayerResources : IEnumerable<KeyValuePair<string, int>>
	{
        public const string Time = "time";
		public const string Real = "real";
		public const string Product = "product";
		public const string Bucks = "bucks";
		public const string Wood = "wood";
		public const string Stone = "stone";
		public const string Iron = "iron";
		public const string Loyalty = "loyality";
		public const string Force = "force";
        public const string LotteryToken = "lotteryToken";
        public const string ClanHhPoints = "clanHeadhantingPoints";

		public const string ResourceInsuranceConsumable = "insurance";


		private List<string> _resourceOrder;

		/// <summary>
		/// Copies each entry through SetResource, and a null dictionary gives an empty set. The
		/// constructor is protected, so outside code goes through Create.
		/// </summary>
		protected PlayerResources(Dictionary<string, int> resources) : this()
		{
			if (resources != null)
			{
				foreach (var kvp in resources)
				{
					SetResource(kvp.Key, kvp.Value);
				}
			}
		}

		private readonly Dictionary<string, int> _resources = new Dictionary<string, int>();

        public PlayerResources()
        { }

        public virtual IComparer<string> ResourceComparer
        {
            get { return Comparers.PlayerResources; }
        }

		/// <summary>
		/// The filter and the comparer both come from Comparers.PlayerResources.
		/// </summary>
		public virtual IFilter<string> ResourceFilter
		{
			get { return Comparers.PlayerResources; }
		}

		/// <summary>
		/// No resources: a cost of nothing.
		/// </summary>
		public static PlayerResources Create()
		{
			return new PlayerResources();
		}

		public static PlayerResources Create(Dictionary<string, int> resources)
		{
			return new PlayerResources(resources);
		}

		public static PlayerResources Create(string res, int amount)
		{
			var r = new PlayerResources();
			r.SetResource(res, amount);
			return r;
		}

		public int GetResource(string resourceName)
		{
			if (_resources.ContainsKey(resourceName)) return _resources[resourceName];
			return 0;
		}
		public void SetResource(string resourceName, int? value)
		{
			// A null value deletes the entry rather than storing 0, so Count and enumeration no
			// longer include it.
			if (value.HasValue) _resources[resourceName] = value.Value;
			else _resources.Remove(resourceName);
		}


		public int this[string resourceName]
		{
			get { return GetResource(resourceName); }
		}

        public List<KeyValuePair<string, int>> GetDataSorted()
        {
            // Entries rejected by ResourceFilter are left out, and the rest are ordered by
            // ResourceComparer into a new list.
            return _resources.Where(p => ResourceFilter.IsAvailable(p.Key)).OrderBy(p => p.Key, ResourceComparer).ToList();
        }


		/// <summary>
		/// Holding 30 wood against a need of 50 gives a deficit of wood 20. deficitResources stays
		/// null when every need is met, so it is null exactly when this returns true.
		/// </summary>
		public bool IsEnough(PlayerResources requireResources, out PlayerResources deficitResources)
		{
			deficitResources = null;

			foreach (var req in requireResources)
			{
				var current = GetResource(req.Key);
				if (current < req.Value)
				{
					deficitResources = deficitResources ?? new PlayerResources();
					deficitResources.SetResource(req.Key, req.Value - current);
				}
			}

			return deficitResources == null;
		}

        /// <summary>
        /// Checks the costs in order against one running copy of the balance, so each cost sees
        /// what the earlier ones left. Holding 100 stone, two costs of 60 give a deficit of 20 on
        /// the second. A shortfall drains that resource to 0 rather than below. With separateCosts,
        /// each short cost adds its own entry, so list positions don't match the costs array;
        /// otherwise all shortfalls are summed into one entry.
        /// </summary>
        public bool IsEnough(PlayerResources[] costs, out List<PlayerResources> deficitResources, bool separateCosts)
		{
			// clone
			var tempResources = Create(_resources);
			deficitResources = new List<PlayerResources>();

			foreach (var cost in costs)
			{
				PlayerResources deficit = null;
				foreach (var req in cost)
				{
					var current = tempResources.GetResource(req.Key);
					if (current < req.Value)
					{
						deficit = deficit ?? new PlayerResources();
						deficit.SetResource(req.Key, req.Value - current);
					}
					tempResources.SetResource(req.Key, Math.Max(current - req.Value, 0));
				}

				if (deficit != null)
				{
					if (separateCosts)
					{
						deficitResources.Add(deficit);
					}
					else
					{
						if (!deficitResources.Any())
						{
							deficitResources.Add(deficit);
						}
						else
						{
							deficitResources[0] += deficit;
						}
					}
				}
			}

			return !deficitResources.Any();
		}

        public bool IsEnough(PlayerResources resources)
        {
	        // Makes the same check without building a deficit, and an empty requirement is always
	        // enough.
	        return resources.All(resPair => GetResource(resPair.Key) >= resPair.Value);
        }

        public bool IsEnough(string resource, int value)
        {
            return GetResource(resource) >= value;
        }

		public PlayerResources AddResources(PlayerResources resToAdd)
		{
			return this + resToAdd;
		}

		public static PlayerResources operator +(PlayerResources res1, PlayerResources res2)
		{
			// Both operators build a new instance and leave the operands unchanged. Names present
			// only in res2 are added, so subtraction can produce negative amounts: {} minus {wood:
			// 5} gives {wood: -5}.
			var res = new Dictionary<string, int>(res1._resources);
			foreach (var pair in res2)
			{
				if (res.ContainsKey(pair.Key)) res[pair.Key] += pair.Value;
				else res.Add(pair.Key, pair.Value);
			}
			return Create(res);
		}

		public static PlayerResources operator -(PlayerResources res1, PlayerResources res2)
		{
			var res = new Dictionary<string, int>(res1._resources);
			foreach (var pair in res2)
			{
				if (res.ContainsKey(pair.Key)) res[pair.Key] -= pair.Value;
				else res.Add(pair.Key, -pair.Value);
			}
			return Create(res);
		}

		public int Count()
		{
			return _resources.Count;
		}

		public Dictionary<string, int> GetData()
		{
			// Returns the internal dictionary, so changes made through it alter this instance.
			return _resources;
		}
		#region Implementation of IEnumerable

		public IEnumerator<KeyValuePair<string, int>> GetEnumerator()
		{
			return _resources.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		/// <summary>
		/// Produces text such as {wood: 5, stone: 3}, in the dictionary's enumeration order.
		/// </summary>
		public override string ToString()
		{
			var result = new StringBuilder();
			result.Append("{");
			bool first = true;
			foreach (var pair in _resources)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					result.Append(", ");
				}
				result.Append(pair.Key);
				result.Append(": ");
				result.Append(pair.Value);
			}
			result.Append("}");
			return result.ToString();
		}
		#endregion
	}
}
