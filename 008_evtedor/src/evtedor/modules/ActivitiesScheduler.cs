/*
 * Keeps start times for activities whose definition has a "scheduled" start type, working them out
 * from a repeating cycle of week definitions and saving them in mutable storage. update drives the
 * flow: ensureData creates self.scheduledActivities.startTimes if it is absent. Then clearSchedule
 * empties it when the active flag is falsy, or updateSchedule recomputes each defined activity and
 * drops entries for removed ones. The static helpers hold the week arithmetic, which
 * getActivityCompletionsCount reuses to count finished occurrences. getActivityStartTime throws
 * for an activity with no stored value, so update must run first.
 */
using System;

namespace evtedor.modules
{
	/// <summary>
	/// Receives activity change notifications through activityUpdated, which recomputes that one
	/// activity's start time instead of waiting for a full update.
	/// </summary>
	public class ActivitiesScheduler : global::haxe.lang.HxObject, global::evtedor.modules.IActivityListener
	{
		
		/// <summary>
		/// Leaves defs and storage unassigned; an instance built this way needs both fields set,
		/// for example through __hx_setField, before any other member is called.
		/// </summary>
		public ActivitiesScheduler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Both arguments are kept by reference, so later changes made by other code to the same
		/// definition or data storage are seen by every call here.
		/// </summary>
		public ActivitiesScheduler(global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage)
		{
			#line 23 "src/evtedor/modules/ActivitiesScheduler.hx"
			global::evtedor.modules.ActivitiesScheduler.__hx_ctor_evtedor_modules_ActivitiesScheduler(this, defs, storage);
		}
		
		
		/// <summary>
		/// Only stores the two references; no storage is created or read until ensureData runs.
		/// </summary>
		protected static void __hx_ctor_evtedor_modules_ActivitiesScheduler(global::evtedor.modules.ActivitiesScheduler __hx_this, global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage)
		{
			unchecked 
			{
				#line 24 "src/evtedor/modules/ActivitiesScheduler.hx"
				__hx_this.defs = defs;
				#line 25 "src/evtedor/modules/ActivitiesScheduler.hx"
				__hx_this.storage = storage;
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns the earliest occurrence of the activity that has not yet finished at time, where
		/// an occurrence ends at its start plus the summed stage durations. Example with
		/// startingWeekPointer 0, a week step W of 6.048E+8, two week definitions, the activity
		/// only in the second one at offset 0, duration 100 and time 3.5W: the search starts at
		/// week 3. Week 3 gives 3W, which ends before 3.5W; week 4 lacks the activity; week 5 gives
		/// 5W, which is returned.
		/// </summary>
		public static   double calculateActivityStartTime(double time, string activityId, object activityParameters, object scheduledActivities)
		{
			unchecked 
			{
				#line 54 "src/evtedor/modules/ActivitiesScheduler.hx"
				double startingWeekPointer = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(scheduledActivities, "startingWeekPointer", 479370569, true));
				#line 55 "src/evtedor/modules/ActivitiesScheduler.hx"
				global::haxe.root.Array<object> weeks = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(scheduledActivities, "weeks", 1203672575, true)) );
				#line 56 "src/evtedor/modules/ActivitiesScheduler.hx"
				double totalDuration = global::evtedor.modules.ActivitiesScheduler.calculateTotalDuration(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(activityParameters, "stageDurations", 957253633, true)) ));
				#line 57 "src/evtedor/modules/ActivitiesScheduler.hx"
				// Starting from the week in which an occurrence ending exactly now would have
				// begun skips every week whose occurrences are already over. Times before the
				// pointer clamp to week 0.
				int _start = global::evtedor.modules.ActivitiesScheduler.calculateWeekNumber(((double) (time - totalDuration) ), startingWeekPointer);
				#line 58 "src/evtedor/modules/ActivitiesScheduler.hx"
				// The bound is exclusive, so weeks.length + 1 weeks are scanned: a full cycle plus
				// one more week. This still reaches the next cycle's copy of an occurrence when
				// the one in the starting week has already finished.
				int _g1 = ( ( _start + weeks.length ) + 1 );
				#line 59 "src/evtedor/modules/ActivitiesScheduler.hx"
				{
					#line 59 "src/evtedor/modules/ActivitiesScheduler.hx"
					int _g = _start;
					#line 59 "src/evtedor/modules/ActivitiesScheduler.hx"
					while (( _g < _g1 ))
					{
						#line 59 "src/evtedor/modules/ActivitiesScheduler.hx"
						int week = _g++;
						#line 60 "src/evtedor/modules/ActivitiesScheduler.hx"
						// Week numbers keep counting across cycles, and the modulo maps each one
						// back onto its definition in the repeating cycle.
						object weekDef = weeks[( week % weeks.length )];
						#line 62 "src/evtedor/modules/ActivitiesScheduler.hx"
						// The double negation is just a field-presence test: only week definitions
						// that list the activity id produce an occurrence.
						if (! (  ! (global::haxe.root.Reflect.hasField(weekDef, activityId)) )) 
						{
							#line 65 "src/evtedor/modules/ActivitiesScheduler.hx"
							// The occurrence start is the cycle origin plus whole week steps plus
							// the activity's offset inside that week, with the offset parsed from
							// its formatted period text by TimeUtils.
							double startTime = ( ( startingWeekPointer + ( (double) (6.048E+8) *week ) ) + ((double) (global::haxe.root.TimeUtils.formattedTimePeriodtoTimeSpan(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(weekDef, activityId), "offset", 1614780307, true))) ) );
							#line 68 "src/evtedor/modules/ActivitiesScheduler.hx"
							// A strict comparison: an occurrence that ends exactly at time counts
							// as finished and is skipped.
							if (( ( startTime + totalDuration ) > time )) 
							{
								#line 68 "src/evtedor/modules/ActivitiesScheduler.hx"
								return startTime;
							}
						}
					}
				}
				#line 72 "src/evtedor/modules/ActivitiesScheduler.hx"
				// Reached when no scanned week lists the activity, so the caller gets an exception
				// rather than a default time.
				throw global::haxe.lang.HaxeException.wrap((((( ("Unable to calculate start time for activity " + activityId) + ". Activity is missing in scheduler defs or some calculation error" )) )));
			}
			#line default
		}
		
		
		/// <summary>
		/// Adds up the stage duration entries through TimeUtils; the result is the full length of
		/// one occurrence, used both to find the search start and to decide completion.
		/// </summary>
		public static   double calculateTotalDuration(global::haxe.root.Array<object> durations)
		{
			unchecked 
			{
				#line 213 "src/evtedor/modules/ActivitiesScheduler.hx"
				return global::haxe.root.TimeUtils.summarizeTimeSpans(durations);
			}
			#line default
		}
		
		
		/// <summary>
		/// Converts an absolute time into a zero-based week index counted from startingWeekPointer
		/// in steps of 6.048E+8. Example: a difference of 1.3E+9 divided by 6.048E+8 is about 2.15,
		/// giving week 2.
		/// </summary>
		public static   int calculateWeekNumber(double time, double startingWeekPointer)
		{
			unchecked 
			{
				#line 217 "src/evtedor/modules/ActivitiesScheduler.hx"
				// Times before the cycle origin are clamped to week 0 rather than giving negative
				// week numbers.
				if (( time < startingWeekPointer )) 
				{
					#line 219 "src/evtedor/modules/ActivitiesScheduler.hx"
					return 0;
				}
				#line 221 "src/evtedor/modules/ActivitiesScheduler.hx"
				// Both operands are converted to 64-bit integers before dividing, so the quotient
				// is a whole week count with the fraction dropped.
				long weekNumber = ( global::haxe._Int64.Int64_Impl_.fromFloat(((double) (time - startingWeekPointer) )) / global::haxe._Int64.Int64_Impl_.fromFloat(((double) (6.048E+8) )) );
				#line 221 "src/evtedor/modules/ActivitiesScheduler.hx"
				// Week counts that do not fit a 32-bit int raise an "Overflow" exception instead
				// of wrapping.
				if (( ( weekNumber < -2147483648L ) || ( weekNumber > 2147483647L ) )) 
				{
					#line 221 "src/evtedor/modules/ActivitiesScheduler.hx"
					throw global::haxe.lang.HaxeException.wrap("Overflow");
				}
				#line 221 "src/evtedor/modules/ActivitiesScheduler.hx"
				return ((int) (weekNumber) );
			}
			#line default
		}
		
		
		/// <summary>
		/// Read-only definitions, looked up by key path: scheduledActivities with its active flag,
		/// startingWeekPointer and weeks, and activities keyed by id.
		/// </summary>
		public global::evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Mutable data holding computed start times under self.scheduledActivities.startTimes, one
		/// number per activity id.
		/// </summary>
		public global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// ensureData runs first on each call, so clearSchedule and updateSchedule can assume the
		/// scheduledActivities container exists.
		/// </summary>
		public virtual  void update(double time)
		{
			unchecked 
			{
				#line 35 "src/evtedor/modules/ActivitiesScheduler.hx"
				this.ensureData();
				#line 37 "src/evtedor/modules/ActivitiesScheduler.hx"
				// A missing or falsy active flag turns scheduling off, and any previously stored
				// start times are wiped.
				if (! (global::haxe.lang.Runtime.toBool(this.defs._get(new global::haxe.root.Array<object>(new object[]{((string) ("scheduledActivities") ), ((string) ("active") )})))) ) 
				{
					#line 38 "src/evtedor/modules/ActivitiesScheduler.hx"
					this.clearSchedule(time);
					#line 39 "src/evtedor/modules/ActivitiesScheduler.hx"
					return;
				}
				#line 40 "src/evtedor/modules/ActivitiesScheduler.hx"
				this.updateSchedule(time);
			}
			#line default
		}
		
		
		/// <summary>
		/// Does nothing when self.scheduledActivities already exists, so existing start times
		/// survive repeated updates.
		/// </summary>
		public virtual  void ensureData()
		{
			unchecked 
			{
				#line 30 "src/evtedor/modules/ActivitiesScheduler.hx"
				object s = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 31 "src/evtedor/modules/ActivitiesScheduler.hx"
				// Guards each level, so a missing self object is treated the same as a missing
				// scheduledActivities object.
				if (( ( ( s != default(object) ) ? (global::haxe.lang.Runtime.getField(s, "scheduledActivities", 1514886266, true)) : default(object) ) != default(object) )) 
				{
					#line 32 "src/evtedor/modules/ActivitiesScheduler.hx"
					return;
				}
				#line 34 "src/evtedor/modules/ActivitiesScheduler.hx"
				object _hx_local_2 = default(object);
				#line 34 "src/evtedor/modules/ActivitiesScheduler.hx"
				object _hx_local_3 = new global::haxe.lang.DynamicObject(new int[]{}, (new object[]{}), new int[]{}, new double[]{});
				#line 34 "src/evtedor/modules/ActivitiesScheduler.hx"
				// Builds a scheduledActivities object whose only field, startTimes, holds an empty
				// object, and stores it at self.scheduledActivities.
				_hx_local_2 = new global::haxe.lang.DynamicObject(new int[]{743217156}, (new object[]{_hx_local_3}), new int[]{}, new double[]{});
				#line 34 "src/evtedor/modules/ActivitiesScheduler.hx"
				this.storage._set(new global::haxe.root.Array<object>(new object[]{((string) ("self") ), ((string) ("scheduledActivities") )}), _hx_local_2);
			}
			#line default
		}
		
		
		/// <summary>
		/// Replaces startTimes with a fresh empty object rather than deleting it, so later lookups
		/// still find the container.
		/// </summary>
		public virtual  void clearSchedule(double time)
		{
			unchecked 
			{
				#line 49 "src/evtedor/modules/ActivitiesScheduler.hx"
				object _hx_local_0 = new global::haxe.lang.DynamicObject(new int[]{}, (new object[]{}), new int[]{}, new double[]{});
				#line 49 "src/evtedor/modules/ActivitiesScheduler.hx"
				this.storage._set(new global::haxe.root.Array<object>(new object[]{((string) ("self") ), ((string) ("scheduledActivities") ), ((string) ("startTimes") )}), _hx_local_0);
			}
			#line default
		}
		
		
		/// <summary>
		/// Recomputes the start time of each defined activity, then deletes stored entries whose id
		/// no longer appears among the activity definitions.
		/// </summary>
		public virtual  void updateSchedule(double time)
		{
			unchecked 
			{
				#line 42 "src/evtedor/modules/ActivitiesScheduler.hx"
				object s = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 42 "src/evtedor/modules/ActivitiesScheduler.hx"
				// Follows self, then scheduledActivities, then startTimes, yielding null if any
				// level is missing; update calls ensureData beforehand so this path normally
				// exists.
				object p = ( ( ( ( s != default(object) ) ? (global::haxe.lang.Runtime.getField(s, "scheduledActivities", 1514886266, true)) : default(object) ) != default(object) ) ? (global::haxe.lang.Runtime.getField(( ( s != default(object) ) ? (global::haxe.lang.Runtime.getField(s, "scheduledActivities", 1514886266, true)) : default(object) ), "startTimes", 743217156, true)) : default(object) );
				#line 42 "src/evtedor/modules/ActivitiesScheduler.hx"
				object startTimes = default(object);
				#line 42 "src/evtedor/modules/ActivitiesScheduler.hx"
				if (( p != default(object) )) 
				{
					#line 42 "src/evtedor/modules/ActivitiesScheduler.hx"
					startTimes = p;
				}
				else
				{
					#line 42 "src/evtedor/modules/ActivitiesScheduler.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesScheduler.hx:42: characters 32-87)");
				}
				#line 44 "src/evtedor/modules/ActivitiesScheduler.hx"
				object activitiesDefs = this.defs._get(new global::haxe.root.Array<object>(new object[]{((string) ("activities") )}));
				#line 45 "src/evtedor/modules/ActivitiesScheduler.hx"
				{
					#line 45 "src/evtedor/modules/ActivitiesScheduler.hx"
					int _g = 0;
					#line 45 "src/evtedor/modules/ActivitiesScheduler.hx"
					// Visits activity ids in the definitions' key order. Non-scheduled activities
					// are skipped inside tryUpdateActivityStartTime.
					global::haxe.root.Array<object> _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(activitiesDefs);
					#line 45 "src/evtedor/modules/ActivitiesScheduler.hx"
					while (( _g < _g1.length ))
					{
						#line 45 "src/evtedor/modules/ActivitiesScheduler.hx"
						string id = global::haxe.lang.Runtime.toString(_g1[_g]);
						#line 45 "src/evtedor/modules/ActivitiesScheduler.hx"
						++ _g;
						#line 45 "src/evtedor/modules/ActivitiesScheduler.hx"
						this.tryUpdateActivityStartTime(id, time);
					}
				}
				#line 59 "src/evtedor/modules/ActivitiesScheduler.hx"
				{
					#line 59 "src/evtedor/modules/ActivitiesScheduler.hx"
					int _g = 0;
					#line 59 "src/evtedor/modules/ActivitiesScheduler.hx"
					// This pass removes only ids with no definition. An activity whose start type
					// is no longer "scheduled" keeps its last stored time.
					global::haxe.root.Array<object> _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(startTimes);
					#line 59 "src/evtedor/modules/ActivitiesScheduler.hx"
					while (( _g < _g1.length ))
					{
						#line 59 "src/evtedor/modules/ActivitiesScheduler.hx"
						string startTimeActivityId = global::haxe.lang.Runtime.toString(_g1[_g]);
						#line 59 "src/evtedor/modules/ActivitiesScheduler.hx"
						++ _g;
						#line 61 "src/evtedor/modules/ActivitiesScheduler.hx"
						if (! (global::haxe.root.Reflect.hasField(activitiesDefs, startTimeActivityId)) ) 
						{
							#line 63 "src/evtedor/modules/ActivitiesScheduler.hx"
							this.storage._delete(new global::haxe.root.Array<object>(new object[]{((string) ("self") ), ((string) ("scheduledActivities") ), ((string) ("startTimes") ), startTimeActivityId}));
						}
					}
				}
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns how many whole cycles of week definitions have passed by time. Example: week 7
		/// with three week definitions gives cycle 2.
		/// </summary>
		public virtual  int calculateWeeksCycleNumber(double time)
		{
			unchecked 
			{
				#line 126 "src/evtedor/modules/ActivitiesScheduler.hx"
				object schDef = this.defs._get(new global::haxe.root.Array<object>(new object[]{((string) ("scheduledActivities") )}));
				#line 127 "src/evtedor/modules/ActivitiesScheduler.hx"
				int weeksInCycleNum = ((int) (((double) (((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(schDef, "weeks", 1203672575, true)) )).length) ) );
				#line 128 "src/evtedor/modules/ActivitiesScheduler.hx"
				// An empty weeks list gives cycle 0, which keeps the division below from dividing
				// by zero.
				if (( weeksInCycleNum <= 0 )) 
				{
					#line 128 "src/evtedor/modules/ActivitiesScheduler.hx"
					return 0;
				}
				#line 130 "src/evtedor/modules/ActivitiesScheduler.hx"
				double startingWeekPointer = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(schDef, "startingWeekPointer", 479370569, true));
				#line 131 "src/evtedor/modules/ActivitiesScheduler.hx"
				return global::evtedor.modules.ActivitiesScheduler.calculateWeekNumber(time, startingWeekPointer) / weeksInCycleNum;
			}
			#line default
		}
		
		
		/// <summary>
		/// Same week index as calculateWeekNumber, taking the cycle origin from the definitions.
		/// </summary>
		public virtual  int getWeekNumber(double time)
		{
			unchecked 
			{
				#line 116 "src/evtedor/modules/ActivitiesScheduler.hx"
				return global::evtedor.modules.ActivitiesScheduler.calculateWeekNumber(((double) (time) ), global::haxe.lang.Runtime.toDouble(this.defs._get(new global::haxe.root.Array<object>(new object[]{((string) ("scheduledActivities") ), ((string) ("startingWeekPointer") )}))));
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns the stored start time for the activity and throws when none is stored, for
		/// example before update has run or while scheduling is inactive.
		/// </summary>
		public virtual  double getActivityStartTime(string activityId)
		{
			unchecked 
			{
				#line 109 "src/evtedor/modules/ActivitiesScheduler.hx"
				object s = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 109 "src/evtedor/modules/ActivitiesScheduler.hx"
				object p = ( ( ( ( s != default(object) ) ? (global::haxe.lang.Runtime.getField(s, "scheduledActivities", 1514886266, true)) : default(object) ) != default(object) ) ? (global::haxe.lang.Runtime.getField(( ( s != default(object) ) ? (global::haxe.lang.Runtime.getField(s, "scheduledActivities", 1514886266, true)) : default(object) ), "startTimes", 743217156, true)) : default(object) );
				#line 109 "src/evtedor/modules/ActivitiesScheduler.hx"
				object _g = ( ( p != default(object) ) ? (global::haxe.root.Reflect.field(p, activityId)) : default(object) );
				#line 109 "src/evtedor/modules/ActivitiesScheduler.hx"
				if (( _g != default(object) )) 
				{
					#line 109 "src/evtedor/modules/ActivitiesScheduler.hx"
					return global::haxe.lang.Runtime.toDouble(_g);
				}
				else
				{
					#line 109 "src/evtedor/modules/ActivitiesScheduler.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesScheduler.hx:113: characters 16-83)");
				}
			}
			#line default
		}
		
		
		/// <summary>
		/// Counts how many occurrences of a scheduled activity have finished by time; non-scheduled
		/// activities return 0. An unknown activity id throws.
		/// </summary>
		public virtual  int getActivityCompletionsCount(string activityId, double time)
		{
			unchecked 
			{
				#line 118 "src/evtedor/modules/ActivitiesScheduler.hx"
				object _g = this.defs._get(new global::haxe.root.Array<object>(new object[]{((string) ("activities") ), activityId}));
				#line 118 "src/evtedor/modules/ActivitiesScheduler.hx"
				if (( _g != default(object) )) 
				{
				}
				else
				{
					#line 118 "src/evtedor/modules/ActivitiesScheduler.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesScheduler.hx:117: characters 34-73)");
				}
				#line 119 "src/evtedor/modules/ActivitiesScheduler.hx"
				object activityDef = _g;
				#line 121 "src/evtedor/modules/ActivitiesScheduler.hx"
				// The start type is an object whose first field name is the variant tag; only the
				// "scheduled" tag is counted.
				if (( global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true))[0]) == "scheduled" )) 
				{
					#line 122 "src/evtedor/modules/ActivitiesScheduler.hx"
					object schDef = this.defs._get(new global::haxe.root.Array<object>(new object[]{((string) ("scheduledActivities") )}));
					#line 123 "src/evtedor/modules/ActivitiesScheduler.hx"
					double totalDuration = global::evtedor.modules.ActivitiesScheduler.calculateTotalDuration(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) ));
					#line 124 "src/evtedor/modules/ActivitiesScheduler.hx"
					// The cycle is taken at time minus one occurrence length, so it is the cycle
					// in which an occurrence ending now would have started.
					int cam = this.calculateWeeksCycleNumber(( time - totalDuration ));
					#line 125 "src/evtedor/modules/ActivitiesScheduler.hx"
					int numOfWeeksInCycle = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(schDef, "weeks", 1203672575, true)) ).length;
					#line 132 "src/evtedor/modules/ActivitiesScheduler.hx"
					// Only the weeks of that one cycle are checked individually; earlier cycles
					// are added in bulk below.
					int fromWeekNum = ( cam * numOfWeeksInCycle );
					#line 133 "src/evtedor/modules/ActivitiesScheduler.hx"
					int toWeekNum = ( fromWeekNum + numOfWeeksInCycle );
					#line 134 "src/evtedor/modules/ActivitiesScheduler.hx"
					int totalActivitiesCount = 0;
					#line 136 "src/evtedor/modules/ActivitiesScheduler.hx"
					int completedActivitiesCount = 0;
					#line 138 "src/evtedor/modules/ActivitiesScheduler.hx"
					{
						#line 138 "src/evtedor/modules/ActivitiesScheduler.hx"
						int _g1 = fromWeekNum;
						#line 138 "src/evtedor/modules/ActivitiesScheduler.hx"
						int _g2 = toWeekNum;
						#line 138 "src/evtedor/modules/ActivitiesScheduler.hx"
						while (( _g1 < _g2 ))
						{
							#line 138 "src/evtedor/modules/ActivitiesScheduler.hx"
							int week = _g1++;
							#line 139 "src/evtedor/modules/ActivitiesScheduler.hx"
							object weekDef = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(schDef, "weeks", 1203672575, true)) )[( week % numOfWeeksInCycle )];
							#line 141 "src/evtedor/modules/ActivitiesScheduler.hx"
							if (! (  ! (global::haxe.root.Reflect.hasField(weekDef, activityId)) )) 
							{
								#line 142 "src/evtedor/modules/ActivitiesScheduler.hx"
								totalActivitiesCount++;
								#line 145 "src/evtedor/modules/ActivitiesScheduler.hx"
								// An occurrence counts as completed once time reaches its start
								// plus the total duration, including exactly at the end.
								if (( time >= ( ( ( global::haxe.lang.Runtime.getField_f(schDef, "startingWeekPointer", 479370569, true) + ( (double) (6.048E+8) *week ) ) + ((double) (global::haxe.root.TimeUtils.formattedTimePeriodtoTimeSpan(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(weekDef, activityId), "offset", 1614780307, true))) ) ) + totalDuration ) )) 
								{
									#line 148 "src/evtedor/modules/ActivitiesScheduler.hx"
									completedActivitiesCount++;
								}
							}
						}
					}
					#line 151 "src/evtedor/modules/ActivitiesScheduler.hx"
					// Every earlier full cycle is assumed to have all its occurrences finished.
					// Example: two week definitions, the activity only in the second at offset 0,
					// duration 100, time 5.5W: the cycle is 2, week 5 is finished, so 1 + 1 × 2 =
					// 3, which covers weeks 1, 3 and 5.
					completedActivitiesCount += ( totalActivitiesCount * cam );
					#line 153 "src/evtedor/modules/ActivitiesScheduler.hx"
					return completedActivitiesCount;
				}
				#line 156 "src/evtedor/modules/ActivitiesScheduler.hx"
				return 0;
			}
			#line default
		}
		
		
		public virtual  void activityUpdated(string id, double time)
		{
			unchecked 
			{
				#line 162 "src/evtedor/modules/ActivitiesScheduler.hx"
				this.tryUpdateActivityStartTime(id, time);
			}
			#line default
		}
		
		
		/// <summary>
		/// Writes a new start time only when it differs from the stored one or none is stored. A
		/// missing activity definition throws, and non-scheduled activities are left untouched.
		/// </summary>
		public virtual  void tryUpdateActivityStartTime(string activityId, double time)
		{
			unchecked 
			{
				#line 83 "src/evtedor/modules/ActivitiesScheduler.hx"
				object _g = this.defs._get(new global::haxe.root.Array<object>(new object[]{((string) ("activities") ), activityId}));
				#line 83 "src/evtedor/modules/ActivitiesScheduler.hx"
				if (( _g != default(object) )) 
				{
				}
				else
				{
					#line 83 "src/evtedor/modules/ActivitiesScheduler.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesScheduler.hx:160: characters 34-73)");
				}
				#line 84 "src/evtedor/modules/ActivitiesScheduler.hx"
				object activityDef = _g;
				#line 87 "src/evtedor/modules/ActivitiesScheduler.hx"
				if (( global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true))[0]) == "scheduled" )) 
				{
				}
				else
				{
					#line 87 "src/evtedor/modules/ActivitiesScheduler.hx"
					return;
				}
				#line 88 "src/evtedor/modules/ActivitiesScheduler.hx"
				// Passes the whole scheduledActivities definition, from which
				// calculateActivityStartTime reads startingWeekPointer and weeks, and throws if no
				// week lists the activity.
				double newActivityStartTime = global::evtedor.modules.ActivitiesScheduler.calculateActivityStartTime(time, activityId, activityDef, this.defs._get(new global::haxe.root.Array<object>(new object[]{((string) ("scheduledActivities") )})));
				#line 91 "src/evtedor/modules/ActivitiesScheduler.hx"
				object s = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 91 "src/evtedor/modules/ActivitiesScheduler.hx"
				object p = ( ( ( ( s != default(object) ) ? (global::haxe.lang.Runtime.getField(s, "scheduledActivities", 1514886266, true)) : default(object) ) != default(object) ) ? (global::haxe.lang.Runtime.getField(( ( s != default(object) ) ? (global::haxe.lang.Runtime.getField(s, "scheduledActivities", 1514886266, true)) : default(object) ), "startTimes", 743217156, true)) : default(object) );
				#line 91 "src/evtedor/modules/ActivitiesScheduler.hx"
				object storedStartTime = ( ( p != default(object) ) ? (global::haxe.root.Reflect.field(p, activityId)) : default(object) );
				#line 91 "src/evtedor/modules/ActivitiesScheduler.hx"
				bool _g1 = false;
				#line 91 "src/evtedor/modules/ActivitiesScheduler.hx"
				if (( storedStartTime != default(object) )) 
				{
					#line 91 "src/evtedor/modules/ActivitiesScheduler.hx"
					// Exact double equality decides whether the value has changed; an absent
					// stored value always leads to a write.
					_g1 = ( newActivityStartTime == global::haxe.lang.Runtime.toDouble(storedStartTime) );
				}
				#line 93 "src/evtedor/modules/ActivitiesScheduler.hx"
				if (_g1) 
				{
					#line 94 "src/evtedor/modules/ActivitiesScheduler.hx"
					return;
				}
				#line 99 "src/evtedor/modules/ActivitiesScheduler.hx"
				this.storage._set(new global::haxe.root.Array<object>(new object[]{((string) ("self") ), ((string) ("scheduledActivities") ), ((string) ("startTimes") ), activityId}), newActivityStartTime);
			}
			#line default
		}
		
		
		/// <summary>
		/// Sets fields by name hash for dynamic access; only storage and defs are handled here, and
		/// every other name goes to the base class.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			#line default
			switch (hash)
			{
				case 1151917883:
				{
					#line 19 "src/evtedor/modules/ActivitiesScheduler.hx"
					this.storage = ((global::evtedor.core.DataStorage) (value) );
					#line 19 "src/evtedor/modules/ActivitiesScheduler.hx"
					return value;
				}
				
				
				case 1114002190:
				{
					#line 18 "src/evtedor/modules/ActivitiesScheduler.hx"
					this.defs = ((global::evtedor.core.DefStorage) (value) );
					#line 18 "src/evtedor/modules/ActivitiesScheduler.hx"
					return value;
				}
				
				
				default:
				{
					#line default
					#line 19 "src/evtedor/modules/ActivitiesScheduler.hx"
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns field values by name hash, or for method names a Closure bound to this instance,
		/// so the method can be called later through the dynamic runtime.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			#line default
			switch (hash)
			{
				case 1151917883:
				{
					#line 19 "src/evtedor/modules/ActivitiesScheduler.hx"
					return this.storage;
				}
				
				
				case 1114002190:
				{
					#line 18 "src/evtedor/modules/ActivitiesScheduler.hx"
					return this.defs;
				}
				
				
				case 382364540:
				{
					#line 75 "src/evtedor/modules/ActivitiesScheduler.hx"
					return new global::haxe.lang.Closure(this, "tryUpdateActivityStartTime", 382364540);
				}
				
				
				case 495494188:
				{
					#line 161 "src/evtedor/modules/ActivitiesScheduler.hx"
					return new global::haxe.lang.Closure(this, "activityUpdated", 495494188);
				}
				
				
				case 1692607005:
				{
					#line 116 "src/evtedor/modules/ActivitiesScheduler.hx"
					return new global::haxe.lang.Closure(this, "getActivityCompletionsCount", 1692607005);
				}
				
				
				case 915373130:
				{
					#line 108 "src/evtedor/modules/ActivitiesScheduler.hx"
					return new global::haxe.lang.Closure(this, "getActivityStartTime", 915373130);
				}
				
				
				case 1086137875:
				{
					#line 115 "src/evtedor/modules/ActivitiesScheduler.hx"
					return new global::haxe.lang.Closure(this, "getWeekNumber", 1086137875);
				}
				
				
				case 391522774:
				{
					#line 125 "src/evtedor/modules/ActivitiesScheduler.hx"
					return new global::haxe.lang.Closure(this, "calculateWeeksCycleNumber", 391522774);
				}
				
				
				case 2057878912:
				{
					#line 41 "src/evtedor/modules/ActivitiesScheduler.hx"
					return new global::haxe.lang.Closure(this, "updateSchedule", 2057878912);
				}
				
				
				case 2027670788:
				{
					#line 48 "src/evtedor/modules/ActivitiesScheduler.hx"
					return new global::haxe.lang.Closure(this, "clearSchedule", 2027670788);
				}
				
				
				case 494481160:
				{
					#line 29 "src/evtedor/modules/ActivitiesScheduler.hx"
					return new global::haxe.lang.Closure(this, "ensureData", 494481160);
				}
				
				
				case 117802505:
				{
					#line 27 "src/evtedor/modules/ActivitiesScheduler.hx"
					return new global::haxe.lang.Closure(this, "update", 117802505);
				}
				
				
				default:
				{
					#line default
					#line 19 "src/evtedor/modules/ActivitiesScheduler.hx"
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			#line default
		}
		
		
		/// <summary>
		/// Calls methods by name hash with untyped arguments converted to string or double. Methods
		/// without a result fall through to return null.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			#line default
			switch (hash)
			{
				case 382364540:
				{
					#line 75 "src/evtedor/modules/ActivitiesScheduler.hx"
					this.tryUpdateActivityStartTime(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					#line 75 "src/evtedor/modules/ActivitiesScheduler.hx"
					break;
				}
				
				
				case 495494188:
				{
					#line 161 "src/evtedor/modules/ActivitiesScheduler.hx"
					this.activityUpdated(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					#line 161 "src/evtedor/modules/ActivitiesScheduler.hx"
					break;
				}
				
				
				case 1692607005:
				{
					#line 116 "src/evtedor/modules/ActivitiesScheduler.hx"
					return this.getActivityCompletionsCount(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 915373130:
				{
					#line 108 "src/evtedor/modules/ActivitiesScheduler.hx"
					return this.getActivityStartTime(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 1086137875:
				{
					#line 115 "src/evtedor/modules/ActivitiesScheduler.hx"
					return this.getWeekNumber(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				case 391522774:
				{
					#line 125 "src/evtedor/modules/ActivitiesScheduler.hx"
					return this.calculateWeeksCycleNumber(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				case 2057878912:
				{
					#line 41 "src/evtedor/modules/ActivitiesScheduler.hx"
					this.updateSchedule(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					#line 41 "src/evtedor/modules/ActivitiesScheduler.hx"
					break;
				}
				
				
				case 2027670788:
				{
					#line 48 "src/evtedor/modules/ActivitiesScheduler.hx"
					this.clearSchedule(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					#line 48 "src/evtedor/modules/ActivitiesScheduler.hx"
					break;
				}
				
				
				case 494481160:
				{
					#line 29 "src/evtedor/modules/ActivitiesScheduler.hx"
					this.ensureData();
					#line 29 "src/evtedor/modules/ActivitiesScheduler.hx"
					break;
				}
				
				
				case 117802505:
				{
					#line 27 "src/evtedor/modules/ActivitiesScheduler.hx"
					this.update(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					#line 27 "src/evtedor/modules/ActivitiesScheduler.hx"
					break;
				}
				
				
				default:
				{
					#line default
					#line 19 "src/evtedor/modules/ActivitiesScheduler.hx"
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			#line 19 "src/evtedor/modules/ActivitiesScheduler.hx"
			return default(object);
		}
		
		
		/// <summary>
		/// Adds this class's two data field names to the list before the base class adds its own.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array<string> baseArr)
		{
			#line 19 "src/evtedor/modules/ActivitiesScheduler.hx"
			baseArr.push("storage");
			#line 18 "src/evtedor/modules/ActivitiesScheduler.hx"
			baseArr.push("defs");
			#line 19 "src/evtedor/modules/ActivitiesScheduler.hx"
			{
				#line 19 "src/evtedor/modules/ActivitiesScheduler.hx"
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}


#line default
