/*
 * Pairs a unit id with a count. Both are set in the constructor and can also be read or written
 * through the runtime's by-hash field switches.
 */
#pragma warning disable 109, 162

namespace evtedor.battle {
	public class SpawnedUnitDef : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Leaves unitId null and unitCount 0.
		/// </summary>
		public SpawnedUnitDef(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SpawnedUnitDef(string unitId, int unitCount) {
			global::evtedor.battle.SpawnedUnitDef.__hx_ctor_evtedor_battle_SpawnedUnitDef(this, unitId, unitCount);
		}
		
		
		/// <summary>
		/// Neither value is checked, so a null id or a zero or negative count is stored as given.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_SpawnedUnitDef(global::evtedor.battle.SpawnedUnitDef __hx_this, string unitId, int unitCount) {
			__hx_this.unitId = unitId;
			__hx_this.unitCount = unitCount;
		}
		
		
		/// <summary>
		/// Only unitCount has a numeric path. The double is truncated, so 3.7 becomes 3.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 1229343659:
				{
					this.unitCount = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Boxed writes. unitCount goes through Runtime.toInt and unitId through Runtime.toString.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1229343659:
				{
					this.unitCount = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1670689663:
				{
					this.unitId = global::haxe.lang.Runtime.toString(value);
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
				case 1229343659:
				{
					return this.unitCount;
				}
				
				
				case 1670689663:
				{
					return this.unitId;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 1229343659:
				{
					return ((double) (this.unitCount) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Lists unitCount, then unitId, ahead of the base class's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("unitCount");
			baseArr.push("unitId");
			base.__hx_getFields(baseArr);
		}
		
		
		public string unitId;
		
		public int unitCount;
		
	}
}
