/*
 * Defines the closed set of unit states as ten subclasses of the Haxe runtime Enum. Each subclass
 * is created once, as a static readonly instance, with a fixed index from 0 to 9. A subclass's
 * getTag reads __hx_constructs at its own index. So the order of that name table and the indices
 * passed to the base must stay in step, or states report the wrong tag. Because each state exists
 * once, two references to the same state always point to the same object.
 */
namespace evtedor.battle.entities {
	/// <summary>
	/// What a unit is doing. Attackers wait INACTIVE until they land; defenders start IDLE.
	/// </summary>
	public class UnitState : global::haxe.lang.Enum {
		/// <summary>
		/// Indices follow declaration order: INACTIVE 0, IDLE 1, APPROACH 2, APPROACH_UNIT 3,
		/// ATTACK_WAIT 4, ATTACK_UNIT_WAIT 5, ATTACK 6, ATTACK_UNIT 7, RETREATED 8, SPAWN_UNITS 9.
		/// </summary>
		public static readonly global::evtedor.battle.entities.UnitState INACTIVE = new global::evtedor.battle.entities.UnitState_INACTIVE();
		
		public static readonly global::evtedor.battle.entities.UnitState IDLE = new global::evtedor.battle.entities.UnitState_IDLE();
		
		public static readonly global::evtedor.battle.entities.UnitState APPROACH = new global::evtedor.battle.entities.UnitState_APPROACH();
		
		public static readonly global::evtedor.battle.entities.UnitState APPROACH_UNIT = new global::evtedor.battle.entities.UnitState_APPROACH_UNIT();
		
		public static readonly global::evtedor.battle.entities.UnitState ATTACK_WAIT = new global::evtedor.battle.entities.UnitState_ATTACK_WAIT();
		
		public static readonly global::evtedor.battle.entities.UnitState ATTACK_UNIT_WAIT = new global::evtedor.battle.entities.UnitState_ATTACK_UNIT_WAIT();
		
		public static readonly global::evtedor.battle.entities.UnitState ATTACK = new global::evtedor.battle.entities.UnitState_ATTACK();
		
		public static readonly global::evtedor.battle.entities.UnitState ATTACK_UNIT = new global::evtedor.battle.entities.UnitState_ATTACK_UNIT();
		
		public static readonly global::evtedor.battle.entities.UnitState RETREATED = new global::evtedor.battle.entities.UnitState_RETREATED();
		
		public static readonly global::evtedor.battle.entities.UnitState SPAWN_UNITS = new global::evtedor.battle.entities.UnitState_SPAWN_UNITS();
		
		/// <summary>
		/// Protected, so only the case subclasses can create states. The index is kept by the base
		/// Enum.
		/// </summary>
		protected UnitState(int index) : base(index) {
		}
		
		
		/// <summary>
		/// Entry i is the tag of the case built with index i; for example, ATTACK is built with 6,
		/// and "ATTACK" sits at position 6. Adding a state means appending here and passing the
		/// matching index.
		/// </summary>
		protected static readonly string[] __hx_constructs = new string[]{"INACTIVE", "IDLE", "APPROACH", "APPROACH_UNIT", "ATTACK_WAIT", "ATTACK_UNIT_WAIT", "ATTACK", "ATTACK_UNIT", "RETREATED", "SPAWN_UNITS"};
	}
}

namespace evtedor.battle.entities {
	public sealed class UnitState_INACTIVE : global::evtedor.battle.entities.UnitState {
		/// <summary>
		/// Index 0 ties this case to the first name in the table.
		/// </summary>
		public UnitState_INACTIVE() : base(0) {
		}
		
		
		public override string getTag() {
			// Position 0 must hold "INACTIVE", matching the index given to the base.
			return global::evtedor.battle.entities.UnitState_INACTIVE.__hx_constructs[0];
		}
		
		
	}
}

namespace evtedor.battle.entities {
	public sealed class UnitState_IDLE : global::evtedor.battle.entities.UnitState {
		/// <summary>
		/// Index 1 pairs with "IDLE" in the shared name table.
		/// </summary>
		public UnitState_IDLE() : base(1) {
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.UnitState_IDLE.__hx_constructs[1];
		}
		
		
	}
}

namespace evtedor.battle.entities {
	public sealed class UnitState_APPROACH : global::evtedor.battle.entities.UnitState {
		/// <summary>
		/// Index 2 pairs with "APPROACH".
		/// </summary>
		public UnitState_APPROACH() : base(2) {
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.UnitState_APPROACH.__hx_constructs[2];
		}
		
		
	}
}

namespace evtedor.battle.entities {
	public sealed class UnitState_APPROACH_UNIT : global::evtedor.battle.entities.UnitState {
		/// <summary>
		/// Index 3 pairs with "APPROACH_UNIT".
		/// </summary>
		public UnitState_APPROACH_UNIT() : base(3) {
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.UnitState_APPROACH_UNIT.__hx_constructs[3];
		}
		
		
	}
}

namespace evtedor.battle.entities {
	public sealed class UnitState_ATTACK_WAIT : global::evtedor.battle.entities.UnitState {
		/// <summary>
		/// Index 4 pairs with "ATTACK_WAIT".
		/// </summary>
		public UnitState_ATTACK_WAIT() : base(4) {
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.UnitState_ATTACK_WAIT.__hx_constructs[4];
		}
		
		
	}
}

namespace evtedor.battle.entities {
	public sealed class UnitState_ATTACK_UNIT_WAIT : global::evtedor.battle.entities.UnitState {
		/// <summary>
		/// Index 5 pairs with "ATTACK_UNIT_WAIT".
		/// </summary>
		public UnitState_ATTACK_UNIT_WAIT() : base(5) {
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.UnitState_ATTACK_UNIT_WAIT.__hx_constructs[5];
		}
		
		
	}
}

namespace evtedor.battle.entities {
	public sealed class UnitState_ATTACK : global::evtedor.battle.entities.UnitState {
		/// <summary>
		/// Index 6 pairs with "ATTACK".
		/// </summary>
		public UnitState_ATTACK() : base(6) {
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.UnitState_ATTACK.__hx_constructs[6];
		}
		
		
	}
}

namespace evtedor.battle.entities {
	public sealed class UnitState_ATTACK_UNIT : global::evtedor.battle.entities.UnitState {
		/// <summary>
		/// Index 7 pairs with "ATTACK_UNIT".
		/// </summary>
		public UnitState_ATTACK_UNIT() : base(7) {
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.UnitState_ATTACK_UNIT.__hx_constructs[7];
		}
		
		
	}
}

namespace evtedor.battle.entities {
	public sealed class UnitState_RETREATED : global::evtedor.battle.entities.UnitState {
		/// <summary>
		/// Index 8 pairs with "RETREATED".
		/// </summary>
		public UnitState_RETREATED() : base(8) {
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.UnitState_RETREATED.__hx_constructs[8];
		}
		
		
	}
}

namespace evtedor.battle.entities {
	public sealed class UnitState_SPAWN_UNITS : global::evtedor.battle.entities.UnitState {
		/// <summary>
		/// Index 9, the last slot, pairs with "SPAWN_UNITS".
		/// </summary>
		public UnitState_SPAWN_UNITS() : base(9) {
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.UnitState_SPAWN_UNITS.__hx_constructs[9];
		}
		
		
	}
}
