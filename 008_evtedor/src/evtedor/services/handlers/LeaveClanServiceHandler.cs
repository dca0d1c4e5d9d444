/*
 * Applies a server notice that the player has left or been removed from a clan to the stored
 * player state. useResult compares the payload's clanId with self.clanId in context.storage. Only
 * on a match does it clear the membership fields, reset the clan-related modules, record any
 * rejoin cooldown, and push client events onto the transaction's change list. A pending
 * clanRequestId for the same clan is dropped whether or not that match held. The remaining
 * overrides expose the context field and useResult to dynamic lookup and invocation by name hash.
 */
using System;
using evtedor.core;
using evtedor.client;

namespace evtedor.services.handlers
{
	public class LeaveClanServiceHandler : global::haxe.lang.HxObject, global::evtedor.services.IServiceHandler
	{
		
		/// <summary>
		/// Leaves context unset; only the Context constructor below gives useResult the state it
		/// reads.
		/// </summary>
		public LeaveClanServiceHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public LeaveClanServiceHandler(global::evtedor.Context ctx)
		{
			unchecked
			{
				global::evtedor.services.handlers.LeaveClanServiceHandler.__hx_ctor_evtedor_services_handlers_LeaveClanServiceHandler(this, ctx);
			}
		}
		
		
		/// <summary>
		/// Stores the shared Context; every later read and write in useResult goes through it.
		/// </summary>
		protected static void __hx_ctor_evtedor_services_handlers_LeaveClanServiceHandler(global::evtedor.services.handlers.LeaveClanServiceHandler __hx_this, global::evtedor.Context ctx)
		{
			unchecked
			{
				__hx_this.context = ctx;
			}
		}
		
		
		/// <summary>
		/// Shared state: storage holds the player data under "self", defs holds configuration
		/// values, and modules holds the consumables, tutorial, clanPerks, heroes and transaction
		/// modules used here.
		/// </summary>
		public global::evtedor.Context context;
		
		/// <summary>
		/// The time parameter is not read; the hero step below takes its time from data.time
		/// instead.
		/// </summary>
		public virtual void useResult(double time, object data)
		{
			string clanIdToLeave = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "clanId", 84724049, true));
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			string clanId = ( ( self != null ) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(self, "clanId", 84724049, true)) : null );
			// A null stored clanId never matches, so a payload naming a clan the player is not in
			// skips the whole cleanup block.
			if (( ( clanId != null ) && ( clanId == clanIdToLeave ) ))
			{
				this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanId"}));
				this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanRole"}));
				// Clan invitations are switched back on as soon as the membership fields are
				// removed.
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "clanInvitationsEnabled"}), true);
				this.context.modules.consumables.removeAllClanConsumables();
				this.context.modules.tutorial.leaveClan();
				// Sent to the client in ClanRemoved; it becomes true only when the payload carries
				// rejoinExpireTime.
				bool rejoinCooldown = false;
				object rejoinExpireTime = global::haxe.lang.Runtime.getField(data, "rejoinExpireTime", 1772236553, true);
				if (( rejoinExpireTime != null ))
				{
					rejoinCooldown = true;
					// Starts at 1 to count this removal. Example with clan.kicksForCooldown = 3:
					// no earlier entry gives kicks 1, which is stored as kickCount; a stored
					// kickCount of 2 gives kicks 3, which reaches the threshold and writes the
					// timed entry.
					int kicks = 1;
					object warKicked = global::haxe.lang.Runtime.getField(data, "warKicked", 1920766189, true);
					// A war kick sets kicks to the threshold, so the comparison below fails and
					// the cooldown entry is written at once.
					if (( ( warKicked != null ) && global::haxe.lang.Runtime.toBool(warKicked) ))
					{
						kicks = global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"clan", "kicksForCooldown"})));
					}
					else
					{
						object selfData = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
						object joinCooldowns = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "clanJoinCooldowns", 58590056, true) : null );
						// Cooldown entries are keyed by clan id, so kicks are counted per clan.
						object prevCooldown = ( ( joinCooldowns != null ) ? global::haxe.root.Reflect.field(joinCooldowns, clanIdToLeave) : null );
						if (( prevCooldown != null ))
						{
							kicks = ( 1 + global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(prevCooldown, "kickCount", 1529147177, true)) );
						}
					}
					// Below the threshold, only the running count is saved and no expiry time is
					// set.
					if (( kicks < global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"clan", "kicksForCooldown"}))) ))
					{
						this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "clanJoinCooldowns", clanIdToLeave, "kickCount"}), kicks);
					}
					else
					{
						// Replaces the whole entry with time = rejoinExpireTime and kickCount = 0,
						// so counting starts again from zero after this cooldown.
						this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "clanJoinCooldowns", clanIdToLeave}), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1291635725, 1529147177}, new double[]{global::haxe.lang.Runtime.toDouble(rejoinExpireTime), 0.0}));
					}
				}
				this.context.modules.clanPerks.resetAllTrees();
				this.context.modules.transaction.changes.push(global::evtedor.core.Change.ClientEvent(global::evtedor.client.ClientEvent.ClanRemoved(rejoinCooldown)));
				// Hero placement is checked again now that the player has no clan; the returned
				// array lists the heroes that were moved to storage.
				var redundantDefenceHeroes = this.context.modules.heroes.moveRedundantHeroesToStorage(global::haxe.lang.Runtime.getField_f(data, "time", 1291635725, true), null);
				// The event is sent only when some hero was moved, with a localized reason read
				// from defs.
				if (( redundantDefenceHeroes.length > 0 ))
				{
					string reason = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"commonVariables", "locales", "defenceHeroesRemovedReasons", "clanRemoved"})));
					this.context.modules.transaction.changes.push(global::evtedor.core.Change.ClientEvent(global::evtedor.client.ClientEvent.DefenceHeroesRemoved(redundantDefenceHeroes, reason)));
				}
				this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanWarSquads"}));
				this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanWarFirstPeriod"}));
			}
			// Runs on every call, so a request still pending for the named clan is removed even
			// when the player was not a member.
			object requestSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			string clanRequestId = ( ( requestSelf != null ) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(requestSelf, "clanRequestId", 1665310292, true)) : null );
			if (( ( clanRequestId != null ) && ( clanRequestId == clanIdToLeave ) ))
			{
				this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanRequestId"}));
			}
		}
		
		/// <summary>
		/// Writes the context field when the hash matches it and passes any other hash to the base
		/// class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				int field1 = hash;
				if (( field1 == 427267567 ))
				{
					return this.context = ((global::evtedor.Context) (value) );
				}
				else
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
			}
		}
		
		
		/// <summary>
		/// Resolves useResult to a closure bound to this instance and context to the field; unknown
		/// hashes go to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1057945732:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "useResult", 1057945732) ) );
					}
					
					
					case 427267567:
					{
						return this.context;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Converts dynargs[0] to a double and passes dynargs[1] through unchanged, then returns
		/// null because useResult returns nothing.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			unchecked
			{
				int field1 = hash;
				if (( field1 == 1057945732 ))
				{
					this.useResult(global::haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1]);
					return default(object);
				}
				else
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
			}
		}
		
		
		/// <summary>
		/// Lists this class's field name first, then appends those of the base class.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("context");
				{
					base.__hx_getFields(baseArr);
				}
			}
		}
		
		
	}
}
