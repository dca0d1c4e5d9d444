/*
 * Function objects that battle setup and reward code pass around. Nine of them capture mapItems
 * and a Context when built; when invoked with a converter function, they run
 * BattleConverter.getStateHeroes on those captures and return null. Four are comparators for
 * Array.sort that return the difference of two integers, parsed from strings where the keys are
 * strings. The last two add a skill's temporaryBuffCellConsumableIncrease value to a
 * bonusMultiplier array shared with whoever built them, so that caller reads the running total
 * from element 0 after the calls.
 */
using haxe.root;
namespace evtedor.modules {
	/// <summary>
	/// Closure over a map-items object and a Context; it keeps only these two and never changes
	/// them after construction.
	/// </summary>
	public class BattleModule_startCellBattle_137__Fun : haxe.lang.Function {
		public BattleModule_startCellBattle_137__Fun(object mapItems, evtedor.Context context) : base(1, 0) {
			this.mapItems = mapItems;
			this.context = context;
		}
		/// <summary>
		/// The converter may arrive in either slot: when the dynamic slot holds Runtime.undefined,
		/// the numeric slot is cast to a Function instead.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			haxe.lang.Function converter = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((haxe.lang.Function) ((object) (__fn_float1))) : ((haxe.lang.Function) (__fn_dyn1));
			// The context and mapItems captured at construction are passed on, and the invoke
			// always yields null, whatever getStateHeroes does.
			BattleConverter.getStateHeroes(this.context, this.mapItems, converter);
			return null;
		}
		/// <summary>
		/// Set only by the constructor, like context below.
		/// </summary>
		public object mapItems;
		public evtedor.Context context;
	}
	/// <summary>
	/// Behaves exactly like the startCellBattle_137 closure, but holds its own mapItems and
	/// context.
	/// </summary>
	public class BattleModule_startCellBattle_138__Fun : haxe.lang.Function {
		public BattleModule_startCellBattle_138__Fun(object mapItems, evtedor.Context context) : base(1, 0) {
			this.mapItems = mapItems;
			this.context = context;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			haxe.lang.Function converter = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((haxe.lang.Function) ((object) (__fn_float1))) : ((haxe.lang.Function) (__fn_dyn1));
			BattleConverter.getStateHeroes(this.context, this.mapItems, converter);
			return null;
		}
		public object mapItems;
		public evtedor.Context context;
	}
	/// <summary>
	/// Also identical in behaviour to the startCellBattle_137 closure.
	/// </summary>
	public class BattleModule_startCellBattle_139__Fun : haxe.lang.Function {
		public BattleModule_startCellBattle_139__Fun(object mapItems, evtedor.Context context) : base(1, 0) {
			this.mapItems = mapItems;
			this.context = context;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			haxe.lang.Function converter = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((haxe.lang.Function) ((object) (__fn_float1))) : ((haxe.lang.Function) (__fn_dyn1));
			BattleConverter.getStateHeroes(this.context, this.mapItems, converter);
			return null;
		}
		public object mapItems;
		public evtedor.Context context;
	}
	/// <summary>
	/// Same getStateHeroes call over its own captured mapItems and context.
	/// </summary>
	public class BattleModule_startOwnBaseDuelClubBattle_143__Fun : haxe.lang.Function {
		public BattleModule_startOwnBaseDuelClubBattle_143__Fun(object mapItems, evtedor.Context context) : base(1, 0) {
			this.mapItems = mapItems;
			this.context = context;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			haxe.lang.Function converter = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((haxe.lang.Function) ((object) (__fn_float1))) : ((haxe.lang.Function) (__fn_dyn1));
			BattleConverter.getStateHeroes(this.context, this.mapItems, converter);
			return null;
		}
		public object mapItems;
		public evtedor.Context context;
	}
	/// <summary>
	/// Same as the closure above; separate instances keep separate captures.
	/// </summary>
	public class BattleModule_startOwnBaseDuelClubBattle_144__Fun : haxe.lang.Function {
		public BattleModule_startOwnBaseDuelClubBattle_144__Fun(object mapItems, evtedor.Context context) : base(1, 0) {
			this.mapItems = mapItems;
			this.context = context;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			haxe.lang.Function converter = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((haxe.lang.Function) ((object) (__fn_float1))) : ((haxe.lang.Function) (__fn_dyn1));
			BattleConverter.getStateHeroes(this.context, this.mapItems, converter);
			return null;
		}
		public object mapItems;
		public evtedor.Context context;
	}
	/// <summary>
	/// Same converter handling and getStateHeroes call as the closures above.
	/// </summary>
	public class BattleModule_startBattleReportBattle_171__Fun : haxe.lang.Function {
		public BattleModule_startBattleReportBattle_171__Fun(object mapItems, evtedor.Context context) : base(1, 0) {
			this.mapItems = mapItems;
			this.context = context;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			haxe.lang.Function converter = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((haxe.lang.Function) ((object) (__fn_float1))) : ((haxe.lang.Function) (__fn_dyn1));
			BattleConverter.getStateHeroes(this.context, this.mapItems, converter);
			return null;
		}
		public object mapItems;
		public evtedor.Context context;
	}
	/// <summary>
	/// Identical to the closure just above, with its own captures.
	/// </summary>
	public class BattleModule_startBattleReportBattle_171__Fun_0 : haxe.lang.Function {
		public BattleModule_startBattleReportBattle_171__Fun_0(object mapItems, evtedor.Context context) : base(1, 0) {
			this.mapItems = mapItems;
			this.context = context;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			haxe.lang.Function converter = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((haxe.lang.Function) ((object) (__fn_float1))) : ((haxe.lang.Function) (__fn_dyn1));
			BattleConverter.getStateHeroes(this.context, this.mapItems, converter);
			return null;
		}
		public object mapItems;
		public evtedor.Context context;
	}
	/// <summary>
	/// Same getStateHeroes call over its captured mapItems and context.
	/// </summary>
	public class BattleModule_startClanWarFirstPeriodBattle_193__Fun : haxe.lang.Function {
		public BattleModule_startClanWarFirstPeriodBattle_193__Fun(object mapItems, evtedor.Context context) : base(1, 0) {
			this.mapItems = mapItems;
			this.context = context;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			haxe.lang.Function converter = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((haxe.lang.Function) ((object) (__fn_float1))) : ((haxe.lang.Function) (__fn_dyn1));
			BattleConverter.getStateHeroes(this.context, this.mapItems, converter);
			return null;
		}
		public object mapItems;
		public evtedor.Context context;
	}
	/// <summary>
	/// Identical to the closure just above.
	/// </summary>
	public class BattleModule_startClanWarFirstPeriodBattle_193__Fun_0 : haxe.lang.Function {
		public BattleModule_startClanWarFirstPeriodBattle_193__Fun_0(object mapItems, evtedor.Context context) : base(1, 0) {
			this.mapItems = mapItems;
			this.context = context;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			haxe.lang.Function converter = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((haxe.lang.Function) ((object) (__fn_float1))) : ((haxe.lang.Function) (__fn_dyn1));
			BattleConverter.getStateHeroes(this.context, this.mapItems, converter);
			return null;
		}
		public object mapItems;
		public evtedor.Context context;
	}
	/// <summary>
	/// Same behaviour again: converter from either slot, getStateHeroes on the captures, null
	/// returned.
	/// </summary>
	public class BattleModule_startNpcChainBattle_239__Fun : haxe.lang.Function {
		public BattleModule_startNpcChainBattle_239__Fun(object mapItems, evtedor.Context context) : base(1, 0) {
			this.mapItems = mapItems;
			this.context = context;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			haxe.lang.Function converter = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((haxe.lang.Function) ((object) (__fn_float1))) : ((haxe.lang.Function) (__fn_dyn1));
			BattleConverter.getStateHeroes(this.context, this.mapItems, converter);
			return null;
		}
		public object mapItems;
		public evtedor.Context context;
	}
	/// <summary>
	/// Orders hp percents ascending.
	/// </summary>
	public class BattleModule_calcPointsForCarrierDamage_428__Fun : haxe.lang.Function {
		public BattleModule_calcPointsForCarrierDamage_428__Fun() : base(2, 1) {
		}
		/// <summary>
		/// Arguments that arrive in the numeric slot are truncated by the int cast, so 30.9
		/// compares as 30.
		/// </summary>
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			int a = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float1)) : haxe.lang.Runtime.toInt(__fn_dyn1);
			int b = (__fn_dyn2 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float2)) : haxe.lang.Runtime.toInt(__fn_dyn2);
			// The result is the difference: 30 against 75 gives -45, which puts 30 first.
			return ((double) (a - b));
		}
	}
	/// <summary>
	/// Orders threshold keys by their integer value, so "9" comes before "10".
	/// </summary>
	public class BattleModule_endNpcChainBattle_740__Fun : haxe.lang.Function {
		public BattleModule_endNpcChainBattle_740__Fun() : base(2, 1) {
		}
		/// <summary>
		/// Keys are strings, so plain string order would put "10" before "9"; parsing both first
		/// gives 9 - 10 = -1.
		/// </summary>
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			string a = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(__fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
			string b = (__fn_dyn2 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(__fn_float2) : haxe.lang.Runtime.toString(__fn_dyn2);
			return ((double) (haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(a)) - haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(b))));
		}
	}
	/// <summary>
	/// Orders threshold keys by their integer value, so "9" comes before "10".
	/// </summary>
	public class BattleModule_endNpcChainBattle_765__Fun : haxe.lang.Function {
		public BattleModule_endNpcChainBattle_765__Fun() : base(2, 1) {
		}
		/// <summary>
		/// Same numeric key comparison as the 740 comparator: "25" against "100" gives -75.
		/// </summary>
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			string a = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(__fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
			string b = (__fn_dyn2 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(__fn_float2) : haxe.lang.Runtime.toString(__fn_dyn2);
			return ((double) (haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(a)) - haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(b))));
		}
	}
	/// <summary>
	/// Orders threshold keys by their integer value, so "9" comes before "10".
	/// </summary>
	public class BattleModule_endNpcChainBattle_781__Fun : haxe.lang.Function {
		public BattleModule_endNpcChainBattle_781__Fun() : base(2, 1) {
		}
		/// <summary>
		/// Same comparison again; equal numbers such as "07" and "7" give 0.
		/// </summary>
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			string a = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(__fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
			string b = (__fn_dyn2 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(__fn_float2) : haxe.lang.Runtime.toString(__fn_dyn2);
			return ((double) (haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(a)) - haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(b))));
		}
	}
	/// <summary>
	/// Adds the normal (and rare) skill's temporaryBuffCellConsumableIncrease, picked by the
	/// hero's fusionCounter, to the shared multiplier.
	/// </summary>
	public class BattleModule_modifyTemporaryBuffEndBattleReward_1253__Fun : haxe.lang.Function {
		public BattleModule_modifyTemporaryBuffEndBattleReward_1253__Fun(double[] bonusMultiplier, object hero) : base(1, 0) {
			this.bonusMultiplier = bonusMultiplier;
			this.hero = hero;
		}
		/// <summary>
		/// The effect arrives in either slot, like the other closures' arguments.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object effect = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1;
			// Only the first field name of the effect object is examined, so the bonus applies
			// only when that key comes first.
			if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(effect).__get(0)) == "temporaryBuffCellConsumableIncrease") {
				haxe.root.Array values = (haxe.root.Array) (haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(effect, "temporaryBuffCellConsumableIncrease", 1229996267, true), "fuseMultiplier", 1251020418, true));
				// fusionCounter is read as a number and cast to int to index the fuseMultiplier
				// list.
				int fusionCounter = (int) (haxe.lang.Runtime.getField_f(this.hero, "fusionCounter", 245947224, true));
				// An index past the end uses the last entry: with three values and fusionCounter
				// 5, values[2] is added. The sum goes into element 0 of the shared array.
				this.bonusMultiplier[0] += haxe.lang.Runtime.toDouble(values.__get((fusionCounter >= values.length) ? (values.length - 1) : fusionCounter));
			}
			return null;
		}
		/// <summary>
		/// One-element array owned by the builder; each matching invoke adds to element 0 in place.
		/// </summary>
		public double[] bonusMultiplier;
		public object hero;
	}
	/// <summary>
	/// Adds a skill slot's temporaryBuffCellConsumableIncrease, picked by the slot level, to the
	/// shared multiplier.
	/// </summary>
	public class BattleModule_modifyTemporaryBuffEndBattleReward_1257__Fun : haxe.lang.Function {
		public BattleModule_modifyTemporaryBuffEndBattleReward_1257__Fun(double[] bonusMultiplier) : base(2, 0) {
			this.bonusMultiplier = bonusMultiplier;
		}
		/// <summary>
		/// Takes the effect and the slot level, each from whichever slot carries it.
		/// </summary>
		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			object effect = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1;
			int level = (__fn_dyn2 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float2)) : haxe.lang.Runtime.toInt(__fn_dyn2);
			if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(effect).__get(0)) == "temporaryBuffCellConsumableIncrease") {
				// Reads slotLevelMultipliers rather than fuseMultiplier, indexed by the level
				// argument.
				haxe.root.Array values = (haxe.root.Array) (haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(effect, "temporaryBuffCellConsumableIncrease", 1229996267, true), "slotLevelMultipliers", 815327436, true));
				// The level is clamped to the last entry: [0.1, 0.2] with level 4 adds 0.2.
				this.bonusMultiplier[0] += haxe.lang.Runtime.toDouble(values.__get((level >= values.length) ? (values.length - 1) : level));
			}
			return null;
		}
		public double[] bonusMultiplier;
	}
}
