/*
 * Extends RangeBoundedMapItemDef with tower timing and targeting settings. The required values
 * attackTime, damageRange, projectileSpeed and shotDelay are read as doubles and truncated to int.
 * damageAngle, damageDist and the three target settings are nullable ints that stay null when
 * absent. The _init_levels override turns a raw levels array into TowerLevelDef instances through
 * ChildClassFactory; subclasses such as TeslaTowerDef override it again to build other level
 * types.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class TowerDef : RangeBoundedMapItemDef
	{
		protected int _attackTime;
		protected int? _damageAngle;
		protected int? _damageDist;
		protected int _damageRange;
		protected int _projectileSpeed;
		protected int _shotDelay;
		protected int? _targetSearchPeriod;
		protected int? _targetThreshold;
		protected int? _targetUpdatePeriod;

		public TowerDef(object value): base(value)
		{
			// The cast truncates toward zero, so a source value of 1.5 becomes 1.
			_attackTime = (int)(haxe.lang.Runtime.getField_f(value, "attackTime", 119764981, true));
			// Optional settings use Runtime.toInt on the raw field instead of getField_f. They are
			// wrapped in int?, so an absent field stays null instead of becoming 0.
			if (haxe.root.Reflect.hasField(value, "damageAngle"))
			{
				_damageAngle = new int?(haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "damageAngle", 54407396, true)));
			}
			if (haxe.root.Reflect.hasField(value, "damageDist"))
			{
				_damageDist = new int?(haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "damageDist", 707364725, true)));
			}
			_damageRange = (int)(haxe.lang.Runtime.getField_f(value, "damageRange", 1148949198, true));
			_projectileSpeed = (int)(haxe.lang.Runtime.getField_f(value, "projectileSpeed", 407925982, true));
			_shotDelay = (int)(haxe.lang.Runtime.getField_f(value, "shotDelay", 1383671849, true));
			if (haxe.root.Reflect.hasField(value, "targetSearchPeriod"))
			{
				_targetSearchPeriod = new int?(haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "targetSearchPeriod", 1768449914, true)));
			}
			if (haxe.root.Reflect.hasField(value, "targetThreshold"))
			{
				_targetThreshold = new int?(haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "targetThreshold", 425934362, true)));
			}
			if (haxe.root.Reflect.hasField(value, "targetUpdatePeriod"))
			{
				_targetUpdatePeriod = new int?(haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "targetUpdatePeriod", 82214107, true)));
			}
		}
		public int? targetUpdatePeriod
		{
			get
			{
				return _get_targetUpdatePeriod();
			}
		}

		public int? targetThreshold
		{
			get
			{
				return _get_targetThreshold();
			}
		}

		public int? targetSearchPeriod
		{
			get
			{
				return _get_targetSearchPeriod();
			}
		}

		public int shotDelay
		{
			get
			{
				return _get_shotDelay();
			}
		}

		public int projectileSpeed
		{
			get
			{
				return _get_projectileSpeed();
			}
		}

		public int damageRange
		{
			get
			{
				return _get_damageRange();
			}
		}

		public int? damageDist
		{
			get
			{
				return _get_damageDist();
			}
		}

		public int? damageAngle
		{
			get
			{
				return _get_damageAngle();
			}
		}

		public int attackTime
		{
			get
			{
				return _get_attackTime();
			}
		}

		protected int _get_attackTime()
		{
			return _attackTime;
		}

		protected int? _get_damageAngle()
		{
			return _damageAngle;
		}

		protected int? _get_damageDist()
		{
			return _damageDist;
		}

		protected int _get_damageRange()
		{
			return _damageRange;
		}

		/// <summary>
		/// The value must be a haxe Array, or the cast throws.
		/// </summary>
		protected override MapItemLevelDef[] _init_levels(object value)
		{
			// Array mapping
			haxe.root.Array valueArray16 = (haxe.root.Array)value;
			int lenArray16 = valueArray16.length;
			TowerLevelDef[] outputArray16 = new TowerLevelDef[lenArray16];
			while (lenArray16-- > 0)
			{
				// Each element is built by type name through ChildClassFactory.create and cast
				// back to TowerLevelDef. The count-down loop keeps each level at its source index,
				// so level order matches the array.
				outputArray16[lenArray16] = (TowerLevelDef)ChildClassFactory.create<object>("lanvetor.rambo.defData.TowerLevelDef", valueArray16.__get(lenArray16));
			}
			return outputArray16;
		}

		protected int _get_projectileSpeed()
		{
			return _projectileSpeed;
		}

		protected int _get_shotDelay()
		{
			return _shotDelay;
		}

		protected int? _get_targetSearchPeriod()
		{
			return _targetSearchPeriod;
		}

		protected int? _get_targetThreshold()
		{
			return _targetThreshold;
		}

		protected int? _get_targetUpdatePeriod()
		{
			return _targetUpdatePeriod;
		}
	}
}
