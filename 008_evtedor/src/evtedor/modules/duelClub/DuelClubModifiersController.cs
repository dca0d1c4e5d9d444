/*
 * Keeps the duel-club modifier state for each mini-game under storage path
 * self.miniGames[gameId].duelClub.ownBase in three maps keyed by slot number as a string.
 * activatedModifiers and passedModifiers map a slot to one modifier id, and currentModifiers maps
 * a slot to a stack whose last element is the id in effect. pinNewOwnBaseModifiers seeds all three
 * maps from one slot-to-id map. The two removal paths first price the removal from a New, Changed
 * or Passed state, spend that energy through DuelClubModule, and then take the id out of each map
 * where a slot for it is found. Read helpers resolve modifier ids to definitions in context.defs
 * under "battleModifiers".
 */
using evtedor.core;
using haxe.root;
using haxe.lang;
namespace evtedor.modules.duelClub{
	/// <summary>
	/// Holds no modifier data of its own: every query and change goes through the storage and defs
	/// of the injected Context and the DuelClubModule.
	/// </summary>
	public class DuelClubModifiersController : haxe.lang.HxObject
	{
		/// <summary>
		/// Supplies storage (read through data, written with _set and _delete) and defs (the
		/// "battleModifiers" lookups) for most methods.
		/// </summary>
		public Context context;
		/// <summary>
		/// Used for spendEnergy and setLastActivity, and its own context.storage is the one read by
		/// the two state getters and getModifierRemoveCost.
		/// </summary>
		public DuelClubModule duelClub;
		/// <summary>
		/// Runtime-only constructor that assigns nothing, so both fields stay null until set by
		/// other means.
		/// </summary>
		public DuelClubModifiersController(haxe.lang.EmptyObject empty)
		{
		}
		/// <summary>
		/// Delegates to the static constructor helper, which does the field assignment.
		/// </summary>
		public DuelClubModifiersController(Context context, DuelClubModule duelClub)
		{
			unchecked 
			{
				__hx_ctor_rambo_modules_duelClub_DuelClubModifiersController(this, context, duelClub);
			}
		}
		/// <summary>
		/// Stores both references as given, without null checks, so a null argument only fails
		/// later when a method dereferences it.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_duelClub_DuelClubModifiersController(DuelClubModifiersController __hx_this, Context context, DuelClubModule duelClub)
		{
			__hx_this.context = context;
			__hx_this.duelClub = duelClub;
		}
		/// <summary>
		/// Definitions from the slot map come first and power-attack definitions follow, because
		/// concat appends the second array after the first. Either helper throws if an id has no
		/// definition.
		/// </summary>
		public virtual global::haxe.root.Array getModifiersDefs(object actualModifiers, object attackDef)
		{
			unchecked 
			{
				return this.getModifiersDefsFromActualModifiers(actualModifiers).concat(this.getModifiersDefsFromPowerAttack(attackDef));
			}
		}
		/// <summary>
		/// Collapses each slot's stack to its last element, which is the id in effect. Given
		/// {"0":["a","b"],"1":["c"]} the result is {"0":"b","1":"c"}. The result is a new dynamic
		/// object, and its keys are added in orderedKeys order.
		/// </summary>
		public virtual object getActualModifiers(object currentModifiers)
		{
			unchecked 
			{
				object result = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(currentModifiers);
				while (index < keys.length)
				{
					string key = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					// Each value is cast to Array, so a slot holding anything else fails here
					// rather than being skipped.
					global::haxe.root.Array val = ((global::haxe.root.Array) (global::haxe.root.Reflect.@field(currentModifiers, ((string) (key) ))) );
					// Reads index length-1, so a stack with one element gives that element and a
					// longer stack gives the most recent push.
					global::haxe.root.Reflect.setField(result, ((string) (key) ), ((object) (global::haxe.lang.Runtime.toString(val.__get(((int) ((val.length - 1) ) )))) ));
				}
				return result;
			}
		}
		/// <summary>
		/// Resolves each id in attackDef.attackModifiers to its definition, keeping list order and
		/// duplicates. The count is read once before the loop, and the loop indexes that field on
		/// each pass.
		/// </summary>
		public virtual global::haxe.root.Array getModifiersDefsFromPowerAttack(object attackDef)
		{
			unchecked 
			{
				global::haxe.root.Array result = new global::haxe.root.Array();
				int i = 0;
				int count = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(attackDef, "attackModifiers", 1571896404, true)) ).length;
				while (i < count)
				{
					// The i++ inside the index expression is the loop's only increment, so this
					// line must keep it.
					object value = this.context.defs._get(new global::haxe.root.Array(new object[]{"battleModifiers", global::haxe.lang.Runtime.toString(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(attackDef, "attackModifiers", 1571896404, true)) ).__get(i++))}));
					// A missing definition throws at once, and any definitions already collected
					// are discarded with the partial result.
					if (value == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModifiersController.hx:31: characters 20-64)");
					}
					result.push(((object) (value) ));
				}
				return result;
			}
		}
		/// <summary>
		/// Works in two passes: it first collects every slot's id (the object's values), then looks
		/// each one up under "battleModifiers". Order follows Reflect.fields, not orderedKeys, so
		/// it may differ from the key order used by getActualModifiers.
		/// </summary>
		public virtual global::haxe.root.Array getModifiersDefsFromActualModifiers(object actualModifiers)
		{
			unchecked 
			{
				global::haxe.root.Array result = new global::haxe.root.Array();
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(actualModifiers);
				global::haxe.root.Array modifiersIds = new global::haxe.root.Array();
				int i = 0;
				while (i < fields.length)
				{
					// Reads the value for each field name; the keys themselves are not kept, only
					// the ids.
					modifiersIds.push(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(actualModifiers, ((string) (global::haxe.lang.Runtime.toString(fields.__get(i++))) ))));
				}
				int i1 = 0;
				while (i1 < modifiersIds.length)
				{
					// Two slots holding the same id each produce one entry in the result.
					object value = this.context.defs._get(new global::haxe.root.Array(new object[]{"battleModifiers", global::haxe.lang.Runtime.toString(modifiersIds.__get(i1++))}));
					if (value == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModifiersController.hx:41: characters 28-80)");
					}
					result.push(((object) (value) ));
				}
				return result;
			}
		}
		/// <summary>
		/// The cost has to be computed before doRemoveActivatedModifier runs. That call deletes the
		/// activated entry that getActivatedModifierState reads, so a later read would give Unknown
		/// and getModifierRemoveCost would throw.
		/// </summary>
		public virtual void removeActivatedModifier(int slotId, double time, string gameId)
		{
			unchecked 
			{
				int cost = this.getActivatedModifierRemoveCost(gameId, slotId);
				// Energy is spent before any modifier data changes.
				this.duelClub.spendEnergy(cost, time, gameId);
				this.doRemoveActivatedModifier(slotId, gameId);
			}
		}
		/// <summary>
		/// Takes the id out of the activated slot, pops the current stack found to contain that id,
		/// and deletes the first passed slot holding it, if any. It spends no energy;
		/// removeActivatedModifier adds the charge.
		/// </summary>
		public virtual void doRemoveActivatedModifier(int slotId, string gameId)
		{
			unchecked 
			{
				// Each step of the path yields null when the step before it is null, so a missing
				// level anywhere ends as a null id and the throw below.
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object miniGames = (self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
				object game = (miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null;
				object duelClubData = (game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null;
				object ownBase = (duelClubData != null) ? global::haxe.lang.Runtime.getField(duelClubData, "ownBase", 507793783, true) : null;
				object activatedModifiers = (ownBase != null) ? global::haxe.lang.Runtime.getField(ownBase, "activatedModifiers", 1552063915, true) : null;
				// Storage keys are slot numbers turned into strings, so slot 2 is looked up as
				// "2".
				string storedModifierId = (activatedModifiers != null) ? global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(activatedModifiers, global::haxe.root.Std.@string(((object) (slotId) )))) : null;
				if (storedModifierId == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModifiersController.hx:55: characters 15-109)");
				}
				// The id is captured before removal, because the later searches need it after the
				// activated entry is gone.
				string modifierId = storedModifierId;
				// Deleting from activated first does not change the next search, because
				// findCurrentModifierSlot only reads currentModifiers.
				this.removeModifierFromActivated(slotId, gameId);
				string currentSlotId = this.findCurrentModifierSlot(modifierId, gameId);
				// An activated id is expected to also be in some current stack. If it is not, this
				// throws.
				if (currentSlotId == null)
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Failed to find current modifier slot with ", modifierId));
				}
				// The slot key found as a string is parsed back to the int that
				// removeModifierFromCurrent expects.
				this.removeModifierFromCurrent(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(currentSlotId)), gameId);
				string passedSlotId = this.findPassedModifierSlot(modifierId, gameId);
				// A passed slot is optional; when none holds the id, the passed map is left as is
				// and setLastActivity is not reached.
				if (passedSlotId != null)
				{
					this.removeModifierFromPassed(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(passedSlotId)), gameId);
				}
			}
		}
		/// <summary>
		/// Charges the cost for the slot's current state, pops that slot's stack, then removes the
		/// popped id from the activated and passed maps where a slot for it is found.
		/// </summary>
		public virtual void removeCurrentModifier(int slotId, double time, string gameId)
		{
			unchecked 
			{
				// Priced before any change, for the same reason as in removeActivatedModifier: the
				// state comes from the stack this method is about to pop.
				int cost = this.getCurrentModifierRemoveCost(gameId, slotId);
				this.duelClub.spendEnergy(cost, time, gameId);
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object miniGames = (self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
				object game = (miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null;
				object duelClubData = (game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null;
				object ownBase = (duelClubData != null) ? global::haxe.lang.Runtime.getField(duelClubData, "ownBase", 507793783, true) : null;
				object currentModifiers = (ownBase != null) ? global::haxe.lang.Runtime.getField(ownBase, "currentModifiers", 1263044035, true) : null;
				// A missing game, ownBase, map or slot all end here as null and cause the throw
				// below.
				global::haxe.root.Array storedStack = (currentModifiers != null) ? ((global::haxe.root.Array) (global::haxe.root.Reflect.@field(currentModifiers, global::haxe.root.Std.@string(((object) (slotId) )))) ) : null;
				if (storedStack == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModifiersController.hx:73: characters 15-107)");
				}
				global::haxe.root.Array modifiersStack = storedStack;
				// The id in effect is the top of the stack, so that is the id cleared from the
				// other maps. Entries below it stay in the stack.
				string modifierId = global::haxe.lang.Runtime.toString(modifiersStack.__get(((int) ((modifiersStack.length - 1) ) )));
				this.removeModifierFromCurrent(slotId, gameId);
				// Unlike doRemoveActivatedModifier, a missing activated slot is not an error here.
				string activatedSlotId = this.findActivatedModifierSlot(modifierId, gameId);
				if (activatedSlotId != null)
				{
					this.removeModifierFromActivated(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(activatedSlotId)), gameId);
				}
				string passedSlotId = this.findPassedModifierSlot(modifierId, gameId);
				if (passedSlotId != null)
				{
					this.removeModifierFromPassed(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(passedSlotId)), gameId);
				}
			}
		}
		/// <summary>
		/// Linear search that returns the first slot key whose stored id equals modifierId, using
		/// string value equality. It returns null when the map or any parent level is missing, or
		/// when no slot matches.
		/// </summary>
		public virtual string findActivatedModifierSlot(string modifierId, string gameId)
		{
			unchecked 
			{
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object miniGames = (self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
				object game = (miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null;
				object duelClubData = (game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null;
				object ownBase = (duelClubData != null) ? global::haxe.lang.Runtime.getField(duelClubData, "ownBase", 507793783, true) : null;
				object activatedModifiers = (ownBase != null) ? global::haxe.lang.Runtime.getField(ownBase, "activatedModifiers", 1552063915, true) : null;
				if (activatedModifiers == null)
				{
					return default(string);
				}
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(((object) (activatedModifiers) ));
				while (index < keys.length)
				{
					string key = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					if (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(activatedModifiers, ((string) (key) ))) == modifierId)
					{
						return key;
					}
				}
				return default(string);
			}
		}
		/// <summary>
		/// Converts the int slot to its string key and prices it by the activated-side state, so an
		/// empty slot (Unknown) makes getModifierRemoveCost throw.
		/// </summary>
		public virtual int getActivatedModifierRemoveCost(string gameId, int slotId)
		{
			unchecked 
			{
				return this.getModifierRemoveCost(gameId, this.getActivatedModifierState(gameId, global::haxe.root.Std.@string(((object) (slotId) ))));
			}
		}
		/// <summary>
		/// Same as the activated variant, but the state comes from the current stack at that slot.
		/// </summary>
		public virtual int getCurrentModifierRemoveCost(string gameId, int slotId)
		{
			unchecked 
			{
				return this.getModifierRemoveCost(gameId, this.getCurrentModifierState(gameId, global::haxe.root.Std.@string(((object) (slotId) ))));
			}
		}
		/// <summary>
		/// Unknown when the slot holds no id. Otherwise it finds that id's current stack: Changed
		/// if the stack has more than one entry, New if it has exactly one. For example, if
		/// activated {"1":"x"} and current {"3":["y","x"]}, slot "1" gives Changed. It throws if
		/// the duelClub data, ownBase or the matching current stack is missing.
		/// </summary>
		public virtual global::evtedor.modules.duelClub.DuelClubModifierState getActivatedModifierState(string gameId, string slotId)
		{
			unchecked 
			{
				// Reads through duelClub.context rather than this.context.
				object self = global::haxe.lang.Runtime.getField(this.duelClub.context.storage.data, "self", 1280347020, true);
				object miniGames = (self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
				object game = (miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null;
				object duelClubData = (game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null;
				if (duelClubData == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModule.hx:33: characters 16-75)");
				}
				object ownBase = global::haxe.lang.Runtime.getField(duelClubData, "ownBase", 507793783, true);
				if (ownBase == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModifiersController.hx:109: characters 17-56)");
				}
				// The slot string indexes activatedModifiers directly, and the id is converted
				// with Runtime.toString before the null check.
				string modifierId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(ownBase, "activatedModifiers", 1552063915, true), slotId));
				if (modifierId == null)
				{
					return evtedor.modules.duelClub.DuelClubModifierState.Unknown;
				}
				string currentSlotId = this.findCurrentModifierSlot(modifierId, gameId);
				if (currentSlotId == null)
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Failed to calculate modifier state, unable to find modifier ", modifierId), " from activated slot "), slotId), " in currentModifiers"));
				}
				// Only the stack length decides the state; whether x is on top or below another
				// entry does not matter.
				if (((global::haxe.root.Array) (global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(ownBase, "currentModifiers", 1263044035, true), currentSlotId)) ).length > 1)
				{
					return evtedor.modules.duelClub.DuelClubModifierState.Changed;
				}
				return evtedor.modules.duelClub.DuelClubModifierState.New;
			}
		}
		/// <summary>
		/// Resets the base to a fresh start. The activated map becomes empty, passed is set to the
		/// given slot-to-id object, and current gets a one-element stack per slot. Given
		/// {"0":"a","1":"b"}, current becomes {"0":["a"],"1":["b"]}. Later, getCurrentModifierState
		/// reports these slots as Passed, because nothing is activated.
		/// </summary>
		public virtual void pinNewOwnBaseModifiers(string gameId, object newModifierIds)
		{
			unchecked 
			{
				// Written first, so no earlier activated ids survive to pair with the new stacks.
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownBase", "activatedModifiers"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownBase", "passedModifiers"}), newModifierIds);
				object currentModifiers = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(newModifierIds);
				while (index < keys.length)
				{
					string key = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					// Each id is wrapped in a new one-element array, so it reads as the top of its
					// stack.
					global::haxe.root.Reflect.setField(currentModifiers, key, new global::haxe.root.Array(new object[]{global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(newModifierIds, key))}));
				}
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownBase", "currentModifiers"}), currentModifiers);
			}
		}
		/// <summary>
		/// Unknown when the slot has no stack and Changed when the stack has more than one entry.
		/// For a single entry, it is New if that id also sits in some activated slot and Passed if
		/// not. For example, ["a"] with activated {"0":"a"} gives New, and ["a"] with no activated
		/// match gives Passed.
		/// </summary>
		public virtual global::evtedor.modules.duelClub.DuelClubModifierState getCurrentModifierState(string gameId, string slotId)
		{
			unchecked 
			{
				object self = global::haxe.lang.Runtime.getField(this.duelClub.context.storage.data, "self", 1280347020, true);
				object miniGames = (self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
				object game = (miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null;
				object duelClubData = (game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null;
				if (duelClubData == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModule.hx:33: characters 16-75)");
				}
				object ownBase = global::haxe.lang.Runtime.getField(duelClubData, "ownBase", 507793783, true);
				if (ownBase == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModifiersController.hx:133: characters 17-56)");
				}
				// If the currentModifiers map itself is missing, the slot lookup is done on a null
				// object.
				global::haxe.root.Array modifiersStack = ((global::haxe.root.Array) (global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(ownBase, "currentModifiers", 1263044035, true), slotId)) );
				if (modifiersStack == null)
				{
					return evtedor.modules.duelClub.DuelClubModifierState.Unknown;
				}
				if (modifiersStack.length > 1)
				{
					return evtedor.modules.duelClub.DuelClubModifierState.Changed;
				}
				// With one entry, index length-1 is 0, so this checks the only id.
				if (this.findActivatedModifierSlot(global::haxe.lang.Runtime.toString(modifiersStack.__get(modifiersStack.length - 1)), gameId) != null)
				{
					return evtedor.modules.duelClub.DuelClubModifierState.New;
				}
				return evtedor.modules.duelClub.DuelClubModifierState.Passed;
			}
		}
		/// <summary>
		/// Returns the first slot key whose stack contains modifierId at any position, not only on
		/// top. Unlike the other find methods, it throws when the current map or any parent level
		/// is missing, and returns null only when no stack contains the id.
		/// </summary>
		public virtual string findCurrentModifierSlot(string modifierId, string gameId)
		{
			unchecked 
			{
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object miniGames = (self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
				object game = (miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null;
				object duelClubData = (game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null;
				object ownBase = (duelClubData != null) ? global::haxe.lang.Runtime.getField(duelClubData, "ownBase", 507793783, true) : null;
				object currentModifiers = (ownBase != null) ? global::haxe.lang.Runtime.getField(ownBase, "currentModifiers", 1263044035, true) : null;
				if (currentModifiers == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModifiersController.hx:146: characters 26-110)");
				}
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(currentModifiers);
				while (index < keys.length)
				{
					string key = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					// indexOf with a null start position searches from index 0.
					if (((global::haxe.root.Array) (global::haxe.root.Reflect.@field(currentModifiers, ((string) (key) ))) ).indexOf(modifierId, null) >= 0)
					{
						return key;
					}
				}
				return default(string);
			}
		}
		/// <summary>
		/// Maps a state to an integer energy cost read from duelClub.parameters, using one
		/// parameter name per state. The (int) cast truncates the double that getField_f returns.
		/// Unknown, or any other value, falls through to default and throws.
		/// </summary>
		public virtual int getModifierRemoveCost(string gameId, global::evtedor.modules.duelClub.DuelClubModifierState state)
		{
			unchecked 
			{
				object self = global::haxe.lang.Runtime.getField(this.duelClub.context.storage.data, "self", 1280347020, true);
				object miniGames = (self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
				object game = (miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null;
				object duelClubData = (game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null;
				if (duelClubData == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModule.hx:33: characters 16-75)");
				}
				// No null check on parameters, so a missing parameters object only shows up in the
				// getField_f call for the chosen state.
				object parameters = global::haxe.lang.Runtime.getField(duelClubData, "parameters", 1367260842, true);
				switch (state)
				{
					case evtedor.modules.duelClub.DuelClubModifierState.New:
					{
						return ((int) (global::haxe.lang.Runtime.getField_f(parameters, "newModifierRemoveEnergyCost", 934983312, true)) );
					}
					
					
					case evtedor.modules.duelClub.DuelClubModifierState.Changed:
					{
						return ((int) (global::haxe.lang.Runtime.getField_f(parameters, "changedModifierRemoveEnergyCost", 939635492, true)) );
					}
					
					
					case evtedor.modules.duelClub.DuelClubModifierState.Passed:
					{
						return ((int) (global::haxe.lang.Runtime.getField_f(parameters, "passedModifierRemoveEnergyCost", 1975347616, true)) );
					}
					
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Unsupported state ", global::haxe.root.Std.@string(((object) (state) ))));
					}
					
				}
			}
		}
		/// <summary>
		/// Deletes only the one slot key. Activated slots are not renumbered, so the remaining keys
		/// can have gaps, unlike currentModifiers.
		/// </summary>
		public virtual void removeModifierFromActivated(int slotId, string gameId)
		{
			unchecked 
			{
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownBase", "activatedModifiers", global::haxe.root.Std.@string(((object) (slotId) ))}));
			}
		}
		/// <summary>
		/// Same search as findActivatedModifierSlot, applied to passedModifiers: first matching
		/// slot key, or null if the map is missing or nothing matches.
		/// </summary>
		public virtual string findPassedModifierSlot(string modifierId, string gameId)
		{
			unchecked 
			{
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object miniGames = (self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
				object game = (miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null;
				object duelClubData = (game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null;
				object ownBase = (duelClubData != null) ? global::haxe.lang.Runtime.getField(duelClubData, "ownBase", 507793783, true) : null;
				object passedModifiers = (ownBase != null) ? global::haxe.lang.Runtime.getField(ownBase, "passedModifiers", 1056649132, true) : null;
				if (passedModifiers == null)
				{
					return default(string);
				}
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(((object) (passedModifiers) ));
				while (index < keys.length)
				{
					string key = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					if (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(passedModifiers, ((string) (key) ))) == modifierId)
					{
						return key;
					}
				}
				return default(string);
			}
		}
		/// <summary>
		/// Pops the top entry of one slot's stack. If entries remain, the shorter stack is written
		/// back; if none remain, the slot key is deleted and the current map is renumbered. A
		/// missing slot is treated as an empty stack, so it also ends in delete and renumber.
		/// </summary>
		public virtual void removeModifierFromCurrent(int slotId, string gameId)
		{
			unchecked 
			{
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object miniGames = (self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
				object game = (miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null;
				object duelClubData = (game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null;
				object ownBase = (duelClubData != null) ? global::haxe.lang.Runtime.getField(duelClubData, "ownBase", 507793783, true) : null;
				object currentModifiers = (ownBase != null) ? global::haxe.lang.Runtime.getField(ownBase, "currentModifiers", 1263044035, true) : null;
				global::haxe.root.Array storedStack = (currentModifiers != null) ? ((global::haxe.root.Array) (global::haxe.root.Reflect.@field(currentModifiers, global::haxe.root.Std.@string(((object) (slotId) )))) ) : null;
				// The pop is done on the array returned by copyObjectDynamic, and storage changes
				// only through the _set or _delete calls below.
				global::haxe.root.Array stack = ((global::haxe.root.Array) (global::evtedor.core.CopyObject.copyObjectDynamic((storedStack != null) ? storedStack : new global::haxe.root.Array(new object[]{}))) );
				// Popping an empty array leaves it empty, which takes the delete branch.
				stack.pop();
				if (stack.length > 0)
				{
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownBase", "currentModifiers", global::haxe.root.Std.@string(((object) (slotId) ))}), ((object) (stack) ));
				}
				else
				{
					this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownBase", "currentModifiers", global::haxe.root.Std.@string(((object) (slotId) ))}));
					// Only an emptied slot triggers renumbering; a shortened stack keeps its key.
					this.shrinkCurrentModifiers(((string) (gameId) ));
				}
			}
		}
		/// <summary>
		/// Renumbers current slot keys to run 0..n-1 in orderedKeys order, moving each misplaced
		/// stack down to its index. If orderedKeys gives ["0","2","3"], index 0 is kept, "2" moves
		/// to "1" and "2" is deleted, then "3" moves to "2" and "3" is deleted. Keys are read from
		/// the object fetched once at the start.
		/// </summary>
		public virtual void shrinkCurrentModifiers(string gameId)
		{
			unchecked 
			{
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object miniGames = (self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
				object game = (miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null;
				object duelClubData = (game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null;
				object ownBase = (duelClubData != null) ? global::haxe.lang.Runtime.getField(duelClubData, "ownBase", 507793783, true) : null;
				object currentModifiers = (ownBase != null) ? global::haxe.lang.Runtime.getField(ownBase, "currentModifiers", 1263044035, true) : null;
				// Throws when the map or any parent level is missing, including the case where the
				// last slot was deleted and nothing under ownBase is left.
				if (currentModifiers == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModifiersController.hx:320: characters 26-110)");
				}
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(currentModifiers);
				int index = 0;
				int count = keys.length;
				while (index < count)
				{
					int i = index++;
					// A key that already equals its index is left where it is. Once one key
					// mismatches, every later key moves.
					if (global::haxe.root.Std.@string(((object) (i) )) == global::haxe.lang.Runtime.toString(keys.__get(i)))
					{
						continue;
					}
					// The new key is written before the old one is deleted. For adjacent gaps the
					// target may be a key deleted in the previous step, so this order keeps each
					// value under its new key.
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownBase", "currentModifiers", global::haxe.root.Std.@string(((object) (i) ))}), global::haxe.root.Reflect.@field(currentModifiers, global::haxe.lang.Runtime.toString(keys.__get(i))));
					this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownBase", "currentModifiers", global::haxe.lang.Runtime.toString(keys.__get(i))}));
				}
			}
		}
		/// <summary>
		/// Deletes one passed slot. If that leaves the passed map with no fields, the duel-club
		/// last activity is reset to 0 through DuelClubModule. Passed slots are not renumbered.
		/// </summary>
		public virtual void removeModifierFromPassed(int slotId, string gameId)
		{
			unchecked 
			{
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownBase", "passedModifiers", global::haxe.root.Std.@string(((object) (slotId) ))}));
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object miniGames = (self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null;
				object game = (miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null;
				object duelClubData = (game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null;
				object ownBase = (duelClubData != null) ? global::haxe.lang.Runtime.getField(duelClubData, "ownBase", 507793783, true) : null;
				object passedModifiers = (ownBase != null) ? global::haxe.lang.Runtime.getField(ownBase, "passedModifiers", 1056649132, true) : null;
				// The map is read again after the delete, so this throws only when it or a parent
				// level does not exist. An empty map gets through to the count check.
				if (passedModifiers == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModifiersController.hx:335: characters 6-89)");
				}
				// Checked after every deletion, so removing the last passed modifier is what
				// triggers the reset, whichever removal path led here.
				if (global::haxe.root.Reflect.fields(passedModifiers).length <= 0)
				{
					this.duelClub.setLastActivity(0d);
				}
			}
		}
		/// <summary>
		/// Dynamic field assignment by name hash. The two cases assign duelClub and context with a
		/// cast, and any other hash is passed to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 384931726:
					{
						this.duelClub = ((global::evtedor.modules.duelClub.DuelClubModule) (value) );
						return value;
					}
					
					
					case 427267567:
					{
						this.context = ((global::evtedor.Context) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(@field, hash, value, handleProperties);
					}
					
				}
				
			}
		}
		/// <summary>
		/// Dynamic field read by hash. It returns the two fields directly, and for each public
		/// method it returns a new Closure bound to this with that method's name and hash, which
		/// __hx_invokeField later dispatches. Unknown hashes go to the base class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 384931726:
					{
						return this.duelClub;
					}
					
					
					case 427267567:
					{
						return this.context;
					}
					
					
					case 2027949077:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("removeModifierFromPassed") ), ((int) (2027949077) ))) );
					}
					
					
					case 270038700:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("shrinkCurrentModifiers") ), ((int) (270038700) ))) );
					}
					
					
					case 430371828:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("removeModifierFromCurrent") ), ((int) (430371828) ))) );
					}
					
					
					case 1076091678:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("findPassedModifierSlot") ), ((int) (1076091678) ))) );
					}
					
					
					case 1476468172:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("removeModifierFromActivated") ), ((int) (1476468172) ))) );
					}
					
					
					case 462261534:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("getModifierRemoveCost") ), ((int) (462261534) ))) );
					}
					
					
					case 349505045:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("findCurrentModifierSlot") ), ((int) (349505045) ))) );
					}
					
					
					case 1042173687:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("getCurrentModifierState") ), ((int) (1042173687) ))) );
					}
					
					
					case 1798925808:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("pinNewOwnBaseModifiers") ), ((int) (1798925808) ))) );
					}
					
					
					case 660952159:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("getActivatedModifierState") ), ((int) (660952159) ))) );
					}
					
					
					case 1335303691:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("getCurrentModifierRemoveCost") ), ((int) (1335303691) ))) );
					}
					
					
					case 1121681315:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("getActivatedModifierRemoveCost") ), ((int) (1121681315) ))) );
					}
					
					
					case 1346662125:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("findActivatedModifierSlot") ), ((int) (1346662125) ))) );
					}
					
					
					case 1643605196:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("removeCurrentModifier") ), ((int) (1643605196) ))) );
					}
					
					
					case 625552025:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("doRemoveActivatedModifier") ), ((int) (625552025) ))) );
					}
					
					
					case 1986660580:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("removeActivatedModifier") ), ((int) (1986660580) ))) );
					}
					
					
					case 1179133680:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("getModifiersDefsFromActualModifiers") ), ((int) (1179133680) ))) );
					}
					
					
					case 875173583:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("getModifiersDefsFromPowerAttack") ), ((int) (875173583) ))) );
					}
					
					
					case 74876120:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("getActualModifiers") ), ((int) (74876120) ))) );
					}
					
					
					case 929007604:
					{
						return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("getModifiersDefs") ), ((int) (929007604) ))) );
					}
					
					
					default:
					{
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		/// <summary>
		/// Dynamic call by hash. Arguments are converted from the object array to each method's
		/// types, and methods with a result return it directly. Void methods break out of the
		/// switch and return null at the end.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs)
		{
			unchecked 
			{
				switch (hash)
				{
					case 2027949077:
					{
						this.removeModifierFromPassed(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
						break;
					}
					
					
					case 270038700:
					{
						this.shrinkCurrentModifiers(global::haxe.lang.Runtime.toString(dynargs[0]));
						break;
					}
					
					
					case 430371828:
					{
						this.removeModifierFromCurrent(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
						break;
					}
					
					
					case 1076091678:
					{
						return this.findPassedModifierSlot(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
					}
					
					
					case 1476468172:
					{
						this.removeModifierFromActivated(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
						break;
					}
					
					
					case 462261534:
					{
						// The state arrives as a number and is converted with toInt, then cast to
						// the enum, so any integer passes this cast. Values outside New, Changed
						// and Passed end in the default throw of getModifierRemoveCost.
						return this.getModifierRemoveCost(global::haxe.lang.Runtime.toString(dynargs[0]), ((global::evtedor.modules.duelClub.DuelClubModifierState) (((evtedor.modules.duelClub.DuelClubModifierState) (global::haxe.lang.Runtime.toInt(dynargs[1]))) )));
					}
					
					
					case 349505045:
					{
						return this.findCurrentModifierSlot(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
					}
					
					
					case 1042173687:
					{
						return this.getCurrentModifierState(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
					}
					
					
					case 1798925808:
					{
						this.pinNewOwnBaseModifiers(global::haxe.lang.Runtime.toString(dynargs[0]), dynargs[1]);
						break;
					}
					
					
					case 660952159:
					{
						return this.getActivatedModifierState(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
					}
					
					
					case 1335303691:
					{
						return this.getCurrentModifierRemoveCost(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					}
					
					
					case 1121681315:
					{
						return this.getActivatedModifierRemoveCost(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					}
					
					
					case 1346662125:
					{
						return this.findActivatedModifierSlot(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
					}
					
					
					case 1643605196:
					{
						this.removeCurrentModifier(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toString(dynargs[2]));
						break;
					}
					
					
					case 625552025:
					{
						this.doRemoveActivatedModifier(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
						break;
					}
					
					
					case 1986660580:
					{
						this.removeActivatedModifier(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toString(dynargs[2]));
						break;
					}
					
					
					case 1179133680:
					{
						return this.getModifiersDefsFromActualModifiers(((object) (dynargs[0]) ));
					}
					
					
					case 875173583:
					{
						return this.getModifiersDefsFromPowerAttack(((object) (dynargs[0]) ));
					}
					
					
					case 74876120:
					{
						return this.getActualModifiers(((object) (dynargs[0]) ));
					}
					
					
					case 929007604:
					{
						return this.getModifiersDefs(((object) (dynargs[0]) ), ((object) (dynargs[1]) ));
					}
					
					
					default:
					{
						return base.__hx_invokeField(@field, hash, dynargs);
					}
					
				}
				
			}
			
			// Reached only by the void cases, so dynamic callers get null for them.
			return default(object);
		}
		/// <summary>
		/// Adds this class's two field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			unchecked 
			{
				baseArr.push("duelClub");
				baseArr.push("context");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
