/*
 * Groups four spawn settings into one record set at construction: an armor reduction, a
 * preparation time, a countdown and an array of spawn coordinate offsets. Apart from the
 * constructor, the class only has the Haxe runtime's by-hash read and write switches, so values
 * can also be changed later through dynamic access.
 */
#pragma warning disable 109, 162

namespace evtedor.battle {
	public class SpawnDefs : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Leaves every field at its C# default: 0 for the ints and null for the array.
		/// </summary>
		public SpawnDefs(global::haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// The prepareTime argument is stored in the field preapreTime, and dynamic access uses
		/// that field name.
		/// </summary>
		public SpawnDefs(int armorReduction, int prepareTime, int countDown, global::haxe.root.Array spawnCoordsOffsets) {
			global::evtedor.battle.SpawnDefs.__hx_ctor_evtedor_battle_SpawnDefs(this, armorReduction, prepareTime, countDown, spawnCoordsOffsets);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_SpawnDefs(global::evtedor.battle.SpawnDefs __hx_this, int armorReduction, int prepareTime, int countDown, global::haxe.root.Array spawnCoordsOffsets) {
			__hx_this.armorReduction = armorReduction;
			__hx_this.preapreTime = prepareTime;
			__hx_this.countDown = countDown;
			// The array is kept by reference, so later changes to the caller's array show up here.
			__hx_this.spawnCoordsOffsets = spawnCoordsOffsets;
		}
		
		
		/// <summary>
		/// Numeric writes truncate the double to int. spawnCoordsOffsets is not numeric and is
		/// handled only by __hx_setField.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 1418624209:
				{
					this.countDown = ((int) (value) );
					return value;
				}
				
				
				case 221617842:
				{
					this.preapreTime = ((int) (value) );
					return value;
				}
				
				
				case 1233553588:
				{
					this.armorReduction = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1877513671:
				{
					// Direct cast, so a value that is not an Array throws InvalidCastException;
					// null is accepted.
					this.spawnCoordsOffsets = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				case 1418624209:
				{
					this.countDown = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 221617842:
				{
					this.preapreTime = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1233553588:
				{
					this.armorReduction = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1877513671:
				{
					return this.spawnCoordsOffsets;
				}
				
				
				case 1418624209:
				{
					return this.countDown;
				}
				
				
				case 221617842:
				{
					return this.preapreTime;
				}
				
				
				case 1233553588:
				{
					return this.armorReduction;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 1418624209:
				{
					return ((double) (this.countDown) );
				}
				
				
				case 221617842:
				{
					return ((double) (this.preapreTime) );
				}
				
				
				case 1233553588:
				{
					return ((double) (this.armorReduction) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Names are pushed ahead of the base class's names, with the field spelled preapreTime.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("spawnCoordsOffsets");
			baseArr.push("countDown");
			baseArr.push("preapreTime");
			baseArr.push("armorReduction");
			base.__hx_getFields(baseArr);
		}
		
		
		public int armorReduction;
		
		public int preapreTime;
		
		public int countDown;
		
		public global::haxe.root.Array spawnCoordsOffsets;
		
	}
}
