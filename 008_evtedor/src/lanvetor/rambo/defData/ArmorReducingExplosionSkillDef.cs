/*
 * Explosion skill definition extending RangeSkillDef, whose constructor runs first with the same
 * value. This class then adds two duration arrays and an optional global flag. The properties hand
 * back the stored arrays themselves, so changes made by a caller are shared.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class ArmorReducingExplosionSkillDef : global::lanvetor.rambo.defData.RangeSkillDef {

		public ArmorReducingExplosionSkillDef(object value) : base(value) {
			 global::haxe.root.Array<object> fuseSource = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "fuseDuration", 551470101, true)) );
			 int fuseCount = fuseSource.length;
			double[] fuseDurations = new double[fuseCount];
			while (((fuseCount)-- > 0)) {
				fuseDurations[fuseCount] = global::haxe.lang.Runtime.toDouble(fuseSource.__get(fuseCount));
			}
			this._fuseDuration = fuseDurations;
			// global stays null when the key is missing, which distinguishes it from an explicit
			// false.
			if (global::haxe.root.Reflect.hasField(value, "global")) {
				this._global = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "global", 665989475, true));
			}
			global::haxe.root.Array<object> slotSource = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "slotLevelDuration", 19337242, true)) );
			int slotCount = slotSource.length;
			double[] slotDurations = new double[slotCount];
			// Same index-preserving countdown as fuseDuration; the two arrays may differ in
			// length, since nothing compares them.
			while (((slotCount)-- > 0)) {
				slotDurations[slotCount] = global::haxe.lang.Runtime.toDouble(slotSource.__get(slotCount));
			}
			this._slotLevelDuration = slotDurations;
		}
		
		protected double[] _fuseDuration;
		
		public double[] fuseDuration { get {
			return this._get_fuseDuration();
		} }
		
		protected double[] _get_fuseDuration() {
			return this._fuseDuration;
		}
		
		
		protected global::System.Nullable<bool> _global;
		
		public global::System.Nullable<bool> global { get {
			return this._get_global();
		} }
		
		protected global::System.Nullable<bool> _get_global() {
			return this._global;
		}
		
		
		protected double[] _slotLevelDuration;
		
		public double[] slotLevelDuration { get {
			return this._get_slotLevelDuration();
		} }
	
		protected double[] _get_slotLevelDuration() {
			return this._slotLevelDuration;
		}
		
		
	}
}
