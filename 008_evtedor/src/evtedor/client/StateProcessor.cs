/*
 * Exposes player-state edits and queries to the client on top of StateProcessorBase, whose
 * storage, defs, mapStorage and transaction members the constructor passes into the modules it
 * builds. Player data is addressed by path arrays such as ["self", "globalMap", "openCells"],
 * written with storage._set or removed with storage._delete, while definition data is read with
 * defs._get. Getters for required values walk the path through nullable lookups and throw a
 * wrapped "Value is null!" exception when any step is missing; optional ones return null instead.
 * Edits to the open-cell map pass it through CopyObject.copyObjectDynamic, change the result and
 * write the whole map back with one _set, whereas clearNpcChainEvents and updateMapIdForHeroes
 * write each entry at its own path.
 */
using haxe.root;
using String = System.String;
using haxe.lang;
namespace evtedor.client
{
	public class StateProcessor : evtedor.client.StateProcessorBase
	{
		/// <summary>
		/// Maps each event key from npcChainQueries to the eventDefId field of its chain event,
		/// converted to string. The order follows getEventKeys, and two events with the same
		/// definition produce the same id twice.
		/// </summary>
		public virtual Array getChainEventIds()
		{
			Array<object> result = new Array<object>(new object[]{});
			Array<object> keys = ((Array<object>) (npcChainQueries.getEventKeys()) );
			{
				int _g1 = 0; int _g = keys.length;
				while (( _g1 < _g ))
				{
					int j = _g1++;
					result.push(Runtime.toString(Runtime.getField(npcChainQueries.getChainEvent(Runtime.toString(keys[j])), "eventDefId", 1400716934, true)));
				}
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Marks one fixed open cell, then has npcEventCreator spawn the event and recoveryPacks
		/// start its day. It throws before any write if self.globalMap.openCells is missing.
		/// </summary>
		public virtual  void  spawnEvent(string id, int minLevel, object maxLevel, double now, double endTime, int userLevel)
		{
			object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
			object maybeGlobalMap = ( (( maybeSelf != null )) ? (Runtime.getField(maybeSelf, "globalMap", 1487753465, true)) : (((object) (null) )) );
			object maybeOpenCells = ( (( maybeGlobalMap != null )) ? (Runtime.getField(maybeGlobalMap, "openCells", 921025639, true)) : (((object) (null) )) );
			object openCells;
			if ((maybeOpenCells != null)){
				openCells = maybeOpenCells;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateProcessor.hx:166: characters 32-76)");
			}
			
			object copy = evtedor.core.CopyObject.copyObjectDynamic(openCells);
			// Adds or overwrites the entry keyed "-11; 4" in the copy. The new object has one
			// field holding that same key string, and it replaces any fields the existing entry
			// had.
			Reflect.setField(copy, "-11; 4", new DynamicObject(new int[]{75664925}, new object[]{"-11; 4"}, new int[]{}, new double[]{}));
			this.storage._set(new Array<object>(new object[]{"self", "globalMap", "openCells"}), ((object) (copy) ));
			// The spawn window runs from endTime to endTime + 2.592e+08, in the units endTime
			// uses; now is not passed here and reaches only recoveryPacks.startDay.
			npcEventCreator.spawnEvent(id, minLevel, maxLevel, endTime, endTime + 2.592e+08, userLevel);
			recoveryPacks.startDay(id, now);
		}
		
		
		/// <summary>
		/// Removes NPC chain progress in three steps: it deletes self.npcChains, strips eventId
		/// from every open cell, then strips npcChainId from every hero.
		/// </summary>
		public virtual  void  clearNpcChainEvents()
		{
			this.storage._delete(new Array<object>(new object[]{"self", "npcChains"}));
			{
				// If openCells or heroes is missing the method throws, but the deletion of
				// self.npcChains, and for heroes the open-cell rewrites, have already been stored
				// by then.
				object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
				object maybeGlobalMap = ( (( maybeSelf != null )) ? (Runtime.getField(maybeSelf, "globalMap", 1487753465, true)) : (((object) (null) )) );
				object maybeOpenCells = ( (( maybeGlobalMap != null )) ? (Runtime.getField(maybeGlobalMap, "openCells", 921025639, true)) : (((object) (null) )) );
				object openCells;
				if ((maybeOpenCells != null)){
					openCells = maybeOpenCells;
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateProcessor.hx:177: characters 21-65)");
				}
				
				int _g1 = 0;
				Array<object> keys = ((Array<object>) (haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (openCells) ))) );
				while (( _g1 < keys.length )){
					string key = Runtime.toString(keys[ _g1++ ]);
					{
						// The entry read from storage is edited in place with Reflect.deleteField
						// and then stored again at its own key path; entries without eventId are
						// written back unchanged.
						object value = ((object) (Reflect.field(openCells, key)) );
						Reflect.deleteField(value, "eventId");
						this.storage._set(new Array<object>(new object[]{"self", "globalMap", "openCells", key}), value);
					}
				}
				
				object maybeHeroes = Runtime.getField(storage.data, "self", 1280347020, true);
				object maybeHeroes1 = ( (( maybeHeroes != null )) ? (Runtime.getField(maybeHeroes, "heroes", 138740456, true)) : (((object) (null) )) );
				object heroes;
				if ((maybeHeroes1 != null)){
					heroes = maybeHeroes1;
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateProcessor.hx:183: characters 22-53)");
				}
				
				int _g11 = 0;
				Array<object> keys1 = ((Array<object>) (haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (heroes) ))) );
				// Same pass over self.heroes, keyed by hero id string, removing npcChainId.
				while (( _g11 < keys1.length )){
					string key1 = Runtime.toString(keys1[ _g11++ ]);
					{
						object value1 = ((object) (Reflect.field(heroes, key1)) );
						Reflect.deleteField(value1, "npcChainId");
						this.storage._set(new Array<object>(new object[]{"self", "heroes", key1}), value1);
					}
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Restriction ids are the keys of npcChains.restrictions in the definitions, in
		/// orderedKeys order. getDefChainEventIds below does the same for npcChains.events, which
		/// are definition ids rather than the live values from getChainEventIds.
		/// </summary>
		public virtual  Array getChainRestrictionIds()
		{
			return haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.defs._get(new Array<object>(new object[]{"npcChains", "restrictions"})));
		}
		
		
		public virtual  Array getDefChainEventIds()
		{
			return haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.defs._get(new Array<object>(new object[]{"npcChains", "events"})));
		}
		
		
		/// <summary>
		/// Resets tutorial progress. tutorialStagesDone becomes an empty object rather than being
		/// deleted, while tutorialStage is removed.
		/// </summary>
		public virtual  void  cleanTutorials()
		{
			this.storage._set(new Array<object>(new object[]{"self", "tutorialStagesDone"}), new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
			this.storage._delete(new Array<object>(new object[]{"self", "tutorialStage"}));
		}
		
		public evtedor.modules.maplayouts.LayoutManager layoutManager;

		public evtedor.modules.npcChains.NpcChainQueries npcChainQueries;

		public evtedor.modules.npcChains.NpcEventCreator npcEventCreator;

		public evtedor.modules.npcChains.SquadsRecoveryPacks recoveryPacks;

		public evtedor.client.StateSquads squads;

		/// <summary>
		/// base() runs before this body, so the modules receive whatever StateProcessorBase set up
		/// in storage, defs, mapStorage and transaction. One DummyPlayerLevelProvider(10) and one
		/// TimeZoneModule are shared by the modules that take them. npcChainQueries must be
		/// assigned before recoveryPacks because it is a constructor argument there, and
		/// recoveryPacks receives null as its last argument.
		/// </summary>
		public StateProcessor() : base()
		{
			squads = new evtedor.client.StateSquads(storage, defs);
			layoutManager = new evtedor.modules.maplayouts.LayoutManager(mapStorage, storage, defs);
			evtedor.modules.TimeZoneModule timeZone = new evtedor.modules.TimeZoneModule(storage, defs);
			evtedor.modules.player.DummyPlayerLevelProvider levelProvider = new evtedor.modules.player.DummyPlayerLevelProvider(10);
			evtedor.modules.ActivitiesModule activities = new evtedor.modules.ActivitiesModule(defs, storage, new evtedor.modules.ActivitiesScheduler(defs, storage));
			evtedor.modules.EventsModule eventsModule = new evtedor.modules.EventsModule(defs, storage, activities, new evtedor.modules.RestrictionsModule(), levelProvider);
			this.npcChainQueries = new evtedor.modules.npcChains.NpcChainQueries(storage, defs, levelProvider, timeZone, eventsModule);
			this.npcEventCreator = new evtedor.modules.npcChains.NpcEventCreator(storage, defs, new evtedor.core.DummyRandomProvider());
			this.recoveryPacks = new evtedor.modules.npcChains.SquadsRecoveryPacks(storage, defs, timeZone, levelProvider, npcChainQueries, transaction, null);
		}
		
		
		/// <summary>
		/// Installs cb through the static Trace.setupTrace; nothing is kept on this instance.
		/// </summary>
		public virtual  void  setTraceCallback(evtedor.core.Logger cb)
		{
			evtedor.core.Trace.setupTrace(cb);
		}
		
		
		/// <summary>
		/// Returns self.primaryMap as a string, throwing the wrapped null error when self or
		/// primaryMap is missing; setUserId is the writer of this value.
		/// </summary>
		public virtual  string getMapId()
		{
			object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
			object maybePrimaryMap = ( (( maybeSelf != null )) ? (Runtime.getField(maybeSelf, "primaryMap", 1995130874, true)) : (((object) (null) )) );
			string mapId = ( ((maybePrimaryMap != null)) ? (Runtime.toString(maybePrimaryMap)) : (((string) (null) )) );
			string result;
			if ((mapId != null)){
				result = mapId;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateProcessor.hx:52: characters 21-56)");
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Same lookup and throw as getMapId, for self.userId.
		/// </summary>
		public virtual  string getUserId()
		{
			object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
			object maybeUserId = ( (( maybeSelf != null )) ? (Runtime.getField(maybeSelf, "userId", 1106197254, true)) : (((object) (null) )) );
			string userId = ( ((maybeUserId != null)) ? (Runtime.toString(maybeUserId)) : (((string) (null) )) );
			string result;
			if ((userId != null)){
				result = userId;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateProcessor.hx:56: characters 21-52)");
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Optional value: returns null when self or tournament is absent instead of throwing.
		/// </summary>
		public virtual  object getTournament()
		{
			object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
			object maybeTournament = ( (( maybeSelf != null )) ? (Runtime.getField(maybeSelf, "tournament", 1585520105, true)) : (((object) (null) )) );
			if ((maybeTournament != null)){
				return maybeTournament;
			}
			else {
				return null;
			}
			
		}
		
		
		/// <summary>
		/// Passing null stores null at self.tournament rather than deleting the key;
		/// cleanupProdState is what removes it.
		/// </summary>
		public virtual  void  setTournament(object t)
		{
			this.storage._set(new Array<object>(new object[]{"self", "tournament"}), ((object) (t) ));
		}
		
		
		/// <summary>
		/// Keeps self and map in step. userId goes to self.userId and map.owner, and mapId to
		/// map.id and self.primaryMap, which are the values getUserId and getMapId read back.
		/// </summary>
		public virtual  void  setUserId(string userId, string mapId)
		{
			this.storage._set(new Array<object>(new object[]{"self", "userId"}), ((object) (userId) ));
			this.storage._set(new Array<object>(new object[]{"map", "owner"}), ((object) (userId) ));
			this.storage._set(new Array<object>(new object[]{"map", "id"}), ((object) (mapId) ));
			this.storage._set(new Array<object>(new object[]{"self", "primaryMap"}), ((object) (mapId) ));
		}
		
		
		public virtual  double getSeed()
		{
			object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
			object maybeRandomSeed = ( (( maybeSelf != null )) ? ((object) (Runtime.getField_f(maybeSelf, "randomSeed", 1009094932, true))) : ((object) (null)) );
			if ((maybeRandomSeed != null)){
				return Runtime.toDouble(maybeRandomSeed);
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateProcessor.hx:74: characters 46-81)");
			}
			
		}
		
		
		public virtual  void  setSeed(double seed)
		{
			this.storage._set(new Array<object>(new object[]{"self", "randomSeed"}), ((double) (seed) ));
		}
		
		
		/// <summary>
		/// registerDate follows the same pattern as the seed, with setRegDate as its writer.
		/// </summary>
		public virtual  double getRegDate()
		{
			object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
			object maybeRegisterDate = ( (( maybeSelf != null )) ? ((object) (Runtime.getField_f(maybeSelf, "registerDate", 1045599793, true))) : ((object) (null)) );
			if ((maybeRegisterDate != null)){
				return Runtime.toDouble(maybeRegisterDate);
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateProcessor.hx:78: characters 47-84)");
			}
			
		}
		
		
		public virtual  void  setRegDate(double date)
		{
			this.storage._set(new Array<object>(new object[]{"self", "registerDate"}), ((double) (date) ));
		}
		
		
		/// <summary>
		/// inboxMessages and battleReports are reset to empty objects, so they still exist
		/// afterwards. tournament, chestUrns, currentAdvice and authKey are removed outright, after
		/// which getTournament returns null.
		/// </summary>
		public virtual  void  cleanupProdState()
		{
			this.storage._set(new Array<object>(new object[]{"self", "inboxMessages"}), new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
			this.storage._set(new Array<object>(new object[]{"self", "battleReports"}), new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
			this.storage._delete(new Array<object>(new object[]{"self", "tournament"}));
			this.storage._delete(new Array<object>(new object[]{"self", "chestUrns"}));
			this.storage._delete(new Array<object>(new object[]{"self", "currentAdvice"}));
			this.storage._delete(new Array<object>(new object[]{"self", "authKey"}));
		}
		
		
		/// <summary>
		/// Points the hero of each hero place in map.items at newMapId by writing
		/// self.heroes.&lt;heroId&gt;.mapId. Items that CastTools.as_HeroPlace rejects are skipped.
		/// A hero place whose hero is missing from self.heroes throws, after earlier heroes have
		/// already been updated.
		/// </summary>
		public virtual  void  updateMapIdForHeroes(string newMapId)
		{
			object items;
			object maybeMap = Runtime.getField(storage.data, "map", 5442204, true);
			object maybeItems = ( (( maybeMap != null )) ? (Runtime.getField(maybeMap, "items", 1108126720, true)) : (((object) (null) )) );
			if ((maybeItems != null)){
				items = maybeItems;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateProcessor.hx:92: characters 21-50)");
			}
			
			Array<object> keys = ((Array<object>) (haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (items) ))) );
			int _g = 0;
			while (( _g < keys.length )){
				int i = _g++;
				object maybeItem = CastTools.as_HeroPlace(Reflect.field(items, Runtime.toString(keys[i])));
				object item;
				if ((maybeItem != null)){
					item = maybeItem;
				}
				else {
					continue;
				}
				
				object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
				object maybeHeroes = ( (maybeSelf != null) ? Runtime.getField(maybeSelf, "heroes", 138740456, true) : null );
				// heroId is read as a number, cast to int and turned into the string key used
				// under self.heroes, e.g. heroId 12 looks up self.heroes["12"].
				if ((( (maybeHeroes != null) ? Reflect.field(maybeHeroes, Std.@string(((int) (Runtime.getField_f(item, "heroId", 138734197, true)) ))) : null ) == null)){
					throw haxe.lang.HaxeException.wrap("Нет героя для хироплэйса");
				}
				
				this.storage._set(new Array<object>(new object[]{"self", "heroes", Std.@string(((int) (Runtime.getField_f(item, "heroId", 138734197, true)) )), "mapId"}), ((object) (newMapId) ));
			}
			
		}
		
		
		public virtual  string getClanId()
		{
			object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
			object maybeClanId = ( (( maybeSelf != null )) ? (Runtime.getField(maybeSelf, "clanId", 84724049, true)) : (((object) (null) )) );
			string clanId = ( ((maybeClanId != null)) ? (Runtime.toString(maybeClanId)) : (((string) (null) )) );
			if ((clanId != null)){
				return clanId;
			}
			else {
				return null;
			}
			
		}
		
		
		/// <summary>
		/// A null id deletes self.clanId, so getClanId then returns null; any other id is stored as
		/// given.
		/// </summary>
		public virtual  void  setClanId(string id)
		{
			if ((id == default(string))){
				this.storage._delete(new Array<object>(new object[]{"self", "clanId"}));
			}
			else {
				this.storage._set(new Array<object>(new object[]{"self", "clanId"}), ((object) (id) ));
			}
			
		}
		
		
		/// <summary>
		/// Delegates to layoutManager, which the constructor built with mapStorage, storage and
		/// defs.
		/// </summary>
		public virtual  void  saveLayout(int slot)
		{
			layoutManager.saveToSlot(slot);
		}
		
		
		/// <summary>
		/// Stores value - 1 under self.clanPerksTrees.tree.pack and deletes the entry for 0, so the
		/// +1 in getPerkState gives the value back. Setting 3 stores 2 and reads 3; setting 0
		/// removes the key and reads -1 + 1 = 0.
		/// </summary>
		public virtual  void  setPerkState(string tree, string pack, int value)
		{
			if ((value == 0)){
				this.storage._delete(new Array<object>(new object[]{"self", "clanPerksTrees", tree, pack}));
			}
			else {
				this.storage._set(new Array<object>(new object[]{"self", "clanPerksTrees", tree, pack}), ((object) ((value - 1)) ));
			}
			
		}
		
		
		/// <summary>
		/// Any missing step on the path, from self down to perkId, yields -1 before the +1, so an
		/// unset perk reads as 0.
		/// </summary>
		public virtual  int getPerkState(string treeId, string perkId)
		{
			object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
			object maybeClanPerksTrees = ( (( maybeSelf != null )) ? (Runtime.getField(maybeSelf, "clanPerksTrees", 1311026886, true)) : (((object) (null) )) );
			object maybeTree = ( ((maybeClanPerksTrees != null)) ? (Reflect.field(maybeClanPerksTrees, treeId)) : (((object) (null) )) );
			object maybePerk = ( ((maybeTree != null)) ? (Reflect.field(maybeTree, perkId)) : (((object) (null) )) );
			return ( ((maybePerk != null)) ? (Runtime.toInt(maybePerk)) : (((int) (-1) )) ) + 1;
		}
		
		
		/// <summary>
		/// Links every open cell to one player. On the copied map, each cell loses any npcMapId,
		/// "ok " plus its key is traced, and playerId and playerMapId are set; then the whole copy
		/// replaces self.globalMap.openCells.
		/// </summary>
		public virtual  void  addLinkToGlobalMap(string playerId, string mapId)
		{
			object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
			object maybeGlobalMap = ( (( maybeSelf != null )) ? (Runtime.getField(maybeSelf, "globalMap", 1487753465, true)) : (((object) (null) )) );
			object maybeOpenCells = ( (( maybeGlobalMap != null )) ? (Runtime.getField(maybeGlobalMap, "openCells", 921025639, true)) : (((object) (null) )) );
			object openCells;
			if ((maybeOpenCells != null)){
				openCells = maybeOpenCells;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateProcessor.hx:129: characters 84-128)");
			}
			
			object copy = evtedor.core.CopyObject.copyObjectDynamic(openCells);
			Array<object> keys = ((Array<object>) (haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (copy) ))) );
			{
				int _g = 0;
				while (( _g < keys.length )){
					string key = Runtime.toString(keys[ _g++ ]);
					{
						object link = ((object) (Reflect.field(copy, key)) );
						if ((Runtime.toString(Runtime.getField(link, "npcMapId", 1890799606, true)) != default(string))){
							Reflect.deleteField(link, "npcMapId");
						}
						
						haxe.Log.trace.__hx_invoke2_o(((double) (0) ), Runtime.concat("ok ", key), ((double) (0) ), new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"addLinkToGlobalMap", "rambo.client.StateProcessor", "StateProcessor.hx"}, new int[]{1981972957}, new double[]{((double) (136) )}));
						Runtime.setField(link, "playerId", 1213433244, playerId);
						Runtime.setField(link, "playerMapId", 167693942, mapId);
					}
					
				}
			}
			
			this.storage._set(new Array<object>(new object[]{"self", "globalMap", "openCells"}), ((object) (copy) ));
		}
		
		
		/// <summary>
		/// Inverse of addLinkToGlobalMap: every cell in the copy loses playerId and playerMapId and
		/// gets npcMapId set to npcBase. After either method, all cells carry the same kind of
		/// link.
		/// </summary>
		public virtual  void  addNpcLinksToGlobalMap(string npcBase)
		{
			object maybeSelf = Runtime.getField(storage.data, "self", 1280347020, true);
			object maybeGlobalMap = ( (( maybeSelf != null )) ? (Runtime.getField(maybeSelf, "globalMap", 1487753465, true)) : (((object) (null) )) );
			object maybeOpenCells = ( (( maybeGlobalMap != null )) ? (Runtime.getField(maybeGlobalMap, "openCells", 921025639, true)) : (((object) (null) )) );
			object openCells;
			if ((maybeOpenCells != null)){
				openCells = maybeOpenCells;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/StateProcessor.hx:144: characters 84-128)");
			}
			
			object copy = evtedor.core.CopyObject.copyObjectDynamic(openCells);
			Array<object> keys = ((Array<object>) (haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (copy) ))) );
			{
				int _g = 0;
				while (( _g < keys.length )){
					string key = Runtime.toString(keys[ _g++ ]);
					{
						object link = ((object) (Reflect.field(copy, key)) );
						Reflect.deleteField(link, "playerId");
						Reflect.deleteField(link, "playerMapId");
						Runtime.setField(link, "npcMapId", 1890799606, npcBase);
					}
					
				}
			}
			
			this.storage._set(new Array<object>(new object[]{"self", "globalMap", "openCells"}), ((object) (copy) ));
		}
	}
	
	
}
