/*
 * Event naming a skill for a hero given by numeric id. The pair, heroId first, drives getParams,
 * equality, hashing and the string form, with constant 28 given to the base.
 */
namespace evtedor {
	public sealed class Event_AddHeroSkill : global::evtedor.Event {
		public Event_AddHeroSkill(int heroId, string skill) : base(28) {
			this.heroId = heroId;
			this.skill = skill;
		}
		
		public readonly int heroId;
		
		public readonly string skill;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.heroId, this.skill});
		}
		
		
		public override string getTag() {
			return "AddHeroSkill";
		}
		
		
		/// <summary>
		/// Hashes the same constant and field values that Equals compares, in the same order.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(28, new object[]{this.heroId, this.skill});
		}
		
		
		/// <summary>
		/// A null or other event type is unequal, and heroId is compared before skill.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_AddHeroSkill x = other as global::evtedor.Event_AddHeroSkill;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.heroId, x.heroId)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.skill, x.skill)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("AddHeroSkill", new object[]{this.heroId, this.skill});
		}
		
	}
}
