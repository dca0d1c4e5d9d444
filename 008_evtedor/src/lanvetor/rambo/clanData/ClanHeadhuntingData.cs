/*
 * Holds clan headhunting state built from a dynamic source object and applies later change
 * messages to it. The constructor reads every field once. Fields guarded by hasField stay null
 * when the key is missing; the others are read with no such check. Dispatch takes a path stack
 * whose top segment names one field. With nothing below that segment, the field is replaced and
 * its matching event fires with the new value. Otherwise the rest of the path is forwarded to the
 * nested dictionary or result object. Public properties have no setters, and in the shown code the
 * fields are written only by the constructor and Dispatch.
 */
using System;
using System.Collections.Generic;
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// Implements IDispatcher, so a parent can route a change path here. For the nullable fields,
	/// null means the key was absent at construction or was last dispatched as null.
	/// </summary>
	public class ClanHeadhuntingData : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Built unconditionally, both in the constructor and on a whole-field Dispatch, so it is
		/// replaced rather than cleared.
		/// </summary>
		protected lanvetor.DispatchingDictionary<string, int, int?> _activeBases;
		
		/// <summary>
		/// Null when the source object has no baseCounter key, or when Dispatch later receives null
		/// for it.
		/// </summary>
		protected int? _baseCounter;
		
		protected lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingBaseData, lanvetor.rambo.clanData.ClanHeadhuntingBaseData> _bases;
		
		/// <summary>
		/// Keyed by int, unlike the other dictionaries, which use string keys. It can be null after
		/// construction or after a null Dispatch, so readers of chests must handle null.
		/// </summary>
		protected lanvetor.DispatchingDictionary<int, lanvetor.rambo.defData.ClanHeadhuntingChestDef, lanvetor.rambo.defData.ClanHeadhuntingChestDef> _chests;
		
		protected bool? _emptyMembersOnStart;
		
		protected double _endTime;
		
		protected double? _lastPointsChangeTime;
		
		protected lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingMemberData, lanvetor.rambo.clanData.ClanHeadhuntingMemberData> _members;
		
		/// <summary>
		/// Read as a double and truncated by the int cast, so a source value of 12.7 is stored as
		/// 12.
		/// </summary>
		protected int _points;
		
		protected int _resetsCounter;
		
		/// <summary>
		/// The only nested field that is not a dictionary; Dispatch forwards deeper paths to it.
		/// </summary>
		protected lanvetor.rambo.clanData.ClanHeadhuntingResult _result;
		
		protected double? _rewardExpireTime;
		
		/// <summary>
		/// Stays null when the key is absent, and Dispatch can also set it back to null.
		/// </summary>
		protected lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanInfo, lanvetor.rambo.clanData.ClanInfo> _rivalClansData;
		
		protected string _rivalGroupId;
		
		protected lanvetor.DispatchingDictionary<string, bool, bool?> _selectableBases;
		
		protected lanvetor.DispatchingDictionary<string, string, string> _standbyBases;
		
		protected double _startTime;
		
		/// <summary>
		/// Reads every field from value once. No event fires here, because no handler can be
		/// attached before the constructor returns.
		/// </summary>
		public ClanHeadhuntingData(object value)
		{
			unchecked
			{
				{
					// A null converter keeps the plain keys and values; wrapped values are built
					// by the lambda passed.
					// activeBases, bases, members, selectableBases and standbyBases are always
					// built, with no hasField check, even when the field is absent from the
					// object.
					this._activeBases = new lanvetor.DispatchingDictionary<string, int, int?>(null, null, global::haxe.lang.Runtime.getField(value, "activeBases", 167716764, true));
					// Optional scalar: when the key is missing, the field is left null rather than
					// converted.
					if (global::haxe.root.Reflect.hasField(((object) (value) ), global::haxe.lang.StringExt.identity("baseCounter")))
					{
						this._baseCounter = (int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "baseCounter", 1868595947, true));
					}
					
					{
						this._bases = new lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingBaseData, lanvetor.rambo.clanData.ClanHeadhuntingBaseData>(null, (v) => new lanvetor.rambo.clanData.ClanHeadhuntingBaseData(v), global::haxe.lang.Runtime.getField(value, "bases", 767174466, true));
					}
					
					// Built only when the key exists. Otherwise _chests stays null, and the chests
					// property returns null.
					if (global::haxe.root.Reflect.hasField(((object) (value) ), global::haxe.lang.StringExt.identity("chests")))
					{
						this._chests = new lanvetor.DispatchingDictionary<int, lanvetor.rambo.defData.ClanHeadhuntingChestDef, lanvetor.rambo.defData.ClanHeadhuntingChestDef>(null, (v) => new lanvetor.rambo.defData.ClanHeadhuntingChestDef(v), global::haxe.lang.Runtime.getField(value, "chests", 974865042, true));
					}
					
					if (global::haxe.root.Reflect.hasField(((object) (value) ), global::haxe.lang.StringExt.identity("emptyMembersOnStart")))
					{
						this._emptyMembersOnStart = (bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "emptyMembersOnStart", 386045527, true));
					}
					
					// endTime, points, resetsCounter and startTime are read with getField_f and no
					// hasField check.
					this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
					if (global::haxe.root.Reflect.hasField(((object) (value) ), global::haxe.lang.StringExt.identity("lastPointsChangeTime")))
					{
						this._lastPointsChangeTime = (double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastPointsChangeTime", 744272918, true));
					}
					
					{
						this._members = new lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingMemberData, lanvetor.rambo.clanData.ClanHeadhuntingMemberData>(null, (v) => new lanvetor.rambo.clanData.ClanHeadhuntingMemberData(v), global::haxe.lang.Runtime.getField(value, "members", 443559129, true));
					}
					
					// The cast truncates toward zero, so 3.9 gives 3 and -3.9 gives -3.
					this._points = (int) global::haxe.lang.Runtime.getField_f(value, "points", 1999508003, true);
					this._resetsCounter = (int) global::haxe.lang.Runtime.getField_f(value, "resetsCounter", 1933659032, true);
					if (global::haxe.root.Reflect.hasField(((object) (value) ), global::haxe.lang.StringExt.identity("result")))
					{
						// Wrapped in its own object, which later receives forwarded sub-paths in
						// Dispatch.
						this._result = new lanvetor.rambo.clanData.ClanHeadhuntingResult(((object) (global::haxe.lang.Runtime.getField(((object) (value) ), global::haxe.lang.StringExt.identity("result"), 142895325, true)) ));
					}
					
					if (global::haxe.root.Reflect.hasField(((object) (value) ), global::haxe.lang.StringExt.identity("rewardExpireTime")))
					{
						this._rewardExpireTime = (double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "rewardExpireTime", 1123235803, true));
					}
					
					if (global::haxe.root.Reflect.hasField(((object) (value) ), global::haxe.lang.StringExt.identity("rivalClansData")))
					{
						// Each value is wrapped as a ClanInfo by the lambda. The field stays null
						// when the key is absent.
						this._rivalClansData = new lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanInfo, lanvetor.rambo.clanData.ClanInfo>(null, (v) => new lanvetor.rambo.clanData.ClanInfo(v), global::haxe.lang.Runtime.getField(value, "rivalClansData", 112975805, true));
					}
					
					if (global::haxe.root.Reflect.hasField(((object) (value) ), global::haxe.lang.StringExt.identity("rivalGroupId")))
					{
						// Converted with toString, so a non-string source value is stored as its
						// string form.
						this._rivalGroupId = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (value) ), global::haxe.lang.StringExt.identity("rivalGroupId"), 668313232, true)) ));
					}
					
					{
						this._selectableBases = new lanvetor.DispatchingDictionary<string, bool, bool?>(null, null, global::haxe.lang.Runtime.getField(value, "selectableBases", 296829132, true));
					}
					
					{
						this._standbyBases = new lanvetor.DispatchingDictionary<string, string, string>(null, null, global::haxe.lang.Runtime.getField(value, "standbyBases", 1388030933, true));
					}
					
					// Last read; the order of reads here does not matter, since none depends on
					// another.
					this._startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Each ...Changed event fires from Dispatch only when its whole field is replaced, and it
		/// passes the new value. Changes forwarded into a nested dictionary or into result do not
		/// raise these events.
		/// </summary>
		public event global::System.Action<double> startTimeChanged;
		
		public event global::System.Action<lanvetor.DispatchingDictionary<string, string, string>> standbyBasesChanged;
		
		public event global::System.Action<lanvetor.DispatchingDictionary<string, bool, bool?>> selectableBasesChanged;
		
		public event global::System.Action<string> rivalGroupIdChanged;
		
		public event global::System.Action<lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanInfo, lanvetor.rambo.clanData.ClanInfo>> rivalClansDataChanged;
		
		public event global::System.Action<double?> rewardExpireTimeChanged;
		
		public event global::System.Action<lanvetor.rambo.clanData.ClanHeadhuntingResult> resultChanged;
		
		public event global::System.Action<int> resetsCounterChanged;
		
		public event global::System.Action<int> pointsChanged;
		
		public event global::System.Action<lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingMemberData, lanvetor.rambo.clanData.ClanHeadhuntingMemberData>> membersChanged;
		
		public event global::System.Action<double?> lastPointsChangeTimeChanged;
		
		public event global::System.Action<double> endTimeChanged;
		
		public event global::System.Action<bool?> emptyMembersOnStartChanged;
		
		public event global::System.Action<lanvetor.DispatchingDictionary<int, lanvetor.rambo.defData.ClanHeadhuntingChestDef, lanvetor.rambo.defData.ClanHeadhuntingChestDef>> chestsChanged;
		
		public event global::System.Action<lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingBaseData, lanvetor.rambo.clanData.ClanHeadhuntingBaseData>> basesChanged;
		
		public event global::System.Action<int?> baseCounterChanged;
		
		public event global::System.Action<lanvetor.DispatchingDictionary<string, int, int?>> activeBasesChanged;
		
		/// <summary>
		/// Read-only views: there are no setters, so outside code changes state only by calling
		/// Dispatch.
		/// </summary>
		public double startTime
		{
			get
			{
				return this._get_startTime();
			}
			
		}
		
		
		public lanvetor.DispatchingDictionary<string, string, string> standbyBases
		{
			get
			{
				return this._get_standbyBases();
			}
			
		}
		
		
		public lanvetor.DispatchingDictionary<string, bool, bool?> selectableBases
		{
			get
			{
				return this._get_selectableBases();
			}
			
		}
		
		
		public string rivalGroupId
		{
			get
			{
				return this._get_rivalGroupId();
			}
			
		}
		
		
		public lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanInfo, lanvetor.rambo.clanData.ClanInfo> rivalClansData
		{
			get
			{
				return this._get_rivalClansData();
			}
			
		}
		
		
		/// <summary>
		/// Null when absent from the source or last dispatched as null.
		/// </summary>
		public double? rewardExpireTime
		{
			get
			{
				return this._get_rewardExpireTime();
			}
			
		}
		
		
		public lanvetor.rambo.clanData.ClanHeadhuntingResult result
		{
			get
			{
				return this._get_result();
			}
			
		}
		
		
		public int resetsCounter
		{
			get
			{
				return this._get_resetsCounter();
			}
			
		}
		
		
		public int points
		{
			get
			{
				return this._get_points();
			}
			
		}
		
		
		public lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingMemberData, lanvetor.rambo.clanData.ClanHeadhuntingMemberData> members
		{
			get
			{
				return this._get_members();
			}
			
		}
		
		
		public double? lastPointsChangeTime
		{
			get
			{
				return this._get_lastPointsChangeTime();
			}
			
		}
		
		
		public double endTime
		{
			get
			{
				return this._get_endTime();
			}
			
		}
		
		
		public bool? emptyMembersOnStart
		{
			get
			{
				return this._get_emptyMembersOnStart();
			}
			
		}
		
		
		/// <summary>
		/// Can return null; see _chests.
		/// </summary>
		public lanvetor.DispatchingDictionary<int, lanvetor.rambo.defData.ClanHeadhuntingChestDef, lanvetor.rambo.defData.ClanHeadhuntingChestDef> chests
		{
			get
			{
				return this._get_chests();
			}
			
		}
		
		
		public lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingBaseData, lanvetor.rambo.clanData.ClanHeadhuntingBaseData> bases
		{
			get
			{
				return this._get_bases();
			}
			
		}
		
		
		/// <summary>
		/// Null when absent from the source or last dispatched as null.
		/// </summary>
		public int? baseCounter
		{
			get
			{
				return this._get_baseCounter();
			}
			
		}
		
		
		public lanvetor.DispatchingDictionary<string, int, int?> activeBases
		{
			get
			{
				return this._get_activeBases();
			}
			
		}
		
		
		/// <summary>
		/// Each getter returns the field's current reference, not a copy. A caller that keeps a
		/// dictionary from before a whole-field Dispatch still holds the old, replaced instance.
		/// </summary>
		protected lanvetor.DispatchingDictionary<string, int, int?> _get_activeBases()
		{
			return this._activeBases;
		}
		
		
		protected int? _get_baseCounter()
		{
			return this._baseCounter;
		}
		
		
		protected lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingBaseData, lanvetor.rambo.clanData.ClanHeadhuntingBaseData> _get_bases()
		{
			return this._bases;
		}
		
		
		protected lanvetor.DispatchingDictionary<int, lanvetor.rambo.defData.ClanHeadhuntingChestDef, lanvetor.rambo.defData.ClanHeadhuntingChestDef> _get_chests()
		{
			return this._chests;
		}
		
		
		protected bool? _get_emptyMembersOnStart()
		{
			return this._emptyMembersOnStart;
		}
		
		
		protected double _get_endTime()
		{
			return this._endTime;
		}
		
		
		protected double? _get_lastPointsChangeTime()
		{
			return this._lastPointsChangeTime;
		}
		
		
		protected lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingMemberData, lanvetor.rambo.clanData.ClanHeadhuntingMemberData> _get_members()
		{
			return this._members;
		}
		
		
		protected int _get_points()
		{
			return this._points;
		}
		
		
		protected int _get_resetsCounter()
		{
			return this._resetsCounter;
		}
		
		
		protected lanvetor.rambo.clanData.ClanHeadhuntingResult _get_result()
		{
			return this._result;
		}
		
		
		protected double? _get_rewardExpireTime()
		{
			return this._rewardExpireTime;
		}
		
		
		protected lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanInfo, lanvetor.rambo.clanData.ClanInfo> _get_rivalClansData()
		{
			return this._rivalClansData;
		}
		
		
		protected string _get_rivalGroupId()
		{
			return this._rivalGroupId;
		}
		
		
		protected lanvetor.DispatchingDictionary<string, bool, bool?> _get_selectableBases()
		{
			return this._selectableBases;
		}
		
		
		protected lanvetor.DispatchingDictionary<string, string, string> _get_standbyBases()
		{
			return this._standbyBases;
		}
		
		
		protected double _get_startTime()
		{
			return this._startTime;
		}
		
		
		/// <summary>
		/// Consumes one segment from path. Returns true when that segment names a field of this
		/// object. Otherwise it pushes the segment back and returns false, so the caller sees path
		/// unchanged. Example: a path with "members" on top and "abc" below forwards a stack
		/// holding only "abc" to members.Dispatch. A path holding only "points" sets _points and
		/// fires pointsChanged.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			unchecked
			{
				// Stack.Pop throws InvalidOperationException on an empty stack, so every call
				// needs at least one segment.
				string field_sub_field = path.Pop();
				// Any segment left below the popped name means the change targets something inside
				// this field rather than replacing it.
				bool field_has_subfield = path.Count > 0;
				{
					string fieldName = field_sub_field;
					if (global::haxe.lang.StringExt.eq(fieldName, "activeBases"))
					{
						if (!field_has_subfield)
						{
							// A whole-field replace builds a new dictionary from value. Handlers
							// attached to the old dictionary instance see no later forwarded
							// changes.
							this._activeBases = new lanvetor.DispatchingDictionary<string, int, int?>(null, null, value);
							// Handlers run after the assignment, so reading the property inside a
							// handler gives the new value.
							if (this.activeBasesChanged != null)
							this.activeBasesChanged(this._activeBases);
						}
						else
						{
							// Forwarded through the property, so the nested dictionary consumes
							// the remaining segments. Its bool result is discarded, and this
							// method returns true either way.
							this.activeBases.Dispatch(path, value);
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "baseCounter"))
					{
						if (!field_has_subfield)
						{
							// A null value clears the field to null; any other value goes through
							// toInt.
							this._baseCounter = (value == null) ? default(int?) : (int?) global::haxe.lang.Runtime.toInt(value);
							if (this.baseCounterChanged != null)
							this.baseCounterChanged(this._baseCounter);
						}
						else
						{
							// Scalars have no sub-fields, so a deeper path throws instead of being
							// ignored or pushed back.
							throw new global::System.Exception(global::haxe.lang.Runtime.concat("Invalid change dispatch: ", ((string) ("baseCounter") )));
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "bases"))
					{
						if (!field_has_subfield)
						{
							// Each incoming value is wrapped as ClanHeadhuntingBaseData by the
							// lambda. A null value is still passed to the constructor rather than
							// stored as null.
							this._bases = new lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingBaseData, lanvetor.rambo.clanData.ClanHeadhuntingBaseData>(null, (v) => new lanvetor.rambo.clanData.ClanHeadhuntingBaseData(v), value);
							if (this.basesChanged != null)
							this.basesChanged(this._bases);
						}
						else
						{
							this.bases.Dispatch(path, value);
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "chests"))
					{
						if (!field_has_subfield)
						{
							// Unlike bases or members, a null value here sets the field to null
							// instead of building a dictionary.
							if (value == null)
							{
								this._chests = null;
							}
							else
							{
								this._chests = new lanvetor.DispatchingDictionary<int, lanvetor.rambo.defData.ClanHeadhuntingChestDef, lanvetor.rambo.defData.ClanHeadhuntingChestDef>(null, (v) => new lanvetor.rambo.defData.ClanHeadhuntingChestDef(v), value);
							}
							
							// Fires even when the new value is null, so handlers must accept null.
							if (this.chestsChanged != null)
							this.chestsChanged(this._chests);
						}
						else
						{
							// When _chests is null, this forwarding throws NullReferenceException.
							this.chests.Dispatch(path, value);
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "emptyMembersOnStart"))
					{
						if (!field_has_subfield)
						{
							// A null value clears the field to null; any other value goes through
							// toBool.
							this._emptyMembersOnStart = (value == null) ? default(bool?) : (bool?) global::haxe.lang.Runtime.toBool(value);
							if (this.emptyMembersOnStartChanged != null)
							this.emptyMembersOnStartChanged(this._emptyMembersOnStart);
						}
						else
						{
							throw new global::System.Exception(global::haxe.lang.Runtime.concat("Invalid change dispatch: ", ((string) ("emptyMembersOnStart") )));
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "endTime"))
					{
						if (!field_has_subfield)
						{
							this._endTime = global::haxe.lang.Runtime.toDouble(((object) (value) ));
							if (this.endTimeChanged != null)
							this.endTimeChanged(this._endTime);
						}
						else
						{
							throw new global::System.Exception(global::haxe.lang.Runtime.concat("Invalid change dispatch: ", ((string) ("endTime") )));
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "lastPointsChangeTime"))
					{
						if (!field_has_subfield)
						{
							this._lastPointsChangeTime = (value == null) ? default(double?) : (double?) global::haxe.lang.Runtime.toDouble(value);
							if (this.lastPointsChangeTimeChanged != null)
							this.lastPointsChangeTimeChanged(this._lastPointsChangeTime);
						}
						else
						{
							throw new global::System.Exception(global::haxe.lang.Runtime.concat("Invalid change dispatch: ", ((string) ("lastPointsChangeTime") )));
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "members"))
					{
						if (!field_has_subfield)
						{
							// Replacing members swaps in a new dictionary, and membersChanged
							// receives it.
							this._members = new lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanHeadhuntingMemberData, lanvetor.rambo.clanData.ClanHeadhuntingMemberData>(null, (v) => new lanvetor.rambo.clanData.ClanHeadhuntingMemberData(v), value);
							if (this.membersChanged != null)
							this.membersChanged(this._members);
						}
						else
						{
							this.members.Dispatch(path, value);
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "points"))
					{
						if (!field_has_subfield)
						{
							// Uses toInt, unlike the constructor, which casts the double read by
							// getField_f.
							this._points = ((int) (global::haxe.lang.Runtime.toInt(((object) (value) ))) );
							if (this.pointsChanged != null)
							this.pointsChanged(this._points);
						}
						else
						{
							throw new global::System.Exception(global::haxe.lang.Runtime.concat("Invalid change dispatch: ", ((string) ("points") )));
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "resetsCounter"))
					{
						if (!field_has_subfield)
						{
							// Same conversion as points, with no null branch.
							this._resetsCounter = ((int) (global::haxe.lang.Runtime.toInt(((object) (value) ))) );
							if (this.resetsCounterChanged != null)
							this.resetsCounterChanged(this._resetsCounter);
						}
						else
						{
							throw new global::System.Exception(global::haxe.lang.Runtime.concat("Invalid change dispatch: ", ((string) ("resetsCounter") )));
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "result"))
					{
						if (!field_has_subfield)
						{
							// A null value stores null instead of building a ClanHeadhuntingResult
							// from null.
							this._result = (value == null) ? null : new lanvetor.rambo.clanData.ClanHeadhuntingResult(value);
							if (this.resultChanged != null)
							this.resultChanged(this._result);
						}
						else
						{
							// Forwards to the current result object; when result is null, this
							// throws NullReferenceException.
							this.result.Dispatch(path, value);
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "rewardExpireTime"))
					{
						if (!field_has_subfield)
						{
							this._rewardExpireTime = (value == null) ? default(double?) : (double?) global::haxe.lang.Runtime.toDouble(value);
							if (this.rewardExpireTimeChanged != null)
							this.rewardExpireTimeChanged(this._rewardExpireTime);
						}
						else
						{
							throw new global::System.Exception(global::haxe.lang.Runtime.concat("Invalid change dispatch: ", ((string) ("rewardExpireTime") )));
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "rivalClansData"))
					{
						if (!field_has_subfield)
						{
							// Same null handling as chests: null clears the field rather than
							// building an empty dictionary.
							if (value == null)
							{
								this._rivalClansData = null;
							}
							else
							{
								this._rivalClansData = new lanvetor.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanInfo, lanvetor.rambo.clanData.ClanInfo>(null, (v) => new lanvetor.rambo.clanData.ClanInfo(v), value);
							}
							
							if (this.rivalClansDataChanged != null)
							this.rivalClansDataChanged(this._rivalClansData);
						}
						else
						{
							// When _rivalClansData is null, this forwarding throws
							// NullReferenceException.
							this.rivalClansData.Dispatch(path, value);
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "rivalGroupId"))
					{
						if (!field_has_subfield)
						{
							// A null value stores null; any other value is stored as its toString
							// form.
							this._rivalGroupId = ((value == null)) ? (( string) (default(string)) ) : (global::haxe.lang.Runtime.toString(((object) (value) )));
							if (this.rivalGroupIdChanged != null)
							this.rivalGroupIdChanged(this._rivalGroupId);
						}
						else
						{
							throw new global::System.Exception(global::haxe.lang.Runtime.concat("Invalid change dispatch: ", ((string) ("rivalGroupId") )));
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "selectableBases"))
					{
						if (!field_has_subfield)
						{
							// Built with no converter, so the plain values from value are kept as
							// they are.
							this._selectableBases = new lanvetor.DispatchingDictionary<string, bool, bool?>(null, null, value);
							if (this.selectableBasesChanged != null)
							this.selectableBasesChanged(this._selectableBases);
						}
						else
						{
							this.selectableBases.Dispatch(path, value);
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "standbyBases"))
					{
						if (!field_has_subfield)
						{
							// Built with no converter, like selectableBases; a null value is still
							// passed to the constructor.
							this._standbyBases = new lanvetor.DispatchingDictionary<string, string, string>(null, null, value);
							if (this.standbyBasesChanged != null)
							this.standbyBasesChanged(this._standbyBases);
						}
						else
						{
							this.standbyBases.Dispatch(path, value);
						}
						
					}
					else if (global::haxe.lang.StringExt.eq(fieldName, "startTime"))
					{
						if (!field_has_subfield)
						{
							this._startTime = global::haxe.lang.Runtime.toDouble(((object) (value) ));
							if (this.startTimeChanged != null)
							this.startTimeChanged(this._startTime);
						}
						else
						{
							throw new global::System.Exception(global::haxe.lang.Runtime.concat("Invalid change dispatch: ", ((string) ("startTime") )));
						}
						
					}
					else
					{
						// An unknown name is restored to the top of path and no event fires, so
						// the caller can try another handler with the same path.
						path.Push(field_sub_field);
						return false;
					}
					
					
				}
				
				// Reached for every recognized field, whether it was replaced or forwarded.
				return true;
			}
			
		}
		
		
	}
}
