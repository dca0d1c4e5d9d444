/*
 * Builds the data for a new mini game from a stored definition by passing it to a list of game
 * handlers. The constructor fills the handler list with a single DuelClubModule that shares this
 * module's Context, and it also keeps that handler in duelClub for direct access. createGameData
 * reads the definition from context.defs and asks each handler in list order. The first handler to
 * return non-null data wins: that data gets a "common" object holding the event id, and it is
 * returned. The overrides below expose games, duelClub, context and createGameData to the
 * haxe.lang runtime by hash.
 */
using haxe.lang;
namespace evtedor.modules{
	public class MiniGamesModule : HxObject {
		/// <summary>
		/// Sets no fields, so games, duelClub and context stay null, and createGameData would fail
		/// until they are assigned.
		/// </summary>
		public    MiniGamesModule(EmptyObject empty) {
		}
		
		
		public    MiniGamesModule(global::evtedor.Context context) {
			global::evtedor.modules.MiniGamesModule.__hx_ctor_evtedor_modules_MiniGamesModule(this, context);
		}
		
		
		protected static   void __hx_ctor_evtedor_modules_MiniGamesModule(global::evtedor.modules.MiniGamesModule __hx_this, global::evtedor.Context context) {
			#line 11 "evtedor/modules/MiniGamesModule.hx"
			// The list must exist before a handler is added. Handlers are tried in the order they
			// are added.
			__hx_this.games = new global::haxe.ds.List();
			#line 12 "evtedor/modules/MiniGamesModule.hx"
			__hx_this.context = context;
			#line 13 "evtedor/modules/MiniGamesModule.hx"
			// Receives the same Context instance as this module, so both work against one shared
			// set of definitions.
			evtedor.modules.duelClub.DuelClubModule duelClubGame = new global::evtedor.modules.duelClub.DuelClubModule(__hx_this.context);
			#line 13 "evtedor/modules/MiniGamesModule.hx"
			__hx_this.games.add(duelClubGame);
			#line 13 "evtedor/modules/MiniGamesModule.hx"
			// duelClub is the same object as the list entry, but replacing games later through
			// __hx_setField does not update this field.
			__hx_this.duelClub = ((global::evtedor.modules.duelClub.DuelClubModule) (duelClubGame) );
		}
		
		
		public  global::haxe.ds.List games;
		
		public  global::evtedor.modules.duelClub.DuelClubModule duelClub;
		
		public  global::evtedor.Context context;
		
		/// <summary>
		/// Throws when no definition is stored under defId or when no handler accepts it. gameId is
		/// passed through to the handlers, and eventId is placed only in the added "common" object.
		/// </summary>
		public virtual   object createGameData(string defId, string eventId, string gameId) {
			#line 28 "evtedor/modules/MiniGamesModule.hx"
			// Looks the definition up by the two-part path "miniGames" and then defId.
			object defData = this.context.defs._get(new global::haxe.root.Array(new object[]{((string) ("miniGames") ), defId}));
			#line 29 "evtedor/modules/MiniGamesModule.hx"
			if (( defData == null )) {
				#line 29 "evtedor/modules/MiniGamesModule.hx"
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/MiniGamesModule.hx:29: characters 26-67)");
			}
			#line 7 "evtedor/modules/MiniGamesModule.hx"
			{
				#line 7 "evtedor/modules/MiniGamesModule.hx"
				global::haxe.ds._List.ListNode node = this.games.h;
				#line 7 "evtedor/modules/MiniGamesModule.hx"
				while (( node != null )) {
					#line 7 "evtedor/modules/MiniGamesModule.hx"
					// Every list item must be a MiniGame, or this cast throws
					// InvalidCastException.
					global::evtedor.modules.MiniGame game = ((global::evtedor.modules.MiniGame) (node.item) );
					#line 7 "evtedor/modules/MiniGamesModule.hx"
					// Moves to the next node before calling the handler, so a continue from the
					// null case still advances the loop.
					node = node.next;
					#line 7 "evtedor/modules/MiniGamesModule.hx"
					object createdData = game.createData(defData, gameId);
					#line 7 "evtedor/modules/MiniGamesModule.hx"
					// A null result means this handler does not deal with this definition, so the
					// next handler is tried.
					if (( createdData == null )) {
						#line 7 "evtedor/modules/MiniGamesModule.hx"
						continue;
					}
					else {
						#line 7 "evtedor/modules/MiniGamesModule.hx"
						object data = createdData;
						#line 32 "evtedor/modules/MiniGamesModule.hx"
						if (( data != null )) {
							#line 33 "evtedor/modules/MiniGamesModule.hx"
							// Sets "common" to a new dynamic object whose single field holds
							// eventId, replacing any "common" value the handler had set.
							global::haxe.lang.Runtime.setField(data, "common", 1194226987, ((object) (new global::haxe.lang.DynamicObject(new int[]{110805653}, new object[]{eventId}, new int[]{}, new double[]{})) ));
						}
						#line 36 "evtedor/modules/MiniGamesModule.hx"
						object result = null;
						#line 36 "evtedor/modules/MiniGamesModule.hx"
						if (( data != null )) {
							#line 36 "evtedor/modules/MiniGamesModule.hx"
							result = data;
						}
						else {
							#line 36 "evtedor/modules/MiniGamesModule.hx"
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/MiniGamesModule.hx:36: characters 20-31)");
						}
						#line 36 "evtedor/modules/MiniGamesModule.hx"
						return result;
					}
					#line 36 "evtedor/modules/MiniGamesModule.hx"
				}
				#line 7 "evtedor/modules/MiniGamesModule.hx"
			}
			#line 38 "evtedor/modules/MiniGamesModule.hx"
			// Reached when the list is empty or every handler returned null. For defId "x" the
			// message reads: Not supported mini game "x"!
			throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Not supported mini game \"", defId), "\"!"));
		}
		
		
		/// <summary>
		/// Each case casts the value to the field's type, so a value of the wrong type throws
		/// InvalidCastException.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 246841409:
				{
					#line 7 "evtedor/modules/MiniGamesModule.hx"
					this.games = ((global::haxe.ds.List) (@value) );
					#line 7 "evtedor/modules/MiniGamesModule.hx"
					return @value;
				}
				
				
				case 384931726:
				{
					#line 8 "evtedor/modules/MiniGamesModule.hx"
					this.duelClub = ((global::evtedor.modules.duelClub.DuelClubModule) (@value) );
					#line 8 "evtedor/modules/MiniGamesModule.hx"
					return @value;
				}
				
				
				case 427267567:
				{
					#line 9 "evtedor/modules/MiniGamesModule.hx"
					this.context = ((global::evtedor.Context) (@value) );
					#line 9 "evtedor/modules/MiniGamesModule.hx"
					return @value;
				}
				
				
				default:
				{
					#line 8 "evtedor/modules/MiniGamesModule.hx"
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
			#line 8 "evtedor/modules/MiniGamesModule.hx"
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 246841409:
				{
					#line 7 "evtedor/modules/MiniGamesModule.hx"
					return this.games;
				}
				
				
				case 384931726:
				{
					#line 8 "evtedor/modules/MiniGamesModule.hx"
					return this.duelClub;
				}
				
				
				case 12834392:
				{
					#line 26 "evtedor/modules/MiniGamesModule.hx"
					return new global::haxe.lang.Closure(this, "createGameData", 12834392);
				}
				
				
				case 427267567:
				{
					#line 9 "evtedor/modules/MiniGamesModule.hx"
					return this.context;
				}
				
				
				default:
				{
					#line 8 "evtedor/modules/MiniGamesModule.hx"
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			#line 8 "evtedor/modules/MiniGamesModule.hx"
		}
		
		
		public override   object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 12834392:
				{
					#line 26 "evtedor/modules/MiniGamesModule.hx"
					// Converts the first three arguments to strings in the order defId, eventId,
					// gameId. dynargs must hold at least three entries.
					return this.createGameData(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Runtime.toString(dynargs[2]));
				}
				
				
				default:
				{
					#line 8 "evtedor/modules/MiniGamesModule.hx"
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			#line 8 "evtedor/modules/MiniGamesModule.hx"
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr) {
			#line 9 "evtedor/modules/MiniGamesModule.hx"
			// Appends this class's field names before the base class adds its own.
			baseArr.push("context");
			#line 8 "evtedor/modules/MiniGamesModule.hx"
			baseArr.push("duelClub");
			#line 7 "evtedor/modules/MiniGamesModule.hx"
			baseArr.push("games");
			#line 8 "evtedor/modules/MiniGamesModule.hx"
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
