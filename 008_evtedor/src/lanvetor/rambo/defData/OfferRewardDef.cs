  /*
   * Holds the reward contents of an offer and lets later changes be applied by property path. The
   * constructor reads each of six parts only if its field is present, so any of them may be null.
   * Dispatch takes a stack of path segments and a new raw value. A one-segment path replaces a
   * whole part and raises that part's changed event. Longer paths are forwarded into builders or
   * heroAbilityCardSet. Unknown segments are pushed back and reported as unhandled so a caller can
   * route them elsewhere.
   */
  using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.root;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.defData {
	public class OfferRewardDef : lanvetor.rambo.gameData.IDispatcher {
		protected lanvetor.rambo.defData.CommonOfferRewardDef _builders;
		
		protected lanvetor.rambo.defData.ChestOfferRewardDef[] _chests;
		
		protected lanvetor.rambo.defData.HeroAbilityBonusData _heroAbilityCardSet;
		
		protected lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef[] _heroBoostConsumables;
		
		protected lanvetor.rambo.defData.HeroOfferRewardDef[] _heroes;
		
		/// <summary>
		/// Nullable so that an absent realBonus stays null rather than reading as 0.
		/// </summary>
		protected global::System.Nullable<int> _realBonus;
		/// <summary>
		/// Each changed event fires from Dispatch after its field is replaced, carrying the stored
		/// value, which may be null.
		/// </summary>
		public event global::System.Action<global::System.Nullable<int>> realBonusChanged;
		public event global::System.Action<lanvetor.rambo.defData.HeroOfferRewardDef[]> heroesChanged;
		public event global::System.Action<lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef[]> heroBoostConsumablesChanged;
		public event global::System.Action<lanvetor.rambo.defData.HeroAbilityBonusData> heroAbilityCardSetChanged;
		public event global::System.Action<lanvetor.rambo.defData.ChestOfferRewardDef[]> chestsChanged;
		public event global::System.Action<lanvetor.rambo.defData.CommonOfferRewardDef> buildersChanged;
		
		/// <summary>
		/// Every part is optional; array parts are rebuilt element by element into native arrays of
		/// their def types.
		/// </summary>
		public OfferRewardDef(object value ) {
			if (global::haxe.root.Reflect.hasField(value, "builders")) {
				// builders goes through ChildClassFactory by class name instead of a direct
				// constructor, and the result is cast to CommonOfferRewardDef.
				this._builders = ((global::lanvetor.rambo.defData.CommonOfferRewardDef) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.CommonOfferRewardDef", global::haxe.lang.Runtime.getField(value, "builders", 1405410552, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "chests")) {
				global::haxe.root.Array chestsArray = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "chests", 974865042, true)) );
				int chestCount = chestsArray.length;
				global::lanvetor.rambo.defData.ChestOfferRewardDef[] result = new global::lanvetor.rambo.defData.ChestOfferRewardDef[chestCount];
				// Back-to-front fill: with two chests, index 1 is built first, then 0, so the
				// order matches the source.
				while (chestCount-- > 0) {
					result[chestCount] = new global::lanvetor.rambo.defData.ChestOfferRewardDef(chestsArray.__get(chestCount));
				}
				this._chests = result;
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroAbilityCardSet")) {
				this._heroAbilityCardSet = new global::lanvetor.rambo.defData.HeroAbilityBonusData(global::haxe.lang.Runtime.getField(value, "heroAbilityCardSet", 1944876226, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroBoostConsumables")) {
				global::haxe.root.Array consumablesArray = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "heroBoostConsumables", 758636583, true)) );
				int consumableCount = consumablesArray.length;
				global::lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef[] result1 = new global::lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef[consumableCount];
				while (consumableCount-- > 0) {
					result1[consumableCount] = new global::lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef(consumablesArray.__get(consumableCount));
				}
				this._heroBoostConsumables = result1;
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroes")) {
				global::haxe.root.Array heroesArray = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "heroes", 138740456, true)) );
				int heroCount = heroesArray.length;
				global::lanvetor.rambo.defData.HeroOfferRewardDef[] result2 = new global::lanvetor.rambo.defData.HeroOfferRewardDef[heroCount];
				while (heroCount-- > 0) {
					result2[heroCount] = new global::lanvetor.rambo.defData.HeroOfferRewardDef(heroesArray.__get(heroCount));
				}
				this._heroes = result2;
			}
			
			if (global::haxe.root.Reflect.hasField(value, "realBonus")) {
				// Runtime.toInt converts the raw value; the Nullable wrapper is what tells an
				// absent field apart from 0.
				this._realBonus = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "realBonus", 985241185, true));
			}
		}
		
		
		public global::System.Nullable<int> realBonus {
			get { return this._get_realBonus(); }
		}
		
		
		public lanvetor.rambo.defData.HeroOfferRewardDef[] heroes {
			get { return this._get_heroes(); }
		}
		
		
		public lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef[] heroBoostConsumables {
			get { return this._get_heroBoostConsumables(); }
		}
		
		
		public lanvetor.rambo.defData.HeroAbilityBonusData heroAbilityCardSet {
			get { return this._get_heroAbilityCardSet(); }
		}
		
		
		public lanvetor.rambo.defData.ChestOfferRewardDef[] chests {
			get { return this._get_chests(); }
		}
		
		
		public lanvetor.rambo.defData.CommonOfferRewardDef builders {
			get { return this._get_builders(); }
		}
		
		
		protected lanvetor.rambo.defData.CommonOfferRewardDef _get_builders() {
			return this._builders;
		}
		
		
		protected lanvetor.rambo.defData.ChestOfferRewardDef[] _get_chests() {
			return this._chests;
		}
		
		
		protected lanvetor.rambo.defData.HeroAbilityBonusData _get_heroAbilityCardSet() {
			return this._heroAbilityCardSet;
		}
		
		
		protected lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef[] _get_heroBoostConsumables() {
			return this._heroBoostConsumables;
		}
		
		
		protected lanvetor.rambo.defData.HeroOfferRewardDef[] _get_heroes() {
			return this._heroes;
		}
		
		
		protected global::System.Nullable<int> _get_realBonus() {
			return this._realBonus;
		}
		
		
		/// <summary>
		/// Applies one change described by path, whose top segment names a property of this object.
		/// Returns true when this method handled the segment. Returns false, with the segment
		/// pushed back, when it is not one of this class's properties. Example: with "heroes" alone
		/// on the stack and a three-entry raw array, the heroes array is rebuilt with three entries
		/// and heroesChanged receives it.
		/// </summary>
		public virtual bool Dispatch ( global::System.Collections.Generic.Stack<string> path, object value ) {
			string prop = path.Pop();
			// True when more segments remain below the popped one, meaning the change targets
			// something inside this property rather than the property itself.
			bool shouldDispatchTail = path.Count > 0;
			switch (prop) {
				case "builders":
				{
					if ( ! (shouldDispatchTail) ) {
						// A null value clears the part; otherwise a new CommonOfferRewardDef is
						// made from the raw value the same way the constructor does.
						if (value == null) {
							this._builders = default(global::lanvetor.rambo.defData.CommonOfferRewardDef);
						}
						else {
							this._builders = ((global::lanvetor.rambo.defData.CommonOfferRewardDef) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.CommonOfferRewardDef", value)) );
						}
						
						global::lanvetor.rambo.defData.CommonOfferRewardDef result = this._builders;
						// Reading the event into a local first means the null check and the call
						// see the same delegate even if subscribers change in between.
						global::System.Action<lanvetor.rambo.defData.CommonOfferRewardDef> trigger = this.buildersChanged;
						if (trigger != null) {
							trigger(result);
						}
					}
					else {
						// Deeper paths go to the current builders object along with the remaining
						// stack; buildersChanged is not raised here, so it reports only whole
						// replacements.
						this.builders.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "chests":
				{
					if ( ! (shouldDispatchTail) ) {
						if (value == null) {
							this._chests = default(global::lanvetor.rambo.defData.ChestOfferRewardDef[]);
						}
						else {
							// The whole array is rebuilt from the raw array; a single chest cannot
							// be changed in place.
							global::haxe.root.Array value1 = ((global::haxe.root.Array) (value) );
							int chestCount = value1.length;
							global::lanvetor.rambo.defData.ChestOfferRewardDef[] result = new global::lanvetor.rambo.defData.ChestOfferRewardDef[chestCount];
							while (chestCount-- > 0) {
								result[chestCount] = new global::lanvetor.rambo.defData.ChestOfferRewardDef(value1.__get(chestCount));
							}
							
							this._chests = result;
						}
						
						global::lanvetor.rambo.defData.ChestOfferRewardDef[] result1 = this._chests;
						global::System.Action<lanvetor.rambo.defData.ChestOfferRewardDef[]> trigger1 = this.chestsChanged;
						if (trigger1 != null) {
							trigger1(result1);
						}
					}
					else {
						// Array and scalar parts accept only whole-value changes, so any deeper
						// path throws.
						throw new global::System.Exception("Invalid change dispatch: chests");
					}
					
					break;
				}
				
				
				case "heroAbilityCardSet":
				{
					if ( ! (shouldDispatchTail) ) {
						if (value == null) {
							this._heroAbilityCardSet = default(global::lanvetor.rambo.defData.HeroAbilityBonusData);
						}
						else {
							// A non-null value builds a fresh HeroAbilityBonusData directly, not
							// through the factory.
							this._heroAbilityCardSet = new global::lanvetor.rambo.defData.HeroAbilityBonusData(value);
						}
						
						global::lanvetor.rambo.defData.HeroAbilityBonusData result2 = this._heroAbilityCardSet;
						global::System.Action<lanvetor.rambo.defData.HeroAbilityBonusData> trigger2 = this.heroAbilityCardSetChanged;
						if (trigger2 != null) {
							trigger2(result2);
						}
					}
					else {
						// Forwarded like builders; heroAbilityCardSetChanged is not raised for
						// nested changes.
						this.heroAbilityCardSet.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "heroBoostConsumables":
				{
					if ( ! (shouldDispatchTail) ) {
						if (value == null) {
							this._heroBoostConsumables = default(global::lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef[]);
						}
						else {
							// Same whole-array rebuild as chests, producing
							// HeroBoostConsumableOfferRewardDef entries in source order.
							global::haxe.root.Array value2 = ((global::haxe.root.Array) (value) );
							int consumableCount = value2.length;
							global::lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef[] result3 = new global::lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef[consumableCount];
							while (consumableCount-- > 0) {
								result3[consumableCount] = new global::lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef(value2.__get(consumableCount));
							}
							
							this._heroBoostConsumables = result3;
						}
						
						global::lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef[] result4 = this._heroBoostConsumables;
						global::System.Action<lanvetor.rambo.defData.HeroBoostConsumableOfferRewardDef[]> trigger3 = this.heroBoostConsumablesChanged;
						if (trigger3 != null) {
							trigger3(result4);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: heroBoostConsumables");
					}
					
					break;
				}
				
				
				case "heroes":
				{
					if ( ! (shouldDispatchTail) ) {
						if (value == null) {
							this._heroes = default(global::lanvetor.rambo.defData.HeroOfferRewardDef[]);
						}
						else {
							// Same whole-array rebuild, producing HeroOfferRewardDef entries; an
							// empty raw array gives an empty array, not null.
							global::haxe.root.Array value3 = ((global::haxe.root.Array) (value) );
							int heroCount = value3.length;
							global::lanvetor.rambo.defData.HeroOfferRewardDef[] result5 = new global::lanvetor.rambo.defData.HeroOfferRewardDef[heroCount];
							while (heroCount-- > 0) {
								result5[heroCount] = new global::lanvetor.rambo.defData.HeroOfferRewardDef(value3.__get(heroCount));
							}
							
							this._heroes = result5;
						}
						
						global::lanvetor.rambo.defData.HeroOfferRewardDef[] result6 = this._heroes;
						global::System.Action<lanvetor.rambo.defData.HeroOfferRewardDef[]> trigger4 = this.heroesChanged;
						if (trigger4 != null) {
							trigger4(result6);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: heroes");
					}
					
					break;
				}
				
				
				case "realBonus":
				{
					if ( ! (shouldDispatchTail) ) {
						// Null resets realBonus to null; any other value is converted with
						// Runtime.toInt, so a raw 5 stores 5 and the event receives 5.
						this._realBonus = value == null ? default(global::System.Nullable<int>) : global::haxe.lang.Runtime.toInt(value);
						global::System.Nullable<int> result7 = this._realBonus;
						global::System.Action<global::System.Nullable<int>> trigger5 = this.realBonusChanged;
						if (trigger5 != null) {
							trigger5(result7);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: realBonus");
					}
					
					break;
				}
				
				
				default:
				{
					// Restores the stack so the caller sees the path unchanged and can route it
					// elsewhere.
					path.Push(prop);
					return false;
				}
				
			}
			// Reached only by the handled cases, since the throws leave the method before this
			// point.
			return true;
		}
		
	}
}
