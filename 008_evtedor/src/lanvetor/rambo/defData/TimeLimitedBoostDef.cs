/*
 * Extends MultiplierSkillDef, whose constructor runs first on the same source object. It adds an
 * optional heroes flag, two duration arrays of doubles and a required stat name, each set once in
 * the constructor.
 */
namespace lanvetor.rambo.defData
{
	public class TimeLimitedBoostDef : MultiplierSkillDef
	{
		/// <summary>
		/// Stays null when the source has no applyToHeroes field, so callers can tell an absent
		/// flag from an explicit false.
		/// </summary>
		protected bool? _applyToHeroes;
		protected double[] _fuseDuration;
		protected double[] _slotLevelDuration;
		protected string _stat;

		public TimeLimitedBoostDef(object value): base(value)
		{
			if (haxe.root.Reflect.hasField(value, "applyToHeroes"))
			{
				_applyToHeroes = new bool?(haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "applyToHeroes", 1874397777, true)));
			}
			// Array mapping
			haxe.root.Array valueArray24 = (haxe.root.Array)haxe.lang.Runtime.getField(value, "fuseDuration", 551470101, true);
			int lenArray24 = valueArray24.length;
			double[] outputArray24 = new double[lenArray24];
			while (lenArray24-- > 0)
			{
				outputArray24[lenArray24] = haxe.lang.Runtime.toDouble(valueArray24.__get(lenArray24));
			}
			_fuseDuration = outputArray24;
			// Array mapping
			haxe.root.Array valueArray25 = (haxe.root.Array)haxe.lang.Runtime.getField(value, "slotLevelDuration", 19337242, true);
			int lenArray25 = valueArray25.length;
			double[] outputArray25 = new double[lenArray25];
			while (lenArray25-- > 0)
			{
				outputArray25[lenArray25] = haxe.lang.Runtime.toDouble(valueArray25.__get(lenArray25));
			}
			_slotLevelDuration = outputArray25;
			// stat is read without a presence check, and Runtime.toString converts whatever value
			// the field holds to text.
			_stat = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "stat", 1281090516, true));
		}

		public string stat
		{
			get
			{
				return _get_stat();
			}
		}

		public double[] slotLevelDuration
		{
			get
			{
				return _get_slotLevelDuration();
			}
		}

		public double[] fuseDuration
		{
			get
			{
				return _get_fuseDuration();
			}
		}

		public bool? applyToHeroes
		{
			get
			{
				return _get_applyToHeroes();
			}
		}
		protected bool? _get_applyToHeroes()
		{
			return _applyToHeroes;
		}

		protected double[] _get_fuseDuration()
		{
			return _fuseDuration;
		}

		protected double[] _get_slotLevelDuration()
		{
			return _slotLevelDuration;
		}

		protected string _get_stat()
		{
			return _stat;
		}
	}
}
