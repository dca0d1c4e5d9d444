/*
 * Turns a player's resource change record into a list of SrEventData entries, one per recognised
 * product in each currency string. convertPlayerStat reads up to four currency strings from the
 * record's params, treating received ones as gains and spent ones as losses, and hands each to
 * getEventData. getEventData parses the string into products, signs each amount, works out the
 * resulting balance from a resource snapshot with an optional cap, and for the real currency also
 * fills either an awarded id or a gain reason label. The entries are concatenated in a fixed
 * order: grind received, grind spent, premium received, premium spent.
 */
using evtedor.modules;

namespace evtedor.scientificRevenue
{
	public class ScientificRevenueConverter : haxe.lang.HxObject
	{
		public ScientificRevenueConverter(haxe.lang.EmptyObject empty)
		{
		}

		public ScientificRevenueConverter()
		{
		}

		/// <summary>
		/// Starts from an empty array and appends the entries for each currency field that is
		/// present, so a record with none of the four fields yields an empty array rather than
		/// null.
		/// </summary>
		static public haxe.root.Array convertPlayerStat(object statData)
		{
			haxe.root.Array result = new haxe.root.Array(new object[0]);
			object statParams = haxe.lang.Runtime.getField(statData, "params", 1836776262, true);

			string grindReceived = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(statParams, "grindReceived", 1978062037, true));
			// The same params object is passed as both resources and reason, so balances and the
			// awarded id come from it; the clan reason is null, which sends real-currency gains
			// through getRMTGainReason.
			if (grindReceived != null) result = result.concat(getEventData(grindReceived, statParams, false, statParams, null, getStatReason(statData)));

			string grindSpent = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(statParams, "grindSpent", 833091386, true));
			if (grindSpent != null) result = result.concat(getEventData(grindSpent, statParams, true, statParams, null, getStatReason(statData)));

			string premiumReceived = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(statParams, "premiumReceived", 762557080, true));
			if (premiumReceived != null) result = result.concat(getEventData(premiumReceived, statParams, false, statParams, null, getStatReason(statData)));

			string premiumSpent = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(statParams, "premiumSpent", 1970549143, true));
			if (premiumSpent != null) result = result.concat(getEventData(premiumSpent, statParams, true, statParams, null, getStatReason(statData)));

			return result;
		}

		static private ResourceChangeReason getStatReason(object statData)
		{
			// The reason is read from the top-level record, not from its params.
			return (ResourceChangeReason)haxe.lang.Runtime.getField(statData, "reason", 2090667972, true);
		}

		static public haxe.root.Array getEventData(string virtualCurrenciesData, object resources, bool isSpentOperation, object reason, ClanResourceChangeReason clanReason, ResourceChangeReason playerReason)
		{
			haxe.root.Array result = new haxe.root.Array(new object[0]);

			// Spent operations negate every amount, so spending 30 bucks with bucksAmt 100 gives a
			// delta of -30 and a new balance of 70.
			int multiplier = (isSpentOperation) ? -1 : 1;

			object productsIterator = new ProductsCollectionParams(virtualCurrenciesData).iterator();
			while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(productsIterator, "hasNext", 407283053, (object[])null)))
			{
				ProductParams productParams = (ProductParams)haxe.lang.Runtime.callField(productsIterator, "next", 1224901875, (object[])null);
				// Amounts are converted to int before the sign is applied; product names that
				// match no case below add no entry.
				int delta = haxe.lang.Runtime.toInt(productParams.get_amount()) * multiplier;
				switch (productParams.get_name())
				{
					case "bucks":
						// Bucks, iron, product, stone and wood pass their max field as a cap:
						// receiving 50 iron with ironAmt 480 and ironAmtMax 500 gives 530, which
						// getNewAmount lowers to 500.
						result.push(createSrEventData(false, delta, getNewAmount(delta, getAmount(resources, "bucksAmt", 1678310416), getAmount(resources, "bucksAmtMax", 1837805684)), productParams.get_name()));
						break;
					case "force":
						// Force and loyality have no separate max field, so no cap is passed and
						// the new amount is not clamped.
						result.push(createSrEventData(false, delta, getNewAmount(delta, getAmount(resources, "forceAmt", 708232413), null), productParams.get_name()));
						break;
					case "iron":
						result.push(createSrEventData(false, delta, getNewAmount(delta, getAmount(resources, "ironAmt", 1432249760), getAmount(resources, "ironAmtMax", 99328228)), productParams.get_name()));
						break;
					case "loyality":
						result.push(createSrEventData(false, delta, getNewAmount(delta, getAmount(resources, "loyalityAmt", 1065738811), null), productParams.get_name()));
						break;
					case "product":
						result.push(createSrEventData(false, delta, getNewAmount(delta, getAmount(resources, "productAmt", 815933977), getAmount(resources, "productAmtMax", 877997579)), productParams.get_name()));
						break;
					case "real":
						// Only the real currency is flagged isRmt, and its balance comes from
						// realsAmt with no cap.
						SrEventData srEventData = createSrEventData(true, delta, getNewAmount(delta, getAmount(resources, "realsAmt", 612928947), null), productParams.get_name());
						// A spend records what was bought via getAwardedId; a gain gets a label,
						// taken from the clan reason when one is given and from the player reason
						// otherwise.
						if (isSpentOperation == true)
						{
							srEventData.awardedId = getAwardedId(reason);
						}
						else if (clanReason != null)
						{
							srEventData.gainReason = getRMTGainReasonFromClan(clanReason);
						}
						else
						{
							srEventData.gainReason = getRMTGainReason(playerReason);
						}
						result.push(srEventData);
						break;
					case "stone":
						result.push(createSrEventData(false, delta, getNewAmount(delta, getAmount(resources, "stoneAmt", 67645091), getAmount(resources, "stoneAmtMax", 79764417)), productParams.get_name()));
						break;
					case "wood":
						result.push(createSrEventData(false, delta, getNewAmount(delta, getAmount(resources, "woodAmt", 1641852123), getAmount(resources, "woodAmtMax", 1901285513)), productParams.get_name()));
						break;
				}
			}

			return result;
		}

		/// <summary>
		/// A missing field counts as 0, so an absent balance makes the new amount equal the delta.
		/// </summary>
		static private int getAmount(object resources, string field, int hash)
		{
			object amount = haxe.lang.Runtime.getField(resources, field, hash, true);
			return (amount != null) ? haxe.lang.Runtime.toInt(amount) : 0;
		}

		/// <summary>
		/// Caps only from above: delta 20, current 90 and max 100 give min(110, 100) = 100; a
		/// negative result is kept as is, and a null max skips the cap.
		/// </summary>
		static public int getNewAmount(int delta, int currentAmount, object maxAmount)
		{
			int newAmount = delta + currentAmount;
			if (maxAmount == null) return newAmount;
			return (int)System.Math.Min(newAmount, haxe.lang.Runtime.toDouble(maxAmount));
		}

		/// <summary>
		/// Only a clan battle win maps to WIN; every other clan reason is labelled CUSTOM.
		/// </summary>
		static public string getRMTGainReasonFromClan(ClanResourceChangeReason reason)
		{
			return (reason == ClanResourceChangeReason.CHANGE_REASON_BATTLE_WIN) ? "WIN" : "CUSTOM";
		}

		/// <summary>
		/// Checks the groups in turn for WIN, GRANT, VIDEO, INAPP and ANNUITY; any reason not
		/// listed falls through to CUSTOM.
		/// </summary>
		static public string getRMTGainReason(ResourceChangeReason reason)
		{
			string gainReason = null;

			if (reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_MISSION_REVENGE
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_MISSION_WIN
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_MISSION_STAGE_WIN
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_MISSION_FIRST_ENTER
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_BATTLE_WIN
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_BATTLE_WIN_REPLAY)
			{
				gainReason = "WIN";
			}
			else if (reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_INVITE_FRIEND
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_MAGIC_BLOCK
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_LEVEL_UP
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_BATTLE_SEARCH_ENEMY
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_BATTLE_REPLAY
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_MISSION_FIRST_ENTER_JEWELS
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_MISSION_STAGE_WIN_JEWELS
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_SHOP_DEFAULTITEMS
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_BATTLE_WIN_LOOT_BOX)
			{
				gainReason = "GRANT";
			}
			else if (reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_VIDEOAD)
			{
				gainReason = "VIDEO";
			}
			else if (reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_MAGIC_SHOP_OFFER1
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_MAGIC_SHOP_OFFER2)
			{
				gainReason = "INAPP";
			}
			else if (reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_ANNUITY
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_ANNUITY_DAILY
				|| reason == ResourceChangeReason.RESOURCE_CHANGE_REASON_ANNUITY_HET_PATCH)
			{
				gainReason = "ANNUITY";
			}
			else
			{
				gainReason = "CUSTOM";
			}

			return gainReason;
		}

		static public SrEventData createSrEventData(bool isRmt, int delta, int newValue, string id)
		{
			return new SrEventData(isRmt, delta, newValue, id);
		}

		/// <summary>
		/// Prefers reasonSubType and falls back to reasonType only when the sub-type is the empty
		/// string.
		/// </summary>
		static public string getAwardedId(object reason)
		{
			string reasonSubType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(reason, "reasonSubType", 682615030, true));
			return (reasonSubType != string.Empty) ? reasonSubType : haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(reason, "reasonType", 607936670, true));
		}
	}
}
