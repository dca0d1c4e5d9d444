/*
 * Berserk effect parameters, all required: three doubles taken as they are and two integers
 * truncated from doubles.
 */
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class BerserkEffectDef {

		public BerserkEffectDef(object value) {
			// Percentages and chance are stored without scaling or range checks, so whatever scale
			// the source uses reaches readers unchanged.
			this._attackSpeedAddPercent = global::haxe.lang.Runtime.getField_f(value, "attackSpeedAddPercent", 2073775651, true);
			this._chance = global::haxe.lang.Runtime.getField_f(value, "chance", 930254324, true);
			this._damageAddPercent = global::haxe.lang.Runtime.getField_f(value, "damageAddPercent", 918481907, true);
			// duration and maxStack are cast from double, dropping any fraction: 4.9 becomes 4.
			this._duration = (int) (global::haxe.lang.Runtime.getField_f(value, "duration", 344854356, true) );
			this._maxStack = (int) (global::haxe.lang.Runtime.getField_f(value, "maxStack", 774420996, true) );
		}
		
		protected double _attackSpeedAddPercent;
		
		public double attackSpeedAddPercent { get {
			return this._get_attackSpeedAddPercent();
		} }
		
		protected double _get_attackSpeedAddPercent() {
			return this._attackSpeedAddPercent;
		}
		
		
		protected double _chance;
		
		public double chance { get {
			return this._get_chance();
		} }
		
		protected double _get_chance() {
			return this._chance;
		}
		
		
		protected double _damageAddPercent;
		
		public double damageAddPercent { get {
			return this._get_damageAddPercent();
		} }
		
		protected double _get_damageAddPercent() {
			return this._damageAddPercent;
		}
		
		
		protected int _duration;
		
		public int duration { get {
			return this._get_duration();
		} }
		
		protected int _get_duration() {
			return this._duration;
		}
		
		
		protected int _maxStack;
		
		public int maxStack { get {
			return this._get_maxStack();
		} }
		
		protected int _get_maxStack() {
			return this._maxStack;
		}
		
		
	}
}
