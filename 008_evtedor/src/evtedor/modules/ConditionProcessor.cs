/*
 * Turns a single-key condition object into a per-event check and runs that check over the command
 * events in the context. processCondition takes the first field name of the condition and picks a
 * check function for it. It builds a new function when the check needs the field's value and
 * otherwise reuses one cached in a static __hx_current. It then passes that function, with the
 * caller's callback, to iterEvents. iterEvents gives each event's ConditionResult to the callback
 * in array order and stops at the first false answer. The context field must be set, by the
 * Context constructor or a dynamic field write, before either method runs.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162

namespace evtedor.modules {
	public class ConditionProcessor : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Builds an instance with context left null; processCondition and iterEvents both read
		/// through context, so it must be assigned, for example through __hx_setField with the name
		/// context, before they are called.
		/// </summary>
		public ConditionProcessor(global::haxe.lang.EmptyObject empty) {
			unchecked {
			}
		}
		
		
		/// <summary>
		/// Stores the given context without checking it; a null context only fails later, when
		/// iterEvents or the competitionGame branch reads context.modules.
		/// </summary>
		public ConditionProcessor(global::evtedor.Context context) {
			unchecked {
				global::evtedor.modules.ConditionProcessor.__hx_ctor_rambo_modules_ConditionProcessor(this, context);
			}
		}
		
		
		/// <summary>
		/// Sets context on the given instance; this is the whole of the construction work.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_ConditionProcessor(global::evtedor.modules.ConditionProcessor __hx_this, global::evtedor.Context context) {
			unchecked {
				__hx_this.context = context;
			}
		}
		
		
		/// <summary>
		/// Walks context.modules.commandEvents.events from index 0 upward, calls check on each
		/// event, casts its answer to ConditionResult and passes it to callback. A callback result
		/// that converts to false ends the walk, so later events are never checked. An empty event
		/// array means neither function is called. Example: with three events and a callback that
		/// returns false on the second, the third is never passed to check.
		/// </summary>
		public virtual void iterEvents(global::haxe.lang.Function check, global::haxe.lang.Function callback) {
			unchecked {
				int _g = 0;
				// The array reference is read once, but its length is read before every step, so
				// events pushed onto this same array during a callback are visited too.
				global::haxe.root.Array _g1 = this.context.modules.commandEvents.events;
				while (( _g < _g1.length )) {
					object e = _g1.__get(_g);
					 ++_g;
					// Both casts are plain casts, not conversions: an entry that is not an Event,
					// or a check answer that is not a ConditionResult, throws InvalidCastException
					// here.
					if (!(global::haxe.lang.Runtime.toBool(callback.__hx_invoke1_o(default(double), ((global::evtedor.modules.ConditionResult) (check.__hx_invoke1_o(default(double), ((global::evtedor.Event) (e) )) )) )))) {
						break;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Expects an object whose first reflected field names the kind of check and whose value
		/// holds that check's data. Only the first name returned by Reflect.fields is used, and any
		/// further fields are ignored. Each branch ends in at most one iterEvents call, so the
		/// callback receives one result per event for this condition. Example: a condition whose
		/// captureResource field is a string runs the captureResource check over all events with
		/// that string.
		/// </summary>
		public virtual void processCondition(object condition, global::haxe.lang.Function callback) {
			unchecked {
				// Alias of this, kept for the closures built below and for the competitionGame
				// branch.
				global::evtedor.modules.ConditionProcessor _gthis = this;
				// Reflect.fields returns the condition's field names, and the first one selects
				// the branch.
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(condition).__get(0))) {
					case "addHeroSkill":
					{
						// Checks that need no data from the condition are shared: the first call
						// creates one instance in the static __hx_current and later calls reuse
						// it. The same pattern repeats in every branch that reads only the event.
						global::evtedor.modules.ConditionProcessor_processCondition_370__Fun __hx_func_1 = global::evtedor.modules.ConditionProcessor_processCondition_370__Fun.__hx_current;
						if ((__hx_func_1 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_370__Fun.__hx_current = (__hx_func_1 = new global::evtedor.modules.ConditionProcessor_processCondition_370__Fun());
						}
						
						// Passes the shared check together with the caller's callback; iterEvents
						// decides how many events are seen.
						this.iterEvents(__hx_func_1, callback);
						break;
					}
					
					
					case "boostHero":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_125__Fun __hx_func_2 = global::evtedor.modules.ConditionProcessor_processCondition_125__Fun.__hx_current;
						if ((__hx_func_2 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_125__Fun.__hx_current = (__hx_func_2 = new global::evtedor.modules.ConditionProcessor_processCondition_125__Fun());
						}
						
						this.iterEvents(__hx_func_2, callback);
						break;
					}
					
					
					case "buildMapItem":
					{
						// This check needs the condition's value, so a new function object
						// capturing it is built on every call; here the value is an array of def
						// ids.
						global::haxe.root.Array value = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(condition, "buildMapItem", 1024698433, true)) );
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_323__Fun(value), callback);
						break;
					}
					
					
					case "captureCell":
					{
						object value1 = global::haxe.lang.Runtime.getField(condition, "captureCell", 1354881352, true);
						// Besides the condition's value, this check also captures the processor
						// itself.
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_134__Fun(value1, _gthis), callback);
						break;
					}
					
					
					case "captureResource":
					{
						// The value is converted to a string before it is captured.
						string data = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(condition, "captureResource", 1548803956, true));
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_260__Fun(data), callback);
						break;
					}
					
					
					case "clearObstacle":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_319__Fun __hx_func_3 = global::evtedor.modules.ConditionProcessor_processCondition_319__Fun.__hx_current;
						if ((__hx_func_3 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_319__Fun.__hx_current = (__hx_func_3 = new global::evtedor.modules.ConditionProcessor_processCondition_319__Fun());
						}
						
						this.iterEvents(__hx_func_3, callback);
						break;
					}
					
					
					case "collectContractReward":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_98__Fun __hx_func_4 = global::evtedor.modules.ConditionProcessor_processCondition_98__Fun.__hx_current;
						if ((__hx_func_4 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_98__Fun.__hx_current = (__hx_func_4 = new global::evtedor.modules.ConditionProcessor_processCondition_98__Fun());
						}
						
						this.iterEvents(__hx_func_4, callback);
						break;
					}
					
					
					case "collectHeroTomb":
					{
						object value2 = global::haxe.lang.Runtime.getField(condition, "collectHeroTomb", 780754548, true);
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_374__Fun(value2), callback);
						break;
					}
					
					
					case "collectResource":
					{
						// The resource id is captured as a string.
						string id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(condition, "collectResource", 1722775704, true));
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_251__Fun(id), callback);
						break;
					}
					
					
					case "competitionGame":
					{
						// The value j carries competitionId and game; the branch first finds or
						// creates the matching competition, then reads its stored game id.
						object j = global::haxe.lang.Runtime.getField(condition, "competitionGame", 1539337809, true);
						global::evtedor.modules.CompetitionsModule comps = _gthis.context.modules.competitions;
						string competitionId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(j, "competitionId", 1296838778, true));
						global::evtedor.modules.CompetitionModule comp = null;
						// Competitions are created lazily and cached in comps.competitions by id,
						// so later conditions for the same id reuse the same CompetitionModule.
						if (((global::haxe.ds.StringMap) ((object) (comps.competitions) )).exists(competitionId)) {
							comp = ((global::evtedor.modules.CompetitionModule) (((global::haxe.ds.StringMap) ((object) (comps.competitions) )).get(competitionId)) );
						} else {
							global::haxe.IMap __temp_comps23 = comps.competitions;
							// An id missing from the competitions definitions throws with that id
							// in the message, and nothing is cached.
							if (!(global::haxe.root.Reflect.hasField(comps.context.defs._get(new global::haxe.root.Array(new object[]{"competitions"})), competitionId))) {
								throw global::haxe.lang.HaxeException.wrap((global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create competition: Undefined competition id \"", competitionId), "\"")));
							}
							
							// The new module is wired to the context's storage, defs and modules,
							// then stored under its id.
							global::evtedor.modules.CompetitionModule comp1 = new global::evtedor.modules.CompetitionModule(competitionId, comps.context.storage, comps.context.defs, comps.conditionProcessor, comps.context.modules.player, comps.context.modules.statuesModule, comps.context.modules.events, comps.context.modules.miniGames, comps.context.modules.chests);
							((global::haxe.ds.StringMap) ((object) (__temp_comps23) )).set(competitionId, ((object) (comp1) ));
							// comp now refers to the cached or the newly made module either way.
							comp = comp1;
						}
						
						// Follows storage.data.self.competitions[competitionId].gameId, stopping
						// at the first null link.
						object self = global::haxe.lang.Runtime.getField(comp.storage.data, "self", 1280347020, true);
						object competitions = ( (( self != null )) ? (global::haxe.lang.Runtime.getField(self, "competitions", 1796990164, true)) : (null) );
						object state = ( (( competitions != null )) ? (global::haxe.root.Reflect.field(competitions, comp.competitionId)) : (null) );
						// No game id means the competition has no current game: the method returns
						// without calling iterEvents, so the callback is never invoked.
						if ((( (( state != null )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(state, "gameId", 1358533741, true))) : (null) ) == null)) {
							return;
						}
						
						// Reads the same path again to get the id as a string; the throw below
						// fires only if this second read yields null.
						object self1 = global::haxe.lang.Runtime.getField(comp.storage.data, "self", 1280347020, true);
						object competitions1 = ( (( self1 != null )) ? (global::haxe.lang.Runtime.getField(self1, "competitions", 1796990164, true)) : (null) );
						object state1 = ( (( competitions1 != null )) ? (global::haxe.root.Reflect.field(competitions1, comp.competitionId)) : (null) );
						string _g = ( (( state1 != null )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(state1, "gameId", 1358533741, true))) : (null) );
						string gameId1 = null;
						if ((_g != null)) {
							gameId1 = _g;
						} else {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ConditionProcessor.hx:428: characters 41-66)");
						}
						
						// Only a game whose first field is duelClub is accepted, and any other
						// throws invalid choice. This check comes after the game id check, so a
						// non-duelClub condition with no stored game returns quietly instead of
						// throwing.
						if ((global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(j, "game", 1147073522, true)).__get(0)) == "duelClub")) {
							// The check is built around the current game id read above.
							this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_430__Fun(gameId1), callback);
						} else {
							throw global::haxe.lang.HaxeException.wrap("invalid choice");
						}
						
						break;
					}
					
					
					case "completeContract":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_414__Fun __hx_func_5 = global::evtedor.modules.ConditionProcessor_processCondition_414__Fun.__hx_current;
						if ((__hx_func_5 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_414__Fun.__hx_current = (__hx_func_5 = new global::evtedor.modules.ConditionProcessor_processCondition_414__Fun());
						}
						
						this.iterEvents(__hx_func_5, callback);
						break;
					}
					
					
					case "completeMission":
					{
						string value3 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(condition, "completeMission", 1602379923, true));
						// Captures the mission value as a string along with the processor.
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_389__Fun(value3, _gthis), callback);
						break;
					}
					
					
					case "completeResearch":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_332__Fun __hx_func_6 = global::evtedor.modules.ConditionProcessor_processCondition_332__Fun.__hx_current;
						if ((__hx_func_6 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_332__Fun.__hx_current = (__hx_func_6 = new global::evtedor.modules.ConditionProcessor_processCondition_332__Fun());
						}
						
						this.iterEvents(__hx_func_6, callback);
						break;
					}
					
					
					case "controlCell":
					{
						string value4 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(condition, "controlCell", 116206495, true));
						// Same shape as completeMission: a string value plus the processor.
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_234__Fun(value4, _gthis), callback);
						break;
					}
					
					
					case "craftEquipment":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_359__Fun __hx_func_7 = global::evtedor.modules.ConditionProcessor_processCondition_359__Fun.__hx_current;
						if ((__hx_func_7 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_359__Fun.__hx_current = (__hx_func_7 = new global::evtedor.modules.ConditionProcessor_processCondition_359__Fun());
						}
						
						this.iterEvents(__hx_func_7, callback);
						break;
					}
					
					
					case "defendBase":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_336__Fun __hx_func_8 = global::evtedor.modules.ConditionProcessor_processCondition_336__Fun.__hx_current;
						if ((__hx_func_8 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_336__Fun.__hx_current = (__hx_func_8 = new global::evtedor.modules.ConditionProcessor_processCondition_336__Fun());
						}
						
						this.iterEvents(__hx_func_8, callback);
						break;
					}
					
					
					case "donateClanResource":
					{
						string data1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(condition, "donateClanResource", 997813971, true));
						// The string form of the value is what the check receives.
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_107__Fun(data1), callback);
						break;
					}
					
					
					case "finishClanWar":
					{
						object value5 = global::haxe.lang.Runtime.getField(condition, "finishClanWar", 851632863, true);
						// The value is passed on unconverted, as an object, for the check to read.
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_60__Fun(value5), callback);
						break;
					}
					
					
					case "finishMission":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_41__Fun __hx_func_9 = global::evtedor.modules.ConditionProcessor_processCondition_41__Fun.__hx_current;
						if ((__hx_func_9 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_41__Fun.__hx_current = (__hx_func_9 = new global::evtedor.modules.ConditionProcessor_processCondition_41__Fun());
						}
						
						this.iterEvents(__hx_func_9, callback);
						break;
					}
					
					
					case "finishTournament":
					{
						object value6 = global::haxe.lang.Runtime.getField(condition, "finishTournament", 1935550492, true);
						// As with finishClanWar, the raw object is captured.
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_43__Fun(value6), callback);
						break;
					}
					
					
					case "fuseHero":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_355__Fun __hx_func_10 = global::evtedor.modules.ConditionProcessor_processCondition_355__Fun.__hx_current;
						if ((__hx_func_10 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_355__Fun.__hx_current = (__hx_func_10 = new global::evtedor.modules.ConditionProcessor_processCondition_355__Fun());
						}
						
						this.iterEvents(__hx_func_10, callback);
						break;
					}
					
					
					case "gainHeroBoostConsumables":
					{
						string data2 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(condition, "gainHeroBoostConsumables", 471995974, true));
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_74__Fun(data2), callback);
						break;
					}
					
					
					case "gainHeroExperience":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_403__Fun __hx_func_11 = global::evtedor.modules.ConditionProcessor_processCondition_403__Fun.__hx_current;
						if ((__hx_func_11 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_403__Fun.__hx_current = (__hx_func_11 = new global::evtedor.modules.ConditionProcessor_processCondition_403__Fun());
						}
						
						this.iterEvents(__hx_func_11, callback);
						break;
					}
					
					
					case "gainRating":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_278__Fun __hx_func_12 = global::evtedor.modules.ConditionProcessor_processCondition_278__Fun.__hx_current;
						if ((__hx_func_12 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_278__Fun.__hx_current = (__hx_func_12 = new global::evtedor.modules.ConditionProcessor_processCondition_278__Fun());
						}
						
						this.iterEvents(__hx_func_12, callback);
						break;
					}
					
					
					case "gainReputation":
					{
						string data3 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(condition, "gainReputation", 2038241688, true));
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_85__Fun(data3), callback);
						break;
					}
					
					
					case "getHeroParts":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_344__Fun __hx_func_13 = global::evtedor.modules.ConditionProcessor_processCondition_344__Fun.__hx_current;
						if ((__hx_func_13 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_344__Fun.__hx_current = (__hx_func_13 = new global::evtedor.modules.ConditionProcessor_processCondition_344__Fun());
						}
						
						this.iterEvents(__hx_func_13, callback);
						break;
					}
					
					
					case "getHeroes":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_340__Fun __hx_func_14 = global::evtedor.modules.ConditionProcessor_processCondition_340__Fun.__hx_current;
						if ((__hx_func_14 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_340__Fun.__hx_current = (__hx_func_14 = new global::evtedor.modules.ConditionProcessor_processCondition_340__Fun());
						}
						
						this.iterEvents(__hx_func_14, callback);
						break;
					}
					
					
					case "haveRating":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_287__Fun __hx_func_15 = global::evtedor.modules.ConditionProcessor_processCondition_287__Fun.__hx_current;
						if ((__hx_func_15 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_287__Fun.__hx_current = (__hx_func_15 = new global::evtedor.modules.ConditionProcessor_processCondition_287__Fun());
						}
						
						this.iterEvents(__hx_func_15, callback);
						break;
					}
					
					
					case "joinClan":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_116__Fun __hx_func_16 = global::evtedor.modules.ConditionProcessor_processCondition_116__Fun.__hx_current;
						if ((__hx_func_16 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_116__Fun.__hx_current = (__hx_func_16 = new global::evtedor.modules.ConditionProcessor_processCondition_116__Fun());
						}
						
						this.iterEvents(__hx_func_16, callback);
						break;
					}
					
					
					case "openCell":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_95__Fun __hx_func_17 = global::evtedor.modules.ConditionProcessor_processCondition_95__Fun.__hx_current;
						if ((__hx_func_17 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_95__Fun.__hx_current = (__hx_func_17 = new global::evtedor.modules.ConditionProcessor_processCondition_95__Fun());
						}
						
						this.iterEvents(__hx_func_17, callback);
						break;
					}
					
					
					case "openChest":
					{
						global::evtedor.modules.ConditionProcessor_processCondition_296__Fun __hx_func_18 = global::evtedor.modules.ConditionProcessor_processCondition_296__Fun.__hx_current;
						if ((__hx_func_18 == null)) {
							global::evtedor.modules.ConditionProcessor_processCondition_296__Fun.__hx_current = (__hx_func_18 = new global::evtedor.modules.ConditionProcessor_processCondition_296__Fun());
						}
						
						this.iterEvents(__hx_func_18, callback);
						break;
					}
					
					
					case "spendResource":
					{
						// The resource value is captured as a string.
						string value7 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(condition, "spendResource", 1670858316, true));
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_269__Fun(value7), callback);
						break;
					}
					
					
					case "upgradeMapItemTo":
					{
						string id1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(condition, "upgradeMapItemTo", 1175768302, true));
						// Captures the target id as a string, together with the processor.
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_300__Fun(id1, _gthis), callback);
						break;
					}
					
					
					case "winBattle":
					{
						object value8 = global::haxe.lang.Runtime.getField(condition, "winBattle", 1821564532, true);
						// The raw winBattle object is captured for the check.
						this.iterEvents(new global::evtedor.modules.ConditionProcessor_processCondition_199__Fun(value8), callback);
						break;
					}
					
					
					default:
					{
						// Any key not listed above, for example a misspelt name, throws invalid
						// choice before any event is looked at.
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic field write keyed by the numeric value paired with each name: the key for
		/// context replaces the context, and every other field is handed to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 427267567:
					{
						this.context = ((global::evtedor.Context) (@value) );
						return @value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, @value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic field read: context returns the field, and each of the two method names returns
		/// a new Closure bound to this on every read, so two reads give distinct objects. Other
		/// names go to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 427267567:
					{
						return this.context;
					}
					
					
					case 866246956:
					{
						return new global::haxe.lang.Closure(this, "processCondition", 866246956);
					}
					
					
					case 1415801425:
					{
						return new global::haxe.lang.Closure(this, "iterEvents", 1415801425);
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic method call: arguments are taken from dynargs by position and cast, so a wrong
		/// type throws InvalidCastException and too few arguments throw IndexOutOfRangeException.
		/// Both methods return nothing, so a handled call yields null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 866246956:
					{
						this.processCondition(dynargs[0], ((global::haxe.lang.Function) (dynargs[1]) ));
						break;
					}
					
					
					case 1415801425:
					{
						this.iterEvents(((global::haxe.lang.Function) (dynargs[0]) ), ((global::haxe.lang.Function) (dynargs[1]) ));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return null;
			}
		}
		
		
		/// <summary>
		/// Appends this class's reported field names to baseArr before the base class adds its own,
		/// so the list runs from this class outward.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			unchecked {
				baseArr.push("context");
				baseArr.push("commandEvents");
				baseArr.push("defs");
				baseArr.push("storage");
				base.__hx_getFields(baseArr);
			}
		}
		
		
		/// <summary>
		/// Source of the event list in modules.commandEvents and of the competitions module; it is
		/// null until a constructor or __hx_setField assigns it.
		/// </summary>
		public global::evtedor.Context context;
		
	}
}
