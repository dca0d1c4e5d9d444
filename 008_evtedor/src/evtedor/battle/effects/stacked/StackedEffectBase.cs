namespace evtedor.battle.effects.stacked {
	/// <summary>
	/// An effect that stacks one instance per source id, each with its own expiry. update drops
	/// the expired instances and lets the subclass undo each through unapply.
	/// </summary>
	public class StackedEffectBase : global::haxe.lang.HxObject {
		public StackedEffectBase(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public StackedEffectBase() {
			global::evtedor.battle.effects.stacked.StackedEffectBase.__hx_ctor_rambo_battle_effects_stacked_StackedEffectBase(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_effects_stacked_StackedEffectBase(global::evtedor.battle.effects.stacked.StackedEffectBase __hx_this) {
			__hx_this.expires = new global::haxe.ds.IntMap();
			__hx_this.instances = new global::haxe.root.Array<object>(new object[]{});
		}
		
		
		/// <summary>
		/// Expiry time by source id.
		/// </summary>
		public global::haxe.ds.IntMap expires;
		
		/// <summary>
		/// The live instances in the order they were applied.
		/// </summary>
		public global::haxe.root.Array<object> instances;
		
		/// <summary>
		/// Undoes the instances whose expiry has come, in the order they were applied; returns
		/// whether any did.
		/// </summary>
		public virtual bool update(int time) {
			bool changed = false;
			int i = 0;
			while (( i < this.instances.length )) {
				global::evtedor.battle.effects.stacked.StackedEffectInstance instance = ((global::evtedor.battle.effects.stacked.StackedEffectInstance) (this.instances.__get(i)) );
				if (( global::haxe.lang.Runtime.toInt(this.expires.@get(instance.id)) <= time )) {
					this.instances.splice(i, 1);
					this.expires.@remove(instance.id);
					this.unapply(instance);
					changed = true;
				}
				else {
					i++;
				}
				
			}
			
			return changed;
		}
		
		
		public virtual void unapply(object instance) {
		}
		
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 627728308:
						this.expires = ((global::haxe.ds.IntMap) (@value));
						return @value;
					case 1260028734:
						this.instances = ((global::haxe.root.Array<object>) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 117802505:
						return new global::haxe.lang.Closure(this, "update", 117802505);
					case 550272117:
						return new global::haxe.lang.Closure(this, "unapply", 550272117);
					case 627728308:
						return this.expires;
					case 1260028734:
						return this.instances;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 117802505:
						return this.update(global::haxe.lang.Runtime.toInt(dynargs[0]));
					case 550272117:
						this.unapply(dynargs[0]);
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("instances");
				baseArr.push("expires");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
