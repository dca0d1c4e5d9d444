namespace evtedor.battle.entities {
	/// <summary>
	/// The shot reaching its target unit: it hits only a target still standing, and the
	/// shooter, when alive, then gets its splash and hit heal from it.
	/// </summary>
	public class Unit_makeShotAtUnit_1178__Fun : global::haxe.lang.Function {
		public Unit_makeShotAtUnit_1178__Fun(global::evtedor.battle.entities.Unit target, int damageInstance, global::evtedor.battle.entities.Unit me) : base(0, 0) {
			this.target = target;
			this.damageInstance = damageInstance;
			this.me = me;
		}
		
		
		public override object __hx_invoke0_o() {
			if (( this.target.health <= 0 )) {
				return null;
			}
			
			int applied = this.me.damageTarget(this.target, this.damageInstance);
			if (( this.me.health > 0 )) {
				this.me.shotDone(this.damageInstance, applied, this.target.posX, this.target.posY, 0);
			}
			
			return null;
		}
		
		
		public global::evtedor.battle.entities.Unit target;
		
		public int damageInstance;
		
		public global::evtedor.battle.entities.Unit me;
		
	}
}
