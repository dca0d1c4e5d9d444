/*
 * Reads an activity schedule: an active flag, a numeric startingWeekPointer and a weeks list in
 * which each week maps names to ActivityTiming. Each week in the source is an object, not a list.
 * Its field names, enumerated with Reflect.fields and read with Reflect.field, become the
 * dictionary keys. Week order follows the source list, so weeks[i] is the i-th week in the input.
 */
namespace lanvetor.rambo.defData
{
	using System;
	using haxe.root;
	public class ScheduledActivitiesDef
	{
		public ScheduledActivitiesDef(object value)
		{
			unchecked
			{
				this._active = global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "active", 373703110, true)) ));
				// Stays a double; nothing here checks that it falls within the range of weeks.
				this._startingWeekPointer = global::haxe.lang.Runtime.getField_f(value, "startingWeekPointer", 479370569, true);
				global::haxe.root.Array a = ((global::haxe.root.Array) (((object) (global::haxe.lang.Runtime.getField(value, "weeks", 1203672575, true)) )) );
				int b = a.length;
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityTiming>[] c = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityTiming>[b];
				// Outer loop counts b down from length-1 so each week lands at its own index; an
				// empty weeks list gives a zero-length array.
				while (true)
				{
					b--;
					if (! (b >= 0) )
					{
						break;
					}
					
					object d = a.__get(b);
					// A new dictionary for each week, so weeks never share entries.
					global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityTiming> e = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityTiming>();
					int f = 0;
					// The week object's field names drive the inner loop, and a week with no
					// fields becomes an empty dictionary. For example, a week {a: x, b: y} gives
					// keys "a" and "b", mapped to ActivityTiming objects built from x and y.
					global::haxe.root.Array g = ((global::haxe.root.Array) (global::haxe.root.Reflect.fields(d)) );
					while (f < g.length)
					{
						string h = ((string) (global::haxe.lang.Runtime.toString(g.__get(f))) );
						f++;
						// Dictionary.Add throws ArgumentException on a repeated name, where the
						// indexer would overwrite.
						e.Add(h, new global::lanvetor.rambo.defData.ActivityTiming(global::haxe.root.Reflect.field(d, h)));
					}
					
					c[b] = ((global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityTiming>) (e) );
				}
				
				this._weeks = ((global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityTiming>[]) (c) );
			}
		}
		
		protected bool _active;
		
		protected double _startingWeekPointer;
		
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityTiming>[] _weeks;
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityTiming>[] weeks
		{
			get
			{
				return ((global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityTiming>[]) this._get_weeks() );
			}
			
		}
		
		
		public double startingWeekPointer
		{
			get
			{
				return ((double) this._get_startingWeekPointer() );
			}
			
		}
		
		
		public bool active
		{
			get
			{
				return ((bool) this._get_active() );
			}
			
		}
		
		
		protected bool _get_active()
		{
			return ((bool) this._active );
		}
		
		
		protected double _get_startingWeekPointer()
		{
			return ((double) this._startingWeekPointer );
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityTiming>[] _get_weeks()
		{
			return ((global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityTiming>[]) this._weeks );
		}
		
	}
}
