/*
 * Applies one incoming change at a time to a PlayerData instance, where the change is addressed by
 * a stack of path segments and carries a raw value. The top segment picks a field. If no segment
 * is left beneath it, the raw value is converted into that field's type, written to the backing
 * field and handed to the field's change listener. If segments remain, the stack is forwarded to
 * the Dispatch of the object or DispatchingDictionary that the field holds, and that Dispatch pops
 * the next segment in turn. Scalar, string and array fields accept only whole replacement, while
 * unknown names are pushed back and reported with false.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData {
	public partial class PlayerData : lanvetor.rambo.gameData.IDispatcher {
		/// <summary>
		/// Applies one change to this player's state. The path's top element names a field of this
		/// object and the elements below it name nested keys, so the caller pushes the path in
		/// reverse order. Returns true when the field is known and the change was applied, and
		/// false for an unknown field, in which case the path is restored so the caller can route
		/// it elsewhere.
		/// </summary>
		public virtual bool Dispatch(Stack<string> path, object value) {
			{
				// The field name is popped first, so an empty path throws from Stack.Pop before
				// any field is touched.
				string field = path.Pop();
				// When nothing remains below this field, the value replaces the whole field;
				// otherwise the rest of the path is handed to the field's own Dispatch.
				bool last = (path.Count == 0);
				// Every known field ends with result still true; only the default branch returns
				// false.
				bool result = true;
				// Case labels are exact, case-sensitive string matches, so a segment such as
				// "UserId" falls to the default branch. Worked path: to reach key "5" inside
				// heroes and then a nested "x", the caller pushes "x", then "5", then "heroes".
				// Pop returns "heroes" and leaves Count at 2, so last is false, and
				// heroes.Dispatch receives the stack with "5" on top.
				switch (field) {
				// Trace for a plain scalar: the path holds only "accurateSessionStartTime" and the
				// value is 12.5. After the pop, Count is 0, so last is true. The field becomes
				// 12.5 as a double?, the listener receives 12.5, and the method returns true.
				case "accurateSessionStartTime":
                {
						// last was computed once, right after the field name was popped, so every
						// case sees the same depth, whatever it later does with the stack.
						if (last) {
							// A null value is kept as null rather than turned into zero, so
							// listeners can tell an unset time from a zero one.
							this._accurateSessionStartTime = ((value == null) ? (null) : ((double?)(haxe.lang.Runtime.toDouble(value))));
							// Listeners are called only after the backing field is written, so a
							// handler that reads the property sees the new value.
							if (this.accurateSessionStartTimeChanged != null) {
								// The listener receives the converted double? held in the backing
								// field, never the raw object that came in, so handlers always see
								// the field's declared type.
								this.accurateSessionStartTimeChanged(this._accurateSessionStartTime);
							}
						} else {
							// Scalar fields have no nested parts, so a path that goes deeper than
							// the field name is rejected rather than ignored.
							throw new Exception(("Invalid change dispatch: accurateSessionStartTime"));
						}
					}
					// Every break leaves result at true and leads to the single return after the
					// switch.
					break;
				case "achievements":
                {
						if (last) {
							// Unlike most dictionary fields, a null value is not mapped to a null
							// field here; the null is passed to the DispatchingDictionary
							// constructor, so how it is handled is up to that type.
							this._achievements = new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.AchievementState, lanvetor.rambo.gameData.AchievementState>(null, gekko.TypedConvert.StringToAchievementState, value);
							// Each whole-field change assigns a brand-new dictionary. Code that
							// kept a reference to the previous one still holds that old object,
							// and this event is how it learns about the replacement.
							if (this.achievementsChanged != null) {
								this.achievementsChanged(this._achievements);
							}
						} else {
							// Reads through the public property rather than the backing field, so
							// a nested change before the whole field has ever been set depends on
							// what the property returns.
							this.achievements.Dispatch(path, value);
						}
					}
					// After a nested change the method still returns true, because the remaining
					// path is consumed by the inner dispatcher and not by this switch.
					break;
				case "actions":
                {
						if (last) {
							// actions, mines and units all hold ResearchItem values, but each
							// field is built with its own gekko.TypedConvert member, so these
							// three converters are not interchangeable between fields.
							this._actions = new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.ResearchItem, lanvetor.rambo.gameData.ResearchItem>(null, gekko.TypedConvert.StringToActionItem, value);
							if (this.actionsChanged != null) {
								this.actionsChanged(this._actions);
							}
						} else {
							// The boolean that the nested Dispatch returns is not read. Once the
							// field name matches, this method reports true whatever the inner
							// dispatcher did with the remaining segments.
							this.actions.Dispatch(path, value);
						}
					}
					// Like every other case, this one falls through to the shared return after the
					// switch rather than returning inside the case.
					break;
				case "activities":
                {
						if (last) {
							// A null value clears the field to null, and a later nested change on
							// this field would then call Dispatch on a null reference.
							this._activities = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.ActivityData, lanvetor.rambo.gameData.ActivityData>(null, gekko.TypedConvert.StringToActivityData, value)));
							if (this.activitiesChanged != null) {
								// For a null value the listener is still called, and it receives
								// null, so handlers must accept null for nullable dictionary
								// fields like this one.
								this.activitiesChanged(this._activities);
							}
						} else {
							this.activities.Dispatch(path, value);
						}
					}
					break;
				case "airport":
                {
						if (last) {
							// The AirportData constructor gets the value even when it is null;
							// there is no null check on this field.
							this._airport = new lanvetor.rambo.gameData.AirportData(value);
							if (this.airportChanged != null) {
								this.airportChanged(this._airport);
							}
						} else {
							// The remaining stack, minus "airport", is passed to AirportData's own
							// Dispatch, which carries on popping segments from where this method
							// stopped.
							this.airport.Dispatch(path, value);
						}
					}
					break;
				case "appsFlyerCampaign":
                {
						if (last) {
							this._appsFlyerCampaign = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
							if (this.appsFlyerCampaignChanged != null) {
								this.appsFlyerCampaignChanged(this._appsFlyerCampaign);
							}
						} else {
							// When this throws, the field name has already been popped, so the
							// caller's stack has lost it. Only the default branch restores the
							// stack before leaving.
							throw new Exception(("Invalid change dispatch: appsFlyerCampaign"));
						}
					}
					break;
				case "appsFlyerSource":
                {
						if (last) {
							this._appsFlyerSource = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
							if (this.appsFlyerSourceChanged != null) {
								this.appsFlyerSourceChanged(this._appsFlyerSource);
							}
						} else {
							throw new Exception(("Invalid change dispatch: appsFlyerSource"));
						}
					}
					break;
				case "authKey":
                {
						if (last) {
							this._authKey = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
							if (this.authKeyChanged != null) {
								this.authKeyChanged(this._authKey);
							}
						} else {
							throw new Exception(("Invalid change dispatch: authKey"));
						}
					}
					break;
				case "baseSkin":
                {
						if (last) {
							// Object-typed fields like baseSkin are rebuilt from the raw value on
							// every whole-field change. A null value leaves the field null and
							// skips the constructor.
							this._baseSkin = ((value == null) ? (null) : (new lanvetor.rambo.gameData.BaseSkinData(value)));
							if (this.baseSkinChanged != null) {
								this.baseSkinChanged(this._baseSkin);
							}
						} else {
							this.baseSkin.Dispatch(path, value);
						}
					}
					// Each case sits in its own braced block, so the cases cannot share locals and
					// a name can be reused in another case without clashing.
					break;
				case "battleOfferId":
                {
						if (last) {
							// String fields keep null as null and pass any other value through
							// haxe.lang.Runtime.toString before it is stored, so the stored type
							// is always string or null.
							this._battleOfferId = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
							if (this.battleOfferIdChanged != null) {
								this.battleOfferIdChanged(this._battleOfferId);
							}
						} else {
							throw new Exception(("Invalid change dispatch: battleOfferId"));
						}
					}
					break;
				case "battleReports":
                {
						if (last) {
							// Keys of this dictionary are ints, so each incoming key string goes
							// through the first delegate to become an int key.
							this._battleReports = new lanvetor.DispatchingDictionary<int, lanvetor.rambo.battleReport.BattleReport, lanvetor.rambo.battleReport.BattleReport>(null, gekko.TypedConvert.IntToBattleReport, value);
							if (this.battleReportsChanged != null) {
								this.battleReportsChanged(this._battleReports);
							}
						} else {
							// After "battleReports" is popped, the next segment on the stack names
							// the report's key inside this int-keyed dictionary.
							this.battleReports.Dispatch(path, value);
						}
					}
					break;
				case "blackMarketState":
                {
						if (last) {
							this._blackMarketState = ((value == null) ? (null) : (new lanvetor.rambo.gameData.BlackMarketState(value)));
							if (this.blackMarketStateChanged != null) {
								this.blackMarketStateChanged(this._blackMarketState);
							}
						} else {
							// A nested change to blackMarketState goes to the instance the field
							// currently holds. The object is not rebuilt and its change event here
							// is not raised.
							this.blackMarketState.Dispatch(path, value);
						}
					}
					break;
				case "buffs":
                {
						if (last) {
							// The dictionary is declared with double values and double? as its
							// third type argument, a pairing used for every value-typed dictionary
							// in this file.
							this._buffs = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, double, double?>(null, null, value)));
							if (this.buffsChanged != null) {
								this.buffsChanged(this._buffs);
							}
						} else {
							// With a deeper path the value goes into one entry of the double
							// dictionary, and the other entries stay as they were, unlike a
							// whole-field change, which replaces every entry.
							this.buffs.Dispatch(path, value);
						}
					}
					break;
				case "chestRandomSeeds":
                {
						if (last) {
							// Same shape as buffs: string keys with double values, built with no
							// converter delegate, and replaced wholesale when the path ends at
							// this field.
							this._chestRandomSeeds = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, double, double?>(null, null, value)));
							if (this.chestRandomSeedsChanged != null) {
								this.chestRandomSeedsChanged(this._chestRandomSeeds);
							}
						} else {
							this.chestRandomSeeds.Dispatch(path, value);
						}
					}
					break;
				case "chestUrns":
                {
						if (last) {
							// A three-level dictionary: string key, then int key, then string key
							// to int. A nested change can reach down through each level in turn as
							// the path is popped.
							this._chestUrns = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.DispatchingDictionary<int, lanvetor.DispatchingDictionary<string, int, int?>, lanvetor.DispatchingDictionary<string, int, int?>>, lanvetor.DispatchingDictionary<int, lanvetor.DispatchingDictionary<string, int, int?>, lanvetor.DispatchingDictionary<string, int, int?>>>(null, gekko.TypedConvert.StringToIntIntToStringIntObject, value)));
							if (this.chestUrnsChanged != null) {
								this.chestUrnsChanged(this._chestUrns);
							}
						} else {
							// A path that reaches one int entry of chestUrns has four segments:
							// this field name, then one key for each of the three dictionary
							// levels below it.
							this.chestUrns.Dispatch(path, value);
						}
					}
					break;
				case "chests":
                {
						if (last) {
							// Int-valued dictionaries pair int with int? in their type arguments,
							// the same pattern the double dictionaries follow with double and
							// double?.
							this._chests = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value)));
							if (this.chestsChanged != null) {
								this.chestsChanged(this._chests);
							}
						} else {
							this.chests.Dispatch(path, value);
						}
					}
					break;
				case "clanDonateLimitResets":
                {
						if (last) {
							// Nullable int fields keep null distinct from 0. A value of 3 is
							// stored as 3, and a null value clears the field to null.
							this._clanDonateLimitResets = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.clanDonateLimitResetsChanged != null) {
								this.clanDonateLimitResetsChanged(this._clanDonateLimitResets);
							}
						} else {
							throw new Exception(("Invalid change dispatch: clanDonateLimitResets"));
						}
					}
					break;
				case "clanDonateResources":
                {
						if (last) {
							// clanDonateResources is an int dictionary that replaces wholesale
							// when the path ends here and otherwise forwards a single-entry
							// change.
							this._clanDonateResources = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value)));
							if (this.clanDonateResourcesChanged != null) {
								this.clanDonateResourcesChanged(this._clanDonateResources);
							}
						} else {
							this.clanDonateResources.Dispatch(path, value);
						}
					}
					break;
				case "clanDonateTime":
                {
						if (last) {
							// clanDonateTime uses the same nullable-double conversion as the other
							// time fields, so null means unset rather than zero.
							this._clanDonateTime = ((value == null) ? (null) : ((double?)(haxe.lang.Runtime.toDouble(value))));
							if (this.clanDonateTimeChanged != null) {
								this.clanDonateTimeChanged(this._clanDonateTime);
							}
						} else {
							throw new Exception(("Invalid change dispatch: clanDonateTime"));
						}
					}
					break;
				case "clanId":
                {
						if (last) {
							this._clanId = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
							if (this.clanIdChanged != null) {
								this.clanIdChanged(this._clanId);
							}
						} else {
							throw new Exception(("Invalid change dispatch: clanId"));
						}
					}
					break;
				case "clanInvitationsEnabled":
                {
						if (last) {
							// The bool? field has three states: null, true and false. A missing
							// value never turns into false.
							this._clanInvitationsEnabled = ((value == null) ? (null) : ((bool?)(haxe.lang.Runtime.toBool(value))));
							if (this.clanInvitationsEnabledChanged != null) {
								this.clanInvitationsEnabledChanged(this._clanInvitationsEnabled);
							}
						} else {
							throw new Exception(("Invalid change dispatch: clanInvitationsEnabled"));
						}
					}
					break;
				case "clanJoinCooldowns":
                {
						if (last) {
							this._clanJoinCooldowns = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.ClanJoinCooldownData, lanvetor.rambo.gameData.ClanJoinCooldownData>(null, gekko.TypedConvert.StringToClanJoinCooldownData, value)));
							if (this.clanJoinCooldownsChanged != null) {
								this.clanJoinCooldownsChanged(this._clanJoinCooldowns);
							}
						} else {
							this.clanJoinCooldowns.Dispatch(path, value);
						}
					}
					break;
				case "clanPerksTrees":
                {
						if (last) {
							// A two-level dictionary: string keys map to inner string-to-int
							// dictionaries. A nested path with two more segments reaches a single
							// int, and a path with one more segment swaps out a whole inner
							// dictionary.
							this._clanPerksTrees = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.DispatchingDictionary<string, int, int?>, lanvetor.DispatchingDictionary<string, int, int?>>(null, gekko.TypedConvert.StringToStringIntObject, value)));
							if (this.clanPerksTreesChanged != null) {
								this.clanPerksTreesChanged(this._clanPerksTrees);
							}
						} else {
							this.clanPerksTrees.Dispatch(path, value);
						}
					}
					break;
				case "clanRequestId":
                {
						if (last) {
							this._clanRequestId = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
							if (this.clanRequestIdChanged != null) {
								this.clanRequestIdChanged(this._clanRequestId);
							}
						} else {
							throw new Exception(("Invalid change dispatch: clanRequestId"));
						}
					}
					break;
				case "clanRole":
                {
						if (last) {
							this._clanRole = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
							if (this.clanRoleChanged != null) {
								this.clanRoleChanged(this._clanRole);
							}
						} else {
							throw new Exception(("Invalid change dispatch: clanRole"));
						}
					}
					break;
				case "clanWarFirstPeriod":
                {
						if (last) {
							// clanWarFirstPeriod follows the object-field pattern: null clears it,
							// any other value builds a new ClanWarFirstPeriod, and deeper paths go
							// to that object's own Dispatch.
							this._clanWarFirstPeriod = ((value == null) ? (null) : (new lanvetor.rambo.gameData.ClanWarFirstPeriod(value)));
							if (this.clanWarFirstPeriodChanged != null) {
								this.clanWarFirstPeriodChanged(this._clanWarFirstPeriod);
							}
						} else {
							this.clanWarFirstPeriod.Dispatch(path, value);
						}
					}
					break;
				case "clanWarSquads":
                {
						if (last) {
							// Both levels of this dictionary take int keys, so each key string
							// along the path is converted at each level.
							this._clanWarSquads = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<int, lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.ClanWarSquad, lanvetor.rambo.gameData.ClanWarSquad>, lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.ClanWarSquad, lanvetor.rambo.gameData.ClanWarSquad>>(null, gekko.TypedConvert.IntToClanWarSquad, value)));
							if (this.clanWarSquadsChanged != null) {
								this.clanWarSquadsChanged(this._clanWarSquads);
							}
						} else {
							// Each of the two int-keyed levels receives its own segment from the
							// stack, one after the other.
							this.clanWarSquads.Dispatch(path, value);
						}
					}
					break;
				case "clientActionCampaignCount":
                {
						if (last) {
							// clientActionCampaignCount and clientActionCampaignTimes are separate
							// fields with int and double values. A change to one never touches the
							// other.
							this._clientActionCampaignCount = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value)));
							if (this.clientActionCampaignCountChanged != null) {
								this.clientActionCampaignCountChanged(this._clientActionCampaignCount);
							}
						} else {
							this.clientActionCampaignCount.Dispatch(path, value);
						}
					}
					break;
				case "clientActionCampaignTimes":
                {
						if (last) {
							this._clientActionCampaignTimes = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, double, double?>(null, null, value)));
							if (this.clientActionCampaignTimesChanged != null) {
								this.clientActionCampaignTimesChanged(this._clientActionCampaignTimes);
							}
						} else {
							this.clientActionCampaignTimes.Dispatch(path, value);
						}
					}
					break;
				case "competitions":
                {
						if (last) {
							// A whole change to competitions builds the dictionary through
							// StringToCompetitionData, and a nested change reaches one competition
							// entry by its string key.
							this._competitions = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.CompetitionData, lanvetor.rambo.gameData.CompetitionData>(null, gekko.TypedConvert.StringToCompetitionData, value)));
							if (this.competitionsChanged != null) {
								this.competitionsChanged(this._competitions);
							}
						} else {
							this.competitions.Dispatch(path, value);
						}
					}
					break;
				case "counterIapPurchased":
                {
						if (last) {
							// counterIapPurchased is a nullable int, so null and 0 remain distinct
							// values.
							this._counterIapPurchased = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.counterIapPurchasedChanged != null) {
								this.counterIapPurchasedChanged(this._counterIapPurchased);
							}
						} else {
							throw new Exception(("Invalid change dispatch: counterIapPurchased"));
						}
					}
					break;
				case "currentAdvice":
                {
						if (last) {
							// Replacing currentAdvice with null clears it, and the listener is
							// still invoked with null.
							this._currentAdvice = ((value == null) ? (null) : (new lanvetor.rambo.gameData.AdviceData(value)));
							if (this.currentAdviceChanged != null) {
								this.currentAdviceChanged(this._currentAdvice);
							}
						} else {
							this.currentAdvice.Dispatch(path, value);
						}
					}
					break;
				case "currentBattle":
                {
						if (last) {
							// currentBattle is replaced as a whole BattleData object, and only
							// when the path ends at this field.
							this._currentBattle = ((value == null) ? (null) : (new lanvetor.rambo.gameData.BattleData(value)));
							if (this.currentBattleChanged != null) {
								this.currentBattleChanged(this._currentBattle);
							}
						} else {
							this.currentBattle.Dispatch(path, value);
						}
					}
					break;
				case "customColors":
                {
						if (last) {
							// A nested path into customColors is handled by CustomColorsData's
							// Dispatch, not by this switch.
							this._customColors = ((value == null) ? (null) : (new lanvetor.rambo.gameData.CustomColorsData(value)));
							if (this.customColorsChanged != null) {
								this.customColorsChanged(this._customColors);
							}
						} else {
							this.customColors.Dispatch(path, value);
						}
					}
					break;
				case "dailyGiftData":
                {
						if (last) {
							// dailyGiftData and dailyRewardsChainData are independent objects,
							// each replaced or forwarded only through its own field name.
							this._dailyGiftData = ((value == null) ? (null) : (new lanvetor.rambo.gameData.DailyGiftData(value)));
							if (this.dailyGiftDataChanged != null) {
								this.dailyGiftDataChanged(this._dailyGiftData);
							}
						} else {
							this.dailyGiftData.Dispatch(path, value);
						}
					}
					break;
				case "dailyRewardsChainData":
                {
						if (last) {
							this._dailyRewardsChainData = ((value == null) ? (null) : (new lanvetor.rambo.gameData.DailyRewardsChainData(value)));
							if (this.dailyRewardsChainDataChanged != null) {
								this.dailyRewardsChainDataChanged(this._dailyRewardsChainData);
							}
						} else {
							this.dailyRewardsChainData.Dispatch(path, value);
						}
					}
					break;
				case "dailySession":
                {
						if (last) {
							// Unlike the nullable ints, this field is converted directly with no
							// null check, so a null value becomes whatever the runtime's toInt
							// gives for null.
							this._dailySession = haxe.lang.Runtime.toInt(value);
							if (this.dailySessionChanged != null) {
								this.dailySessionChanged(this._dailySession);
							}
						} else {
							throw new Exception(("Invalid change dispatch: dailySession"));
						}
					}
					break;
				case "deserterRejoinExpireTime":
                {
						if (last) {
							// deserterRejoinExpireTime follows the nullable-double rule, so a null
							// value stores null.
							this._deserterRejoinExpireTime = ((value == null) ? (null) : ((double?)(haxe.lang.Runtime.toDouble(value))));
							if (this.deserterRejoinExpireTimeChanged != null) {
								this.deserterRejoinExpireTimeChanged(this._deserterRejoinExpireTime);
							}
						} else {
							throw new Exception(("Invalid change dispatch: deserterRejoinExpireTime"));
						}
					}
					break;
				case "dockResources":
                {
						if (last) {
							// dockResources is a string-to-int dictionary, replaced as a whole or
							// changed one entry at a time.
							this._dockResources = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value)));
							if (this.dockResourcesChanged != null) {
								this.dockResourcesChanged(this._dockResources);
							}
						} else {
							this.dockResources.Dispatch(path, value);
						}
					}
					break;
				case "events":
                {
						if (last) {
							// events are built through StringToEvent, and a nested path addresses
							// one EventData by its string key.
							this._events = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.EventData, lanvetor.rambo.gameData.EventData>(null, gekko.TypedConvert.StringToEvent, value)));
							if (this.eventsChanged != null) {
								this.eventsChanged(this._events);
							}
						} else {
							this.events.Dispatch(path, value);
						}
					}
					break;
				case "facebookRewardReceived":
                {
						if (last) {
							this._facebookRewardReceived = ((value == null) ? (null) : ((bool?)(haxe.lang.Runtime.toBool(value))));
							if (this.facebookRewardReceivedChanged != null) {
								this.facebookRewardReceivedChanged(this._facebookRewardReceived);
							}
						} else {
							throw new Exception(("Invalid change dispatch: facebookRewardReceived"));
						}
					}
					break;
				case "freeChest":
                {
						if (last) {
							// freeChest has no null branch, so FreeChestData's constructor
							// receives the raw value even when it is null, and the listener always
							// gets the object that constructor returns.
							this._freeChest = new lanvetor.rambo.gameData.FreeChestData(value);
							if (this.freeChestChanged != null) {
								this.freeChestChanged(this._freeChest);
							}
						} else {
							this.freeChest.Dispatch(path, value);
						}
					}
					break;
				case "freeExpertisePoints":
                {
						if (last) {
							// freeExpertisePoints is a nullable int, converted through toInt only
							// when the value is non-null.
							this._freeExpertisePoints = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.freeExpertisePointsChanged != null) {
								this.freeExpertisePointsChanged(this._freeExpertisePoints);
							}
						} else {
							throw new Exception(("Invalid change dispatch: freeExpertisePoints"));
						}
					}
					break;
				case "gemSaleCooldown":
                {
						if (last) {
							// gemSaleCooldown and gemSalePeriodIndex are separate scalar fields, a
							// double and an int, and each rejects deeper paths.
							this._gemSaleCooldown = ((value == null) ? (null) : ((double?)(haxe.lang.Runtime.toDouble(value))));
							if (this.gemSaleCooldownChanged != null) {
								this.gemSaleCooldownChanged(this._gemSaleCooldown);
							}
						} else {
							throw new Exception(("Invalid change dispatch: gemSaleCooldown"));
						}
					}
					break;
				case "gemSalePeriodIndex":
                {
						if (last) {
							this._gemSalePeriodIndex = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.gemSalePeriodIndexChanged != null) {
								this.gemSalePeriodIndexChanged(this._gemSalePeriodIndex);
							}
						} else {
							throw new Exception(("Invalid change dispatch: gemSalePeriodIndex"));
						}
					}
					break;
				case "gifts":
                {
						if (last) {
							// The third type argument repeats string here. This matches the
							// pattern in which value types get their nullable form and reference
							// types, which already accept null, are repeated.
							this._gifts = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, string, string>(null, null, value)));
							if (this.giftsChanged != null) {
								this.giftsChanged(this._gifts);
							}
						} else {
							this.gifts.Dispatch(path, value);
						}
					}
					break;
				case "globalMap":
                {
						if (last) {
							// globalMap always builds a new GlobalMap from the value, null
							// included, so it has no null branch.
							this._globalMap = new lanvetor.rambo.gameData.GlobalMap(value);
							if (this.globalMapChanged != null) {
								this.globalMapChanged(this._globalMap);
							}
						} else {
							this.globalMap.Dispatch(path, value);
						}
					}
					break;
				case "heroAbilityCards":
                {
						if (last) {
							// heroAbilityCards maps string keys to inner int-to-int dictionaries,
							// so a single card count needs two segments after the field name.
							this._heroAbilityCards = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.DispatchingDictionary<int, int, int?>, lanvetor.DispatchingDictionary<int, int, int?>>(null, gekko.TypedConvert.StringToIntObject, value)));
							if (this.heroAbilityCardsChanged != null) {
								this.heroAbilityCardsChanged(this._heroAbilityCards);
							}
						} else {
							this.heroAbilityCards.Dispatch(path, value);
						}
					}
					break;
				case "heroBoostConsumables":
                {
						if (last) {
							this._heroBoostConsumables = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value)));
							if (this.heroBoostConsumablesChanged != null) {
								this.heroBoostConsumablesChanged(this._heroBoostConsumables);
							}
						} else {
							this.heroBoostConsumables.Dispatch(path, value);
						}
					}
					break;
				case "heroCellRewardAbilitiesRecord":
                {
						if (last) {
							// Each record in this dictionary is built through
							// StringToHeroCellRewardAbilitiesRecord when the whole field is
							// replaced.
							this._heroCellRewardAbilitiesRecord = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.HeroCellRewardAbilitiesRecord, lanvetor.rambo.gameData.HeroCellRewardAbilitiesRecord>(null, gekko.TypedConvert.StringToHeroCellRewardAbilitiesRecord, value)));
							if (this.heroCellRewardAbilitiesRecordChanged != null) {
								this.heroCellRewardAbilitiesRecordChanged(this._heroCellRewardAbilitiesRecord);
							}
						} else {
							this.heroCellRewardAbilitiesRecord.Dispatch(path, value);
						}
					}
					break;
				case "heroParts":
                {
						if (last) {
							this._heroParts = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value)));
							if (this.heroPartsChanged != null) {
								this.heroPartsChanged(this._heroParts);
							}
						} else {
							this.heroParts.Dispatch(path, value);
						}
					}
					break;
				case "heroTombsGenerated":
                {
						if (last) {
							// heroTombsGenerated and heroTombsGeneratedResetTime are set by
							// separate changes. Updating one never resets the other.
							this._heroTombsGenerated = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.heroTombsGeneratedChanged != null) {
								this.heroTombsGeneratedChanged(this._heroTombsGenerated);
							}
						} else {
							throw new Exception(("Invalid change dispatch: heroTombsGenerated"));
						}
					}
					break;
				case "heroTombsGeneratedResetTime":
                {
						if (last) {
							this._heroTombsGeneratedResetTime = ((value == null) ? (null) : ((double?)(haxe.lang.Runtime.toDouble(value))));
							if (this.heroTombsGeneratedResetTimeChanged != null) {
								this.heroTombsGeneratedResetTimeChanged(this._heroTombsGeneratedResetTime);
							}
						} else {
							throw new Exception(("Invalid change dispatch: heroTombsGeneratedResetTime"));
						}
					}
					break;
				case "heroes":
                {
						if (last) {
							// heroes always builds a dictionary, with int keys, even for a null
							// value, and the listener is always called with that new dictionary.
							this._heroes = new lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero>(null, gekko.TypedConvert.IntToHero, value);
							if (this.heroesChanged != null) {
								this.heroesChanged(this._heroes);
							}
						} else {
							this.heroes.Dispatch(path, value);
						}
					}
					break;
				case "inboxMessages":
                {
						if (last) {
							// inboxMessages likewise has no null branch, so its dictionary
							// constructor also receives a null value.
							this._inboxMessages = new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.InboxMessage, lanvetor.rambo.gameData.InboxMessage>(null, gekko.TypedConvert.StringToInboxMessage, value);
							if (this.inboxMessagesChanged != null) {
								this.inboxMessagesChanged(this._inboxMessages);
							}
						} else {
							this.inboxMessages.Dispatch(path, value);
						}
					}
					break;
				case "informers":
                {
						if (last) {
							// informers and invites follow the object-field rule: null clears the
							// field, and a deeper path is forwarded to the object already held.
							this._informers = ((value == null) ? (null) : (new lanvetor.rambo.gameData.InformersData(value)));
							if (this.informersChanged != null) {
								this.informersChanged(this._informers);
							}
						} else {
							this.informers.Dispatch(path, value);
						}
					}
					break;
				case "invites":
                {
						if (last) {
							this._invites = ((value == null) ? (null) : (new lanvetor.rambo.gameData.InvitesData(value)));
							if (this.invitesChanged != null) {
								this.invitesChanged(this._invites);
							}
						} else {
							this.invites.Dispatch(path, value);
						}
					}
					break;
				case "isTermsOfUseAccepted":
                {
						if (last) {
							// isTermsOfUseAccepted is a bool?, so an unset state stays null rather
							// than false.
							this._isTermsOfUseAccepted = ((value == null) ? (null) : ((bool?)(haxe.lang.Runtime.toBool(value))));
							if (this.isTermsOfUseAcceptedChanged != null) {
								this.isTermsOfUseAcceptedChanged(this._isTermsOfUseAccepted);
							}
						} else {
							throw new Exception(("Invalid change dispatch: isTermsOfUseAccepted"));
						}
					}
					break;
				case "lastBattleResult":
                {
						if (last) {
							// lastBattleResult is rebuilt from the raw value when the path ends
							// here, and otherwise the change is forwarded to the existing
							// BattleResult.
							this._lastBattleResult = ((value == null) ? (null) : (new lanvetor.rambo.gameData.BattleResult(value)));
							if (this.lastBattleResultChanged != null) {
								this.lastBattleResultChanged(this._lastBattleResult);
							}
						} else {
							this.lastBattleResult.Dispatch(path, value);
						}
					}
					break;
				case "lastClanWarId":
                {
						if (last) {
							// lastClanWarId, lastEventActivity and lastHeroId are scalars, so any
							// deeper path throws for them.
							this._lastClanWarId = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.lastClanWarIdChanged != null) {
								this.lastClanWarIdChanged(this._lastClanWarId);
							}
						} else {
							throw new Exception(("Invalid change dispatch: lastClanWarId"));
						}
					}
					break;
				case "lastEventActivity":
                {
						if (last) {
							this._lastEventActivity = ((value == null) ? (null) : ((double?)(haxe.lang.Runtime.toDouble(value))));
							if (this.lastEventActivityChanged != null) {
								this.lastEventActivityChanged(this._lastEventActivity);
							}
						} else {
							throw new Exception(("Invalid change dispatch: lastEventActivity"));
						}
					}
					break;
				case "lastHeroId":
                {
						if (last) {
							this._lastHeroId = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.lastHeroIdChanged != null) {
								this.lastHeroIdChanged(this._lastHeroId);
							}
						} else {
							throw new Exception(("Invalid change dispatch: lastHeroId"));
						}
					}
					break;
				case "levels":
                {
						if (last) {
							// levels has no null branch, unlike most int dictionaries in this
							// method, so a null value still produces a dictionary.
							this._levels = new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value);
							if (this.levelsChanged != null) {
								this.levelsChanged(this._levels);
							}
						} else {
							this.levels.Dispatch(path, value);
						}
					}
					break;
				case "lotteryData":
                {
						if (last) {
							// The field named lotteryData holds a LotteryDataDef, and mapLayouts
							// below holds a LayoutData. The type each field receives is fixed by
							// its case, not by its name.
							this._lotteryData = ((value == null) ? (null) : (new lanvetor.rambo.gameData.LotteryDataDef(value)));
							if (this.lotteryDataChanged != null) {
								this.lotteryDataChanged(this._lotteryData);
							}
						} else {
							this.lotteryData.Dispatch(path, value);
						}
					}
					break;
				case "mapLayouts":
                {
						if (last) {
							this._mapLayouts = ((value == null) ? (null) : (new lanvetor.rambo.gameData.LayoutData(value)));
							if (this.mapLayoutsChanged != null) {
								this.mapLayoutsChanged(this._mapLayouts);
							}
						} else {
							this.mapLayouts.Dispatch(path, value);
						}
					}
					break;
				case "matchmakingCooldownedIds":
                {
						if (last) {
							// matchmakingCooldownedIds has its own
							// PlayerData_matchmakingCooldownedIds type and forwards nested paths
							// to it.
							this._matchmakingCooldownedIds = ((value == null) ? (null) : (new lanvetor.rambo.gameData.PlayerData_matchmakingCooldownedIds(value)));
							if (this.matchmakingCooldownedIdsChanged != null) {
								this.matchmakingCooldownedIdsChanged(this._matchmakingCooldownedIds);
							}
						} else {
							this.matchmakingCooldownedIds.Dispatch(path, value);
						}
					}
					break;
				case "maxIapPurchased":
                {
						if (last) {
							// maxIapPurchased is a string while maxIapPurchasedData is an object.
							// They are separate fields with separate listeners, and a change to
							// one leaves the other as it was.
							this._maxIapPurchased = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
							if (this.maxIapPurchasedChanged != null) {
								this.maxIapPurchasedChanged(this._maxIapPurchased);
							}
						} else {
							throw new Exception(("Invalid change dispatch: maxIapPurchased"));
						}
					}
					break;
				case "maxIapPurchasedData":
                {
						if (last) {
							this._maxIapPurchasedData = ((value == null) ? (null) : (new lanvetor.rambo.gameData.IapPurchasedPriceData(value)));
							if (this.maxIapPurchasedDataChanged != null) {
								this.maxIapPurchasedDataChanged(this._maxIapPurchasedData);
							}
						} else {
							this.maxIapPurchasedData.Dispatch(path, value);
						}
					}
					break;
				case "mines":
                {
						if (last) {
							// mines is built even from a null value and uses StringToMineItem for
							// its ResearchItem entries.
							this._mines = new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.ResearchItem, lanvetor.rambo.gameData.ResearchItem>(null, gekko.TypedConvert.StringToMineItem, value);
							if (this.minesChanged != null) {
								this.minesChanged(this._mines);
							}
						} else {
							this.mines.Dispatch(path, value);
						}
					}
					break;
				case "miniGames":
                {
						if (last) {
							// miniGames and missions take nested changes through their own
							// Dispatch once they are set.
							this._miniGames = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.MiniGameData, lanvetor.rambo.gameData.MiniGameData>(null, gekko.TypedConvert.StringToMiniGameData, value)));
							if (this.miniGamesChanged != null) {
								this.miniGamesChanged(this._miniGames);
							}
						} else {
							this.miniGames.Dispatch(path, value);
						}
					}
					break;
				case "missions":
                {
						if (last) {
							this._missions = ((value == null) ? (null) : (new lanvetor.rambo.gameData.MissionsData(value)));
							if (this.missionsChanged != null) {
								this.missionsChanged(this._missions);
							}
						} else {
							this.missions.Dispatch(path, value);
						}
					}
					break;
				case "moneySpentIapPurchased":
                {
						if (last) {
							// moneySpentIapPurchased stores a nullable int, with no nested parts.
							this._moneySpentIapPurchased = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.moneySpentIapPurchasedChanged != null) {
								this.moneySpentIapPurchasedChanged(this._moneySpentIapPurchased);
							}
						} else {
							throw new Exception(("Invalid change dispatch: moneySpentIapPurchased"));
						}
					}
					break;
				case "npcChainRewards":
                {
						if (last) {
							// npcChainRewards takes int keys, while npcChainScores and npcChains
							// below take string keys. Each path segment must match the key type of
							// the dictionary that receives it.
							this._npcChainRewards = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.NpcChainEventReward, lanvetor.rambo.gameData.NpcChainEventReward>(null, gekko.TypedConvert.IntToNpcChainEventReward, value)));
							if (this.npcChainRewardsChanged != null) {
								this.npcChainRewardsChanged(this._npcChainRewards);
							}
						} else {
							this.npcChainRewards.Dispatch(path, value);
						}
					}
					break;
				case "npcChainScores":
                {
						if (last) {
							this._npcChainScores = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.NpcChainScore, lanvetor.rambo.gameData.NpcChainScore>(null, gekko.TypedConvert.StringToNpcChainScore, value)));
							if (this.npcChainScoresChanged != null) {
								this.npcChainScoresChanged(this._npcChainScores);
							}
						} else {
							this.npcChainScores.Dispatch(path, value);
						}
					}
					break;
				case "npcChains":
                {
						if (last) {
							this._npcChains = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.ChainEvent, lanvetor.rambo.gameData.ChainEvent>(null, gekko.TypedConvert.StringToChainEvent, value)));
							if (this.npcChainsChanged != null) {
								this.npcChainsChanged(this._npcChains);
							}
						} else {
							this.npcChains.Dispatch(path, value);
						}
					}
					break;
				case "offers":
                {
						if (last) {
							// offers always constructs an OffersData, even from null, before the
							// listener runs.
							this._offers = new lanvetor.rambo.gameData.OffersData(value);
							if (this.offersChanged != null) {
								this.offersChanged(this._offers);
							}
						} else {
							this.offers.Dispatch(path, value);
						}
					}
					break;
				case "openChestResults":
                {
						if (last) {
							// An array field is rebuilt in full on every change; a null value
							// leaves the field null, and an empty array gives an empty result.
							lanvetor.rambo.gameData.OpenChestResultInfo[] chestResults = null;
							if (value != null) {
								// The value is cast straight to a runtime array, so any other
								// non-null type throws InvalidCastException before the field is
								// changed.
								haxe.root.Array source = ((haxe.root.Array)(value));
								// Length is read once. It sizes the new array and starts the
								// countdown, so both always agree.
								int index = source.length;
								chestResults = new lanvetor.rambo.gameData.OpenChestResultInfo[index];
								// The loop fills the array from the end back to index 0, keeping
								// each element at its source position; a length of 0 skips the
								// loop.
								while (index-- > 0) {
									// Worked trace for a length of 3: the test sees 3 and index
									// becomes 2, then 2 and index becomes 1, then 1 and index
									// becomes 0, filling slots 2, 1 and 0. The next test sees 0
									// and exits.
									chestResults[index] = new lanvetor.rambo.gameData.OpenChestResultInfo(source.__get(index));
								}
							}
							// The field is assigned only after every element has been built. If a
							// constructor throws partway through, the old array stays and no
							// listener is called.
							this._openChestResults = chestResults;
							if (this.openChestResultsChanged != null) {
								this.openChestResultsChanged(this._openChestResults);
							}
						} else {
							// Array fields cannot take nested changes, since a single element
							// cannot be addressed through the path.
							throw new Exception(("Invalid change dispatch: openChestResults"));
						}
					}
					break;
				case "options":
                {
						if (last) {
							// options is always rebuilt as a PlayerData_options, with no null
							// branch.
							this._options = new lanvetor.rambo.gameData.PlayerData_options(value);
							if (this.optionsChanged != null) {
								this.optionsChanged(this._options);
							}
						} else {
							this.options.Dispatch(path, value);
						}
					}
					break;
				case "pendingPayments":
                {
						if (last) {
							// pendingPayments is an int-keyed dictionary of PendingPaymentData,
							// and pendingSubscriptionPayment below is a separate bool? flag.
							this._pendingPayments = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.PendingPaymentData, lanvetor.rambo.gameData.PendingPaymentData>(null, gekko.TypedConvert.IntToPendingPaymentData, value)));
							if (this.pendingPaymentsChanged != null) {
								this.pendingPaymentsChanged(this._pendingPayments);
							}
						} else {
							this.pendingPayments.Dispatch(path, value);
						}
					}
					break;
				case "pendingSubscriptionPayment":
                {
						if (last) {
							this._pendingSubscriptionPayment = ((value == null) ? (null) : ((bool?)(haxe.lang.Runtime.toBool(value))));
							if (this.pendingSubscriptionPaymentChanged != null) {
								this.pendingSubscriptionPaymentChanged(this._pendingSubscriptionPayment);
							}
						} else {
							throw new Exception(("Invalid change dispatch: pendingSubscriptionPayment"));
						}
					}
					break;
				case "piggyBank":
                {
						if (last) {
							// piggyBank follows the object-field rule, with null clearing it.
							this._piggyBank = ((value == null) ? (null) : (new lanvetor.rambo.gameData.PiggyBankData(value)));
							if (this.piggyBankChanged != null) {
								this.piggyBankChanged(this._piggyBank);
							}
						} else {
							this.piggyBank.Dispatch(path, value);
						}
					}
					break;
				case "player":
                {
						if (last) {
							// player has no null branch, so Player's constructor always receives
							// the raw value.
							this._player = new lanvetor.rambo.gameData.Player(value);
							if (this.playerChanged != null) {
								this.playerChanged(this._player);
							}
						} else {
							this.player.Dispatch(path, value);
						}
					}
					break;
				case "previousSessionStartTime":
                {
						if (last) {
							// previousSessionStartTime is independent of sessionStartTime and
							// accurateSessionStartTime. Each time changes only when its own field
							// name is dispatched.
							this._previousSessionStartTime = ((value == null) ? (null) : ((double?)(haxe.lang.Runtime.toDouble(value))));
							if (this.previousSessionStartTimeChanged != null) {
								this.previousSessionStartTimeChanged(this._previousSessionStartTime);
							}
						} else {
							throw new Exception(("Invalid change dispatch: previousSessionStartTime"));
						}
					}
					break;
				case "primaryLocation":
                {
						if (last) {
							// No null check here, so a null value is passed straight to the
							// runtime's toString.
							this._primaryLocation = haxe.lang.Runtime.toString(value);
							if (this.primaryLocationChanged != null) {
								this.primaryLocationChanged(this._primaryLocation);
							}
						} else {
							throw new Exception(("Invalid change dispatch: primaryLocation"));
						}
					}
					break;
				case "primaryMap":
                {
						if (last) {
							// Like primaryLocation, primaryMap passes the value straight to
							// toString with no null branch.
							this._primaryMap = haxe.lang.Runtime.toString(value);
							if (this.primaryMapChanged != null) {
								this.primaryMapChanged(this._primaryMap);
							}
						} else {
							throw new Exception(("Invalid change dispatch: primaryMap"));
						}
					}
					break;
				case "randomSeed":
                {
						if (last) {
							this._randomSeed = haxe.lang.Runtime.toDouble(value);
							if (this.randomSeedChanged != null) {
								this.randomSeedChanged(this._randomSeed);
							}
						} else {
							throw new Exception(("Invalid change dispatch: randomSeed"));
						}
					}
					break;
				case "realSpent":
                {
						if (last) {
							// realSpent and recentIapPurchasedTime use the nullable int and
							// nullable double rules respectively.
							this._realSpent = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.realSpentChanged != null) {
								this.realSpentChanged(this._realSpent);
							}
						} else {
							throw new Exception(("Invalid change dispatch: realSpent"));
						}
					}
					break;
				case "recentIapPurchasedTime":
                {
						if (last) {
							this._recentIapPurchasedTime = ((value == null) ? (null) : ((double?)(haxe.lang.Runtime.toDouble(value))));
							if (this.recentIapPurchasedTimeChanged != null) {
								this.recentIapPurchasedTimeChanged(this._recentIapPurchasedTime);
							}
						} else {
							throw new Exception(("Invalid change dispatch: recentIapPurchasedTime"));
						}
					}
					break;
				case "registerDate":
                {
						if (last) {
							this._registerDate = haxe.lang.Runtime.toDouble(value);
							if (this.registerDateChanged != null) {
								this.registerDateChanged(this._registerDate);
							}
						} else {
							throw new Exception(("Invalid change dispatch: registerDate"));
						}
					}
					break;
				case "registeredSubscriptionPayments":
                {
						if (last) {
							// registeredSubscriptionPayments uses int keys, while subscriptions
							// further down uses string keys, so paths into the two differ in key
							// form.
							this._registeredSubscriptionPayments = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.SubscriptionPaymentData, lanvetor.rambo.gameData.SubscriptionPaymentData>(null, gekko.TypedConvert.IntToSubscriptionPaymentData, value)));
							if (this.registeredSubscriptionPaymentsChanged != null) {
								this.registeredSubscriptionPaymentsChanged(this._registeredSubscriptionPayments);
							}
						} else {
							this.registeredSubscriptionPayments.Dispatch(path, value);
						}
					}
					break;
				case "reputation":
                {
						if (last) {
							// reputation, resourceLimits and resourceSalePickupRes share the same
							// string-to-int dictionary shape with a null branch.
							this._reputation = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value)));
							if (this.reputationChanged != null) {
								this.reputationChanged(this._reputation);
							}
						} else {
							this.reputation.Dispatch(path, value);
						}
					}
					break;
				case "resourceLimits":
                {
						if (last) {
							this._resourceLimits = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value)));
							if (this.resourceLimitsChanged != null) {
								this.resourceLimitsChanged(this._resourceLimits);
							}
						} else {
							this.resourceLimits.Dispatch(path, value);
						}
					}
					break;
				case "resourceSale":
                {
						if (last) {
							// resourceSale holds an object and resourceSaleCooldown a double. A
							// change to one does not touch the other.
							this._resourceSale = ((value == null) ? (null) : (new lanvetor.rambo.gameData.ResourceSaleData(value)));
							if (this.resourceSaleChanged != null) {
								this.resourceSaleChanged(this._resourceSale);
							}
						} else {
							this.resourceSale.Dispatch(path, value);
						}
					}
					break;
				case "resourceSaleCooldown":
                {
						if (last) {
							this._resourceSaleCooldown = ((value == null) ? (null) : ((double?)(haxe.lang.Runtime.toDouble(value))));
							if (this.resourceSaleCooldownChanged != null) {
								this.resourceSaleCooldownChanged(this._resourceSaleCooldown);
							}
						} else {
							throw new Exception(("Invalid change dispatch: resourceSaleCooldown"));
						}
					}
					break;
				case "resourceSalePickupRes":
                {
						if (last) {
							this._resourceSalePickupRes = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value)));
							if (this.resourceSalePickupResChanged != null) {
								this.resourceSalePickupResChanged(this._resourceSalePickupRes);
							}
						} else {
							this.resourceSalePickupRes.Dispatch(path, value);
						}
					}
					break;
				case "resourcesRate":
                {
						if (last) {
							// resourcesRate, unlike the other int dictionaries with a null branch,
							// is always constructed, even from null.
							this._resourcesRate = new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value);
							if (this.resourcesRateChanged != null) {
								this.resourcesRateChanged(this._resourcesRate);
							}
						} else {
							this.resourcesRate.Dispatch(path, value);
						}
					}
					break;
				case "restorableResources":
                {
						if (last) {
							// restorableResources and rewardedVideoData are object fields that
							// forward deeper paths to their own Dispatch.
							this._restorableResources = ((value == null) ? (null) : (new lanvetor.rambo.gameData.RestorableResourcesData(value)));
							if (this.restorableResourcesChanged != null) {
								this.restorableResourcesChanged(this._restorableResources);
							}
						} else {
							this.restorableResources.Dispatch(path, value);
						}
					}
					break;
				case "rewardedVideoData":
                {
						if (last) {
							this._rewardedVideoData = ((value == null) ? (null) : (new lanvetor.rambo.gameData.RewardedVideoData(value)));
							if (this.rewardedVideoDataChanged != null) {
								this.rewardedVideoDataChanged(this._rewardedVideoData);
							}
						} else {
							this.rewardedVideoData.Dispatch(path, value);
						}
					}
					break;
				case "sacrificedHeroesCount":
                {
						if (last) {
							// sacrificedHeroesCount keeps null distinct from 0.
							this._sacrificedHeroesCount = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.sacrificedHeroesCountChanged != null) {
								this.sacrificedHeroesCountChanged(this._sacrificedHeroesCount);
							}
						} else {
							throw new Exception(("Invalid change dispatch: sacrificedHeroesCount"));
						}
					}
					break;
				case "sales":
                {
						if (last) {
							// sales entries are built through StringToSale, and
							// scheduledActivities below holds a single ActivitiesSchedulerData
							// object.
							this._sales = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.SaleData, lanvetor.rambo.gameData.SaleData>(null, gekko.TypedConvert.StringToSale, value)));
							if (this.salesChanged != null) {
								this.salesChanged(this._sales);
							}
						} else {
							this.sales.Dispatch(path, value);
						}
					}
					break;
				case "scheduledActivities":
                {
						if (last) {
							this._scheduledActivities = ((value == null) ? (null) : (new lanvetor.rambo.gameData.ActivitiesSchedulerData(value)));
							if (this.scheduledActivitiesChanged != null) {
								this.scheduledActivitiesChanged(this._scheduledActivities);
							}
						} else {
							this.scheduledActivities.Dispatch(path, value);
						}
					}
					break;
				case "sessionNumber":
                {
						if (last) {
							// sessionNumber and sessionStartTime are converted directly, with no
							// null branch, unlike the nullable scalars.
							this._sessionNumber = haxe.lang.Runtime.toInt(value);
							if (this.sessionNumberChanged != null) {
								this.sessionNumberChanged(this._sessionNumber);
							}
						} else {
							throw new Exception(("Invalid change dispatch: sessionNumber"));
						}
					}
					break;
				case "sessionStartTime":
                {
						if (last) {
							this._sessionStartTime = haxe.lang.Runtime.toDouble(value);
							if (this.sessionStartTimeChanged != null) {
								this.sessionStartTimeChanged(this._sessionStartTime);
							}
						} else {
							throw new Exception(("Invalid change dispatch: sessionStartTime"));
						}
					}
					break;
				case "squads":
                {
						if (last) {
							// squads always builds an int-keyed dictionary, even from null.
							this._squads = new lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.Squad, lanvetor.rambo.gameData.Squad>(null, gekko.TypedConvert.IntToSquad, value);
							if (this.squadsChanged != null) {
								this.squadsChanged(this._squads);
							}
						} else {
							this.squads.Dispatch(path, value);
						}
					}
					break;
				case "statues":
                {
						if (last) {
							// statues and subscriptions are string-keyed dictionaries of objects
							// that are null when the value is null.
							this._statues = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.Statue, lanvetor.rambo.gameData.Statue>(null, gekko.TypedConvert.StringToStatue, value)));
							if (this.statuesChanged != null) {
								this.statuesChanged(this._statues);
							}
						} else {
							this.statues.Dispatch(path, value);
						}
					}
					break;
				case "subscriptions":
                {
						if (last) {
							this._subscriptions = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.SubscriptionData, lanvetor.rambo.gameData.SubscriptionData>(null, gekko.TypedConvert.StringToSubscriptionData, value)));
							if (this.subscriptionsChanged != null) {
								this.subscriptionsChanged(this._subscriptions);
							}
						} else {
							this.subscriptions.Dispatch(path, value);
						}
					}
					break;
				case "tempIapOffers":
                {
						if (last) {
							// tempIapOffers has two string-keyed levels above OfferData, so one
							// offer needs two segments after the field name.
							this._tempIapOffers = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.OfferData, lanvetor.rambo.gameData.OfferData>, lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.OfferData, lanvetor.rambo.gameData.OfferData>>(null, gekko.TypedConvert.StringToStringOfferData, value)));
							if (this.tempIapOffersChanged != null) {
								this.tempIapOffersChanged(this._tempIapOffers);
							}
						} else {
							this.tempIapOffers.Dispatch(path, value);
						}
					}
					break;
				case "tempIapSale":
                {
						if (last) {
							// This field is built from the value but takes no nested changes, so a
							// deeper path throws even though the value is an object.
							this._tempIapSale = ((value == null) ? (null) : (new lanvetor.rambo.defData.ProductSaleType(value)));
							if (this.tempIapSaleChanged != null) {
								this.tempIapSaleChanged(this._tempIapSale);
							}
						} else {
							throw new Exception(("Invalid change dispatch: tempIapSale"));
						}
					}
					break;
				case "tournament":
                {
						if (last) {
							// tournament and troopsTemplates follow the object and dictionary
							// patterns, with a null branch.
							this._tournament = ((value == null) ? (null) : (new lanvetor.rambo.gameData.Tournament(value)));
							if (this.tournamentChanged != null) {
								this.tournamentChanged(this._tournament);
							}
						} else {
							this.tournament.Dispatch(path, value);
						}
					}
					break;
				case "troopsTemplates":
                {
						if (last) {
							this._troopsTemplates = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.TroopTemplate, lanvetor.rambo.gameData.TroopTemplate>(null, gekko.TypedConvert.StringToTroopTemplate, value)));
							if (this.troopsTemplatesChanged != null) {
								this.troopsTemplatesChanged(this._troopsTemplates);
							}
						} else {
							this.troopsTemplates.Dispatch(path, value);
						}
					}
					break;
				case "tutorDoneSessionNumber":
                {
						if (last) {
							// tutorDoneSessionNumber and tutorialBattleCnt are nullable ints, and
							// each rejects deeper paths.
							this._tutorDoneSessionNumber = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.tutorDoneSessionNumberChanged != null) {
								this.tutorDoneSessionNumberChanged(this._tutorDoneSessionNumber);
							}
						} else {
							throw new Exception(("Invalid change dispatch: tutorDoneSessionNumber"));
						}
					}
					break;
				case "tutorialBattleCnt":
                {
						if (last) {
							this._tutorialBattleCnt = ((value == null) ? (null) : ((int?)(haxe.lang.Runtime.toInt(value))));
							if (this.tutorialBattleCntChanged != null) {
								this.tutorialBattleCntChanged(this._tutorialBattleCnt);
							}
						} else {
							throw new Exception(("Invalid change dispatch: tutorialBattleCnt"));
						}
					}
					break;
				case "tutorialCapturedCellId":
                {
						if (last) {
							// tutorialCapturedCellId and tutorialStage are nullable strings,
							// stored through toString when they are non-null.
							this._tutorialCapturedCellId = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
							if (this.tutorialCapturedCellIdChanged != null) {
								this.tutorialCapturedCellIdChanged(this._tutorialCapturedCellId);
							}
						} else {
							throw new Exception(("Invalid change dispatch: tutorialCapturedCellId"));
						}
					}
					break;
				case "tutorialSessionListeners":
                {
						if (last) {
							// tutorialSessionListeners is a string-to-int dictionary like the
							// other int dictionaries.
							this._tutorialSessionListeners = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value)));
							if (this.tutorialSessionListenersChanged != null) {
								this.tutorialSessionListenersChanged(this._tutorialSessionListeners);
							}
						} else {
							this.tutorialSessionListeners.Dispatch(path, value);
						}
					}
					break;
				case "tutorialStage":
                {
						if (last) {
							this._tutorialStage = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
							if (this.tutorialStageChanged != null) {
								this.tutorialStageChanged(this._tutorialStage);
							}
						} else {
							throw new Exception(("Invalid change dispatch: tutorialStage"));
						}
					}
					break;
				case "tutorialStageQueue":
                {
						if (last) {
							// Same rebuild as for openChestResults: each element is converted to a
							// string and a null value leaves the field null.
							string[] stages = null;
							if (value != null) {
								haxe.root.Array source = ((haxe.root.Array)(value));
								int index = source.length;
								stages = new string[index];
								while (index-- > 0) {
									// For a source of ["a", "b"] the loop sets stages[1] to "b"
									// and then stages[0] to "a", so the order is kept.
									stages[index] = haxe.lang.Runtime.toString(source.__get(index));
								}
							}
							// As with openChestResults, the field changes only after the whole
							// array is built.
							this._tutorialStageQueue = stages;
							if (this.tutorialStageQueueChanged != null) {
								this.tutorialStageQueueChanged(this._tutorialStageQueue);
							}
						} else {
							throw new Exception(("Invalid change dispatch: tutorialStageQueue"));
						}
					}
					break;
				case "tutorialStagesDone":
                {
						if (last) {
							// Nested changes reach a single stage entry through this dictionary,
							// while a change to the field itself replaces every entry.
							this._tutorialStagesDone = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, bool, bool?>(null, null, value)));
							if (this.tutorialStagesDoneChanged != null) {
								this.tutorialStagesDoneChanged(this._tutorialStagesDone);
							}
						} else {
							this.tutorialStagesDone.Dispatch(path, value);
						}
					}
					break;
				case "tzOffset":
                {
						if (last) {
							// tzOffset is a nullable double, and a deeper path throws.
							this._tzOffset = ((value == null) ? (null) : ((double?)(haxe.lang.Runtime.toDouble(value))));
							if (this.tzOffsetChanged != null) {
								this.tzOffsetChanged(this._tzOffset);
							}
						} else {
							throw new Exception(("Invalid change dispatch: tzOffset"));
						}
					}
					break;
				case "unitMutators":
                {
						if (last) {
							// unitMutators holds double values under string keys, the same shape
							// as buffs.
							this._unitMutators = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<string, double, double?>(null, null, value)));
							if (this.unitMutatorsChanged != null) {
								this.unitMutatorsChanged(this._unitMutators);
							}
						} else {
							this.unitMutators.Dispatch(path, value);
						}
					}
					break;
				case "units":
                {
						if (last) {
							// Like actions and mines, this dictionary holds ResearchItem values
							// and is always built from the value, even a null one.
							this._units = new lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.ResearchItem, lanvetor.rambo.gameData.ResearchItem>(null, gekko.TypedConvert.StringToResearchItem, value);
							if (this.unitsChanged != null) {
								this.unitsChanged(this._units);
							}
						} else {
							this.units.Dispatch(path, value);
						}
					}
					break;
				case "userId":
                {
						if (last) {
							// userId passes the value straight to toString, with no null branch.
							this._userId = haxe.lang.Runtime.toString(value);
							if (this.userIdChanged != null) {
								this.userIdChanged(this._userId);
							}
						} else {
							throw new Exception(("Invalid change dispatch: userId"));
						}
					}
					break;
				// Trace: if the stack holds only "foo", Pop leaves Count at 0 and Push restores it
				// to 1, so the caller sees the same stack it passed in.
				default:
				{
					// An unknown field is pushed back so the path reaches the caller exactly as it
					// was passed in, ready for another dispatcher to try.
					path.Push(field);
					// Returning here means no field was assigned and no change event was raised.
					return false;
				}
				}
				// Reached only from a known field, so the result here is always true.
				return result;
			}
		}
	}
}
