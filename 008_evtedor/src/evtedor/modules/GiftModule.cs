/*
 * Keeps pending gifts under self.gifts in player storage, each gift id mapped to the campaign
 * string it was added with, and pays them out. tryAddGift checks that the gift exists in the
 * definitions before addGift records it. recieveGift later looks up the stored string and grants
 * the defined rewards through the player module, using that string as the reason. It then deletes
 * the entry, so a gift can be received once per add.
 */
using haxe.lang;
using System;

namespace evtedor.modules {
	public class GiftModule : haxe.lang.HxObject {
		public GiftModule(haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// Stores the three collaborators through the shared initializer.
		/// </summary>
		public GiftModule(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player) {
			unchecked {
				#line 7 "src/rambo/modules/GiftModule.hx"
				global::evtedor.modules.GiftModule.__hx_ctor_rambo_modules_GiftModule(this, storage, defs, player);
			}
			#line 7 "src/rambo/modules/GiftModule.hx"
			 
		}
		
		
		protected static void __hx_ctor_rambo_modules_GiftModule(GiftModule __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player) {
			unchecked {
				#line 8 "src/rambo/modules/GiftModule.hx"
				__hx_this.storage = storage;
				#line 9 "src/rambo/modules/GiftModule.hx"
				__hx_this.defs = defs;
				#line 10 "src/rambo/modules/GiftModule.hx"
				__hx_this.player = player;
			}
		}
		
		
		public evtedor.core.DataStorage storage;
		
		public evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.PlayerModule player;
		
		/// <summary>
		/// Order matters: rewards are granted before the entry is deleted, so if recieveRewards
		/// throws, the gift stays stored and can be received again. Example: after addGift(id,
		/// campaign), recieveGift pays defs gifts.&lt;id&gt;, removes self.gifts.&lt;id&gt; and
		/// returns the reward result. A second call with the same id then throws Value is null.
		/// </summary>
		public virtual global::haxe.root.Array recieveGift(string id, double time) {
			unchecked {
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object gifts = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "gifts", 335213187, true)) : (null) );
				#line 13 "src/rambo/modules/GiftModule.hx"
				// The stored campaign string serves as the reward reason.
				string reasonData = ( (( gifts != null )) ? (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(gifts, id))) : (null) );
				#line 13 "src/rambo/modules/GiftModule.hx"
				string reasonData1 = default(string);
				// A gift that was never added, or was already received, throws here before
				// anything changes.
				if (( reasonData != null )) {
					#line 13 "src/rambo/modules/GiftModule.hx"
					string value = reasonData;
					#line 13 "src/rambo/modules/GiftModule.hx"
					reasonData1 = value;
				}
				else {
					#line 13 "src/rambo/modules/GiftModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GiftModule.hx:14: characters 26-60)");
				}
				// The definition must still exist at receive time. A gift whose definition is gone
				// throws here and stays stored.
				object rewards = this.defs._get(new global::haxe.root.Array(new object[]{"gifts", id}));
				if (( rewards == null )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GiftModule.hx:17: characters 44-70)");
				}
				#line 15 "src/rambo/modules/GiftModule.hx"
				// The reason is passed twice: inside a one-field object and wrapped as
				// ReturnReward. The flag true and time are passed to the player module as they
				// are.
				global::haxe.root.Array result = this.player.recieveRewards(rewards, new global::haxe.lang.DynamicObject(new int[]{1064359999}, new object[]{reasonData1}, new int[]{}, new double[]{}), global::evtedor.ResourceChangeReason.ReturnReward(reasonData1), true, time);

				#line 18 "src/rambo/modules/GiftModule.hx"
				// Removing the entry after payout prevents the same gift from being received
				// twice.
				this.storage._delete(new global::haxe.root.Array(new object[]{"self", "gifts", id}));

				#line 19 "src/rambo/modules/GiftModule.hx"
				return result;
			}
		}
		
		
		/// <summary>
		/// Makes no definition check; tryAddGift adds that. Adding an id that is already present
		/// overwrites its campaign string, so one gift id holds one pending entry.
		/// </summary>
		public virtual void addGift(string id, string campaignId) {
			unchecked {
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 23 "src/rambo/modules/GiftModule.hx"
				object value = ( (( selfData != null )) ? (global::haxe.lang.Runtime.getField(selfData, "gifts", 335213187, true)) : (null) );
				#line 23 "src/rambo/modules/GiftModule.hx"
				object value1 = default(object);
				#line 23 "src/rambo/modules/GiftModule.hx"
				// A missing gifts object is replaced by a new empty one, which the _set below then
				// stores.
				if (( value != null )) {
					#line 23 "src/rambo/modules/GiftModule.hx"
					object value2 = value;
					#line 23 "src/rambo/modules/GiftModule.hx"
					value1 = value2;
				}
				else {
					#line 23 "src/rambo/modules/GiftModule.hx"
					object value2 = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					#line 23 "src/rambo/modules/GiftModule.hx"
					value1 = value2;
				}
				#line 23 "src/rambo/modules/GiftModule.hx"
				object gifts = value1;

				#line 24 "src/rambo/modules/GiftModule.hx"
				// The field is set on the object read from storage, and the whole object is then
				// written back under self.gifts so the change goes through _set.
				global::haxe.root.Reflect.setField(gifts, id, campaignId);

				#line 25 "src/rambo/modules/GiftModule.hx"
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "gifts"}), gifts);
			}
		}
		
		
		/// <summary>
		/// Returns false and only logs when gifts.&lt;id&gt; is missing from the definitions.
		/// Otherwise it records the gift through addGift and returns true.
		/// </summary>
		public virtual bool tryAddGift(string id, double time, string campaignId) {
			unchecked {
				#line 28 "src/rambo/modules/GiftModule.hx"
				if (( this.defs._get(new global::haxe.root.Array(new object[]{"gifts", id})) == null )) {
					#line 29 "src/rambo/modules/GiftModule.hx"
					global::haxe.lang.Function trace = global::haxe.Log.trace;

					#line 29 "src/rambo/modules/GiftModule.hx"
					// Logs through haxe.Log.trace with a position object naming this method, class
					// and file.
					trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("gift ", id), " no exist"), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"tryAddGift", "rambo.modules.GiftModule", "GiftModule.hx"}, new int[]{1981972957}, new double[]{35.0}));

					#line 30 "src/rambo/modules/GiftModule.hx"
					return false;
				}
				#line 32 "src/rambo/modules/GiftModule.hx"
				this.addGift(id, campaignId);
				#line 33 "src/rambo/modules/GiftModule.hx"
				return true;
			}
		}
		
		
		/// <summary>
		/// Sets storage, defs or player by hash; any other hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1151917883:
					{
						this.storage = ((evtedor.core.DataStorage) (value) );
						#line 8 "src/rambo/modules/GiftModule.hx"
						return value;
					}
					
					
					case 1114002190:
					{
						this.defs = ((evtedor.core.DefStorage) (value) );
						#line 9 "src/rambo/modules/GiftModule.hx"
						return value;
					}
					
					
					case 934865761:
					{
						this.player = ((global::evtedor.modules.PlayerModule) (value) );
						#line 10 "src/rambo/modules/GiftModule.hx"
						return value;
					}
					
					
					default:
					{
						#line 8 "src/rambo/modules/GiftModule.hx"
						return base.__hx_setField(@field, hash, value, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Field hashes return the references; method hashes return Closures bound to this
		/// instance.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1151917883:
					{
						#line 8 "src/rambo/modules/GiftModule.hx"
						return this.storage;
					}
					
					
					case 1114002190:
					{
						#line 9 "src/rambo/modules/GiftModule.hx"
						return this.defs;
					}
					
					
					case 934865761:
					{
						#line 10 "src/rambo/modules/GiftModule.hx"
						return this.player;
					}
					
					
					case 910469355:
					{
						#line 13 "src/rambo/modules/GiftModule.hx"
						return new global::haxe.lang.Closure(this, "recieveGift", 910469355);
					}
					
					
					case 10633905:
					{
						#line 23 "src/rambo/modules/GiftModule.hx"
						return new global::haxe.lang.Closure(this, "addGift", 10633905);
					}
					
					
					case 1745514166:
					{
						#line 28 "src/rambo/modules/GiftModule.hx"
						return new global::haxe.lang.Closure(this, "tryAddGift", 1745514166);
					}
					
					
					default:
					{
						#line 8 "src/rambo/modules/GiftModule.hx"
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// recieveGift and tryAddGift return their results. addGift breaks out of the switch and
		/// returns null.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 910469355:
					{
						#line 13 "src/rambo/modules/GiftModule.hx"
						return this.recieveGift(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 10633905:
					{
						this.addGift(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
						#line 23 "src/rambo/modules/GiftModule.hx"
						break;
					}
					
					
					case 1745514166:
					{
						#line 28 "src/rambo/modules/GiftModule.hx"
						return this.tryAddGift(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toString(dynargs[2]));
					}
					
					
					default:
					{
						#line 8 "src/rambo/modules/GiftModule.hx"
						return base.__hx_invokeField(@field, hash, dynargs);
					}
					
				}
				#line 23 "src/rambo/modules/GiftModule.hx"
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Adds this class's three field names before the base class's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			unchecked {
				#line 8 "src/rambo/modules/GiftModule.hx"
				{
					#line 8 "src/rambo/modules/GiftModule.hx"
					baseArr.push("player");
				}
				
				
				#line 8 "src/rambo/modules/GiftModule.hx"
				{
					#line 8 "src/rambo/modules/GiftModule.hx"
					baseArr.push("defs");
				}
				
				
				#line 8 "src/rambo/modules/GiftModule.hx"
				{
					#line 8 "src/rambo/modules/GiftModule.hx"
					baseArr.push("storage");
				}
				
				
				#line 8 "src/rambo/modules/GiftModule.hx"
				{
					#line 8 "src/rambo/modules/GiftModule.hx"
					base.__hx_getFields(baseArr);
				}
				
			}
		}
	}
}
