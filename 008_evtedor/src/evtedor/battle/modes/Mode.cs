namespace evtedor.battle.modes {
	/// <summary>
	/// The rules that decide when a battle ends. State tells its mode about time passing, actions,
	/// fallen squads and the fall of the HQ; this base decides nothing.
	/// </summary>
	public class Mode : global::haxe.lang.HxObject {
		public Mode(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Mode() {
			global::evtedor.battle.modes.Mode.__hx_ctor_evtedor_battle_modes_Mode(this);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_modes_Mode(global::evtedor.battle.modes.Mode __hx_this) {
		}
		
		
		/// <summary>
		/// Called before State steps towards till.
		/// </summary>
		public virtual void updating(int till) {
		}
		
		
		/// <summary>
		/// Called after the entities of each step.
		/// </summary>
		public virtual void update(int time) {
		}
		
		
		public virtual void executingAction(int time) {
		}
		
		
		public virtual void squadKilled() {
		}
		
		
		public virtual void hqDestroyed() {
		}
		
		
		/// <summary>
		/// When the battle's clock started, or -1 while it has not.
		/// </summary>
		public virtual int getStartTime() {
			return -1;
		}
		
		
		/// <summary>
		/// Called when the end of the battle is decided; returns how much longer the battle goes
		/// on before its result is set.
		/// </summary>
		public virtual int battleEnding(bool victory) {
			return 0;
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2013086598:
						return new global::haxe.lang.Closure(this, "updating", 2013086598);
					case 117802505:
						return new global::haxe.lang.Closure(this, "update", 117802505);
					case 546434056:
						return new global::haxe.lang.Closure(this, "executingAction", 546434056);
					case 1361708503:
						return new global::haxe.lang.Closure(this, "squadKilled", 1361708503);
					case 1362400144:
						return new global::haxe.lang.Closure(this, "hqDestroyed", 1362400144);
					case 356966937:
						return new global::haxe.lang.Closure(this, "getStartTime", 356966937);
					case 1863161663:
						return new global::haxe.lang.Closure(this, "battleEnding", 1863161663);
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 2013086598:
						this.updating(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 117802505:
						this.update(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 546434056:
						this.executingAction(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 1361708503:
						this.squadKilled();
						break;
					case 1362400144:
						this.hqDestroyed();
						break;
					case 356966937:
						return this.getStartTime();
					case 1863161663:
						return this.battleEnding(global::haxe.lang.Runtime.toBool(dynargs[0]));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}
	}
}
