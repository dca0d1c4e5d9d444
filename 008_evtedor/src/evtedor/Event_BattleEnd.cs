/*
 * Event reporting the end of a battle through a ProcessResult, a player flag and a level. These
 * three, in that order, make up its parameters, equality, hash and string form, with constant 11
 * passed to the base.
 */
namespace evtedor {
	public sealed class Event_BattleEnd : global::evtedor.Event {
		public Event_BattleEnd(global::evtedor.battle.ProcessResult result, bool player, int level) : base(11) {
			this.result = result;
			this.player = player;
			this.level = level;
		}
		
		public readonly global::evtedor.battle.ProcessResult result;
		
		public readonly bool player;
		
		public readonly int level;
		
		/// <summary>
		/// Packs the fields in constructor order.
		/// </summary>
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.result, this.player, this.level});
		}
		
		
		public override string getTag() {
			return "BattleEnd";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(11, new object[]{this.result, this.player, this.level});
		}
		
		
		/// <summary>
		/// Reference identity returns true at once. Otherwise the argument must be a BattleEnd, and
		/// result, player and level must each match, checked in that order.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_BattleEnd x = other as global::evtedor.Event_BattleEnd;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.result, x.result)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.player, x.player)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.level, x.level)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("BattleEnd", new object[]{this.result, this.player, this.level});
		}
		
	}
}
