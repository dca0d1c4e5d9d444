/*
 * Collects per-source perk values for the source names Skin, Clan and Statues, which come from the
 * enum member names, using a query supplied by the caller.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;

namespace Rambo.Perks
{
	public static class PerkSource
	{
		public enum Type
		{
			Skin,
			Clan,
			Statues
		}

		public static List<string> GetAllTypes()
		{
			var types = new List<string>();
			var vals = Enum.GetValues(typeof(Type));
			foreach (var val in vals)
				types.Add(val.ToString());
			return types;
		}

		/// <summary>
		/// Calls the query once per source name and keeps only positive values. sumValue is added
		/// to, not reset. For example, Skin 2, Clan 0 and Statues 1.5 give two pairs and raise
		/// sumValue by 3.5.
		/// </summary>
		public static List<Pair<string, float>> GetPerks(ref float sumValue, Func<string, double> query)
		{
			List<Pair<string, float>> result = new List<Pair<string, float>>();

			foreach (var type in GetAllTypes())
			{
				float val = (float) query(type);
				if (val <= 0.0f)
					continue;
				result.Add(new Pair<string, float>(type, val));
				sumValue += val;
			}

			return result;
		}

		/// <summary>
		/// Same as GetPerks, but param is passed to the query as its first argument, ahead of the
		/// source name.
		/// </summary>
		public static List<Pair<string, float>> GetPerksWithParam(string param, ref float sumValue,
			Func<string, string, double> query)
		{
			List<Pair<string, float>> result = new List<Pair<string, float>>();

			foreach (var type in GetAllTypes())
			{
				float val = (float) query(param, type);
				if (val <= 0.0f)
					continue;
				result.Add(new Pair<string, float>(type, val));
				sumValue += val;
			}

			return result;
		}
	}
}
