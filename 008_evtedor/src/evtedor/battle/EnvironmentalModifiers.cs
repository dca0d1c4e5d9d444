/*
 * Groups three modifier arrays and starts each one empty, so a fresh instance has zero entries
 * rather than null fields. The arrays are untyped, and nothing here restricts their elements.
 * Name-based writes cast the value to Array. A value of another type therefore throws
 * InvalidCastException, while null passes the cast and leaves the field null.
 */
namespace evtedor.battle {
	/// <summary>
	/// Battle modifiers of the place: skills for the attacker, skills and hero abilities for the
	/// defender.
	/// </summary>
	public class EnvironmentalModifiers : global::haxe.lang.HxObject {
		/// <summary>
		/// Unlike the parameterless constructor, leaves attack, defense and defenseAbilities null.
		/// </summary>
		public EnvironmentalModifiers(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public EnvironmentalModifiers() {
			global::evtedor.battle.EnvironmentalModifiers.__hx_ctor_rambo_battle_EnvironmentalModifiers(this);
		}
		
		
		/// <summary>
		/// Each field gets its own new empty array, so adding to one instance's list never changes
		/// another instance's.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_EnvironmentalModifiers(global::evtedor.battle.EnvironmentalModifiers __hx_this) {
			__hx_this.attack = new global::haxe.root.Array(new object[]{});
			__hx_this.defense = new global::haxe.root.Array(new object[]{});
			__hx_this.defenseAbilities = new global::haxe.root.Array(new object[]{});
		}
		
		
		public global::haxe.root.Array attack;
		
		public global::haxe.root.Array defense;
		
		public global::haxe.root.Array defenseAbilities;
		
		/// <summary>
		/// No double overload is defined, so a numeric write by hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1611660232:
						this.attack = ((global::haxe.root.Array) (@value));
						return @value;
					case 509831552:
						this.defense = ((global::haxe.root.Array) (@value));
						return @value;
					case 556210920:
						this.defenseAbilities = ((global::haxe.root.Array) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1611660232:
						return this.attack;
					case 509831552:
						return this.defense;
					case 556210920:
						return this.defenseAbilities;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("defenseAbilities");
				baseArr.push("defense");
				baseArr.push("attack");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
