/*
 * Answers two headhunting questions from configuration: how many stage boundaries have passed
 * since a start time, and whether a clan is short of bases at a given moment. Both read the
 * "headhunting" def from DefStorage on every call. The milestone count also resolves the activity
 * named by that def's activityId through ActivitiesModule and reads its stageDurations. The
 * remaining overrides expose the two fields and three methods to the Haxe runtime's reflection by
 * field hash. Both dependencies must be set before any query runs.
 */
using System;
using haxe.lang;
using evtedor.core;

namespace evtedor.modules.clan
{
	public class ClanHeadhuntingModule : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Bare constructor for the runtime. It leaves defs and activities null, so they must be
		/// assigned, for example through __hx_setField, before any query.
		/// </summary>
		public ClanHeadhuntingModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClanHeadhuntingModule(global::evtedor.core.DefStorage defs, global::evtedor.modules.ActivitiesModule activities)
		{
			global::evtedor.modules.clan.ClanHeadhuntingModule.__hx_ctor_rambo_modules_clan_ClanHeadhuntingModule(this, defs, activities);
		}
		
		
		protected static void __hx_ctor_rambo_modules_clan_ClanHeadhuntingModule(global::evtedor.modules.clan.ClanHeadhuntingModule __hx_this, global::evtedor.core.DefStorage defs, global::evtedor.modules.ActivitiesModule activities)
		{
			__hx_this.defs = defs;
			__hx_this.activities = activities;
		}
		
		
		/// <summary>
		/// Walks stageDurations in order, subtracting each one from the elapsed time, and counts
		/// the stages that fit completely. With start 0, current 25 and durations [10, 10, 10], the
		/// time goes 25, 15 (count 1), 5 (count 2), then -5, where it stops and returns 2. Landing
		/// exactly on a boundary counts that stage, since 0 is not below 0. An empty list, or a
		/// current time before the start, gives 0.
		/// </summary>
		public virtual int getCurrentMilestoneResetsCount(double startTime, double currentTime)
		{
			int count = ((int) (0) );
			double time = ((double) (currentTime - startTime) );
			int i = ((int) (0) );
			// The length is read once here, but every loop pass looks up the def, the activity and
			// its config again.
			int len = ((int) (((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(this.activities.getActivity(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this.get_headhuntingDef(), "activityId", 1492434826, true))).getConfig(), "stageDurations", 957253633, true)) ).length) );
			while (( i < len )) 
			{
				int index = ( i)++;
				time -= global::haxe.lang.Runtime.toDouble(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(this.activities.getActivity(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this.get_headhuntingDef(), "activityId", 1492434826, true))).getConfig(), "stageDurations", 957253633, true)) ).__get(index));
				if (( time < ((double) (0) ) )) 
				{
					break;
				}
				
				count++;
			}
			
			return count;
		}
		
		
		public virtual object get_headhuntingDef()
		{
			return this.defs._get(new global::haxe.root.Array(new object[]{"headhunting"}));
		}
		
		
		/// <summary>
		/// Returns true only inside the half-open window [startTime, endTime), and only when the
		/// active, standby and selectable counts together are below basesDeficitPercent percent of
		/// basesCount. For example, 3+1+1 over 10 bases is 50.0, which is below a configured 60, so
		/// the result is true.
		/// </summary>
		public virtual bool hasBasesDeficiteParametrized(int activeCount, int standbyCount, int selectableCount, int basesCount, double startTime, double endTime, double time)
		{
			if (( ! (( ( time >= startTime ) && ( time < endTime ) )) )) 
			{
				return false;
			}
			
			// The division is done in double, so a basesCount of 0 gives Infinity or NaN and the
			// result is false. The configured percent is truncated to int before the comparison.
			return ( ((double) (((double) ((( activeCount + standbyCount ) + selectableCount )) )) / ((double) (basesCount) )) * 100.0 < ((int) (global::haxe.lang.Runtime.getField_f(this.get_headhuntingDef(), "basesDeficitPercent", 415424573, true)) ) );
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 1491645421:
					{
						this.activities = ((global::evtedor.modules.ActivitiesModule) (value) );
						return value;
					}
					
					
					case 1114002190:
					{
						this.defs = ((global::evtedor.core.DefStorage) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Field hashes map to the two stored fields, to bound closures for the three methods, and,
		/// for the headhuntingDef property hash, to the looked-up def itself.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 1491645421:
					{
						return this.activities;
					}
					
					
					case 1114002190:
					{
						return this.defs;
					}
					
					
					case 258733353:
					{
						return new global::haxe.lang.Closure(this, "hasBasesDeficiteParametrized", 258733353);
					}
					
					
					case 2133973183:
					{
						return new global::haxe.lang.Closure(this, "get_headhuntingDef", 2133973183);
					}
					
					
					case 1670903798:
					{
						return this.get_headhuntingDef();
					}
					
					
					case 1100182206:
					{
						return new global::haxe.lang.Closure(this, "getCurrentMilestoneResetsCount", 1100182206);
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 1670903798:
					{
						return global::haxe.lang.Runtime.toDouble(this.get_headhuntingDef());
					}
					
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Unboxes the dynamic arguments by position: seven for the deficit check and two for the
		/// milestone count.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			unchecked 
			{
				switch (hash)
				{
					case 258733353:
					{
						return this.hasBasesDeficiteParametrized(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ), ((double) (global::haxe.lang.Runtime.toDouble(dynargs[4])) ), ((double) (global::haxe.lang.Runtime.toDouble(dynargs[5])) ), ((double) (global::haxe.lang.Runtime.toDouble(dynargs[6])) ));
					}
					
					
					case 2133973183:
					{
						return this.get_headhuntingDef();
					}
					
					
					case 1100182206:
					{
						return this.getCurrentMilestoneResetsCount(((double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ), ((double) (global::haxe.lang.Runtime.toDouble(dynargs[1])) ));
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Names reported to reflection. The base class then appends its own names after these.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("activities");
			baseArr.push("defs");
			baseArr.push("activity");
			baseArr.push("headhuntingDef");
			base.__hx_getFields(baseArr);
		}
		
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.ActivitiesModule activities;
	}
}
