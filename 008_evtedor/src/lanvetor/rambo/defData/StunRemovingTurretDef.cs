/*
 * Extends a tower definition with two integer timings, an aim delay and a stun removal reload. It
 * also turns the raw levels array into tower level definitions.
 */
using System;
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class StunRemovingTurretDef : TowerDef {
		public  StunRemovingTurretDef(object value) : base(value) {
			// Both timings are truncated from raw doubles, so 1.9 becomes 1.
			this._aimDelay = ((int) (haxe.lang.Runtime.getField_f(value, "aimDelay", 967151294, true)) );
			this._stunRemoveReload = ((int) (haxe.lang.Runtime.getField_f(value, "stunRemoveReload", 699604759, true)) );
		}
		
		
		protected int _aimDelay;
		public int aimDelay {
			get {
				return this._get_aimDelay();
			}
		}
		
		
		protected int _stunRemoveReload;
		public int stunRemoveReload {
			get {
				return this._get_stunRemoveReload();
			}
		}
		
		
		protected int _get_aimDelay() {
			return this._aimDelay;
		}
		
		
		/// <summary>
		/// The array is created as TowerLevelDef[] and returned as MapItemLevelDef[]. Its runtime
		/// type stays TowerLevelDef[], so storing any other MapItemLevelDef into it later throws
		/// ArrayTypeMismatchException. A factory result that is not a TowerLevelDef makes the cast
		/// throw.
		/// </summary>
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			{
				haxe.root.Array tmp = ((haxe.root.Array) (value) );
				int len = tmp.length;
				lanvetor.rambo.defData.TowerLevelDef[] tmp1 = new lanvetor.rambo.defData.TowerLevelDef[len];
				while ((len-- > 0)) {
					tmp1[len] = ((lanvetor.rambo.defData.TowerLevelDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.TowerLevelDef", tmp.__get(len))) );
				}
				
				return tmp1;
			}
		}
		
		
		protected int _get_stunRemoveReload() {
			return this._stunRemoveReload;
		}
	}
}
