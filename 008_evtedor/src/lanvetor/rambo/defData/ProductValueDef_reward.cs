/*
 * Parses a dynamic reward object into typed parts. The reward reads optional daily and instant
 * sections, and each section copies its resource map into a string-to-int dictionary by walking
 * the object's field names. Daily also reads its days and points counts, and instant also reads an
 * optional bonus map. All parsing happens once in the constructors; the properties only return the
 * stored values.
 */
using System.Collections.Generic;
using haxe.lang;
using Reflect = haxe.root.Reflect;

namespace lanvetor.rambo.defData
{
	/**
	 * Represents the reward type of product value: { points:5, instant: { resources: {}, bonus: { products : [] } }, daily: { resources: {}, points: 1, days: 7 } }
	 */
	public class ProductValueDef_reward
	{
		/**
		 * Gest instant data
		 */
		public ProductValueDef_reward_instant instant
		{
			get { return _get_instant(); }
		}

		
		protected ProductValueDef_reward_instant _instant;
		
		/**
		 * Gest daily data
		 */
		public ProductValueDef_reward_daily daily
		{
			get { return _get_daily(); }
		}

		
		protected ProductValueDef_reward_daily _daily;
		
		/// <summary>
		/// Each section is built only when its key is present, so daily or instant stays null when
		/// the object lacks it.
		/// </summary>
		public ProductValueDef_reward(object value)
		{
			if (Reflect.hasField(value, "daily"))
			{
				_daily = new ProductValueDef_reward_daily(Runtime.getField(value, "daily", 1417658329, true));
			}
			
			if (Reflect.hasField(value, "instant"))
			{
				_instant = new ProductValueDef_reward_instant(Runtime.getField(value, "instant", 228251361, true));
			}
		}
		
		
		protected ProductValueDef_reward_daily _get_daily()
		{
			return _daily;
		}
		
		
		protected ProductValueDef_reward_instant _get_instant()
		{
			return _instant;
		}
	}


	public class ProductValueDef_reward_daily
	{
		/**
		 * Gets resources
		 */
		public Dictionary<string, int> resources
		{
			get { return _get_resources(); }
		}

		
		protected Dictionary<string, int> _resources;
		
		/**
		 * Gest points to award
		 */
		public int points
		{
			get { return _get_points(); }
		}

		
		protected int _points;
		
		/**
		 * Gest days to award
		 */
		public int days
		{
			get { return _get_days(); }
		}

		
		protected int _days;
		
		public ProductValueDef_reward_daily(object value)
		{
			// Days and points are read as doubles and cast to int, so 7.0 becomes 7 and any
			// fraction is dropped.
			_days = (int)Runtime.getField_f(value, "days", 1113807511, true);
			_points = (int)Runtime.getField_f(value, "points", 1999508003, true);
			
			object resources = Runtime.getField(value, "resources", 967890917, true);
			
			// Each field name in resources becomes a key holding its value converted to int;
			// resources of { wood: 10, iron: 5 } give wood→10 and iron→5.
			Dictionary<string, int> tmp = new Dictionary<string, int>();
			{
				int _g = 0;
				haxe.root.Array _g1 = Reflect.fields(resources);
				while (_g < _g1.length)
				{
					string k = Runtime.toString(_g1.__get(_g));
					++_g;
					tmp.Add(k, Runtime.toInt(Reflect.field(resources, k)));
				}
			}
			_resources = tmp;
		}
		
		
		protected int _get_days()
		{
			return _days;
		}
		
		
		protected int _get_points()
		{
			return _points;
		}
		
		
		protected Dictionary<string, int> _get_resources()
		{
			return _resources;
		}
	}


	public class ProductValueDef_reward_instant
	{
		/**
		 * Gest resources to award. If it is null, there are no instant resources
		 */
		public Dictionary<string, int> resources
		{
			get { return _get_resources(); }
		}

		
		protected Dictionary<string, int> _resources;
		
		/**
		 * Gest bonus to award. If it is null, there are no instant bonus
		 */
		public Dictionary<string, int> bonus
		{
			get { return _get_bonus(); }
		}

		
		protected Dictionary<string, int> _bonus;
		
		public ProductValueDef_reward_instant(object value)
		{
			// Bonus is parsed only when its key exists, leaving _bonus null otherwise, while
			// resources below are read unconditionally.
			if (Reflect.hasField(value, "bonus"))
			{
				object bonus = Runtime.getField(value, "bonus", 922183327, true);
				
				Dictionary<string, int> tmp = new Dictionary<string, int>();
				{
					int _g = 0;
					haxe.root.Array _g1 = Reflect.fields(bonus);
					while (_g < _g1.length)
					{
						string k = Runtime.toString(_g1.__get(_g));
						++_g;
						tmp.Add(k, Runtime.toInt(Reflect.field(bonus, k)));
					}
				}
				_bonus = tmp;
			}
			
			// Resources is read with no presence check, and its dictionary holds whatever field
			// names Reflect.fields reports, each value converted to int.
			object resources = Runtime.getField(value, "resources", 967890917, true);
			
			Dictionary<string, int> resourcesTmp = new Dictionary<string, int>();
			{
				int _g = 0;
				haxe.root.Array _g1 = Reflect.fields(resources);
				while (_g < _g1.length)
				{
					string k = Runtime.toString(_g1.__get(_g));
					++_g;
					resourcesTmp.Add(k, Runtime.toInt(Reflect.field(resources, k)));
				}
			}
			_resources = resourcesTmp;
		}
		
		
		protected Dictionary<string, int> _get_bonus()
		{
			return _bonus;
		}
		
		
		protected Dictionary<string, int> _get_resources()
		{
			return _resources;
		}
	}
}
