/*
 * Holds a piggy bank's state: a double lastResetTime, a nullable openedLocksCount, a resources
 * dictionary of ints and a nullable wasOpened flag. The constructor reads lastResetTime and
 * resources without a hasField check and reads the other two only when present. Dispatch pops one
 * key from the path stack. A path ending at a field replaces it and raises the matching Changed
 * event. A longer path throws for the three scalar fields and is passed into the resources
 * dictionary for resources, and an unknown key is pushed back with false returned. Four small
 * Function classes serve as the dictionary's key converter (identity) and value converter
 * (Runtime.toInt), each reused through a lazily set static __hx_current.
 */
using System;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Key converter used when Dispatch rebuilds resources: string keys pass through unchanged.
	/// </summary>
	public class PiggyBankData_Dispatch_711__Fun_0 : Function
	{		public static PiggyBankData_Dispatch_711__Fun_0 __hx_current;
		
		public PiggyBankData_Dispatch_711__Fun_0() : base(1, 0)
		{
			
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// A key in the double slot, marked by Runtime.undefined in the object slot, is turned
			// into a string first.
			string k = ( ( __fn_dyn1 == Runtime.undefined ) ? (Runtime.toString(__fn_float1)) : (Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k)
		{
			unchecked
			{
				return k;
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Value converter used when Dispatch rebuilds resources: each value goes through
	/// Runtime.toInt.
	/// </summary>
	public class PiggyBankData_Dispatch_711__Fun : Function
	{		public static PiggyBankData_Dispatch_711__Fun __hx_current;
		
		public PiggyBankData_Dispatch_711__Fun() : base(1, 1)
		{
			
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			object v = ( ( __fn_dyn1 == Runtime.undefined ) ? (__fn_float1) : ((object) (__fn_dyn1) ) );
			// The int is widened back to double because this entry point returns double.
			return ((int)(this.Delegate(v)) );
		}
		
		
		public int Delegate(object v)
		{
			unchecked
			{
				return Runtime.toInt(v);
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Key converter of the resources dictionary built in the constructor: keys pass through
	/// unchanged.
	/// </summary>
	public class PiggyBankData_new_711__Fun_0 : Function
	{		public static PiggyBankData_new_711__Fun_0 __hx_current;
		
		public PiggyBankData_new_711__Fun_0() : base(1, 0)
		{
			
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k = ( ( __fn_dyn1 == Runtime.undefined ) ? (Runtime.toString(__fn_float1)) : (Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k)
		{
			unchecked
			{
				return k;
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Value converter of the resources dictionary built in the constructor: each value goes
	/// through Runtime.toInt.
	/// </summary>
	public class PiggyBankData_new_711__Fun : Function
	{		public static PiggyBankData_new_711__Fun __hx_current;
		
		public PiggyBankData_new_711__Fun() : base(1, 1)
		{
			
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			object v = ( ( __fn_dyn1 == Runtime.undefined ) ? (__fn_float1) : ((object) (__fn_dyn1) ) );
			return ((int)(this.Delegate(v)) );
		}
		
		
		public int Delegate(object v)
		{
			unchecked
			{
				return Runtime.toInt(v);
			}
		}
		
	}
}
namespace lanvetor.rambo.gameData
{
	public class PiggyBankData : IDispatcher
	{
		
		private static System.Collections.Generic.Dictionary<string, int> _hx_fieldOrder;
		
		/// <summary>
		/// Field order matters only for the converters: each cached instance is fetched before the
		/// dictionary that needs it is built.
		/// </summary>
		public PiggyBankData(object value) : base()
		{
			unchecked
			{
				// Read with getField_f, which yields a double directly; unlike openedLocksCount
				// and wasOpened there is no hasField check.
				this._lastResetTime = global::haxe.lang.Runtime.getField_f(value, "lastResetTime", 287420486, true);
				if (global::haxe.root.Reflect.hasField(value, "openedLocksCount"))
				{
					// Stays null when value has no openedLocksCount.
					this._openedLocksCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "openedLocksCount", 2144716176, true));
				}
				
				#pragma warning disable 3974, 3984
				PiggyBankData_new_711__Fun_0 f = default(PiggyBankData_new_711__Fun_0);
				// Lazy single instance: the first construction stores it in __hx_current, and
				// later ones reuse it.
				if (( PiggyBankData_new_711__Fun_0.__hx_current != null ))
				{
					f = ((PiggyBankData_new_711__Fun_0) (PiggyBankData_new_711__Fun_0.__hx_current) );
				}
				else
				{
					f = new PiggyBankData_new_711__Fun_0();
					PiggyBankData_new_711__Fun_0.__hx_current = ((PiggyBankData_new_711__Fun_0) (f) );
				}
				
				global::System.Func<string, string> k2keyForward = new global::System.Func<string, string>(((global::lanvetor.rambo.gameData.PiggyBankData_new_711__Fun_0) (f) ).Delegate);
				#pragma warning restore 3974, 3984
				#pragma warning disable 3974, 3984
				PiggyBankData_new_711__Fun f1 = default(PiggyBankData_new_711__Fun);
				if (( PiggyBankData_new_711__Fun.__hx_current != null ))
				{
					f1 = ((PiggyBankData_new_711__Fun) (PiggyBankData_new_711__Fun.__hx_current) );
				}
				else
				{
					f1 = new PiggyBankData_new_711__Fun();
					PiggyBankData_new_711__Fun.__hx_current = ((PiggyBankData_new_711__Fun) (f1) );
				}
				
				global::System.Func<object, int> v1forward = new global::System.Func<object, int>(((global::lanvetor.rambo.gameData.PiggyBankData_new_711__Fun) (f1) ).Delegate);
				#pragma warning restore 3974, 3984
				// Built from the resources field of value with identity keys and int values.
				this._resources = new global::lanvetor.DispatchingDictionary<string, int, int?>(k2keyForward, v1forward, global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
				if (global::haxe.root.Reflect.hasField(value, "wasOpened"))
				{
					// Stays null when value has no wasOpened; otherwise Runtime.toBool converts
					// it.
					this._wasOpened = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "wasOpened", 1050819762, true));
				}
				
			}
		}
		
		
		/// <summary>
		/// These events are raised only by Dispatch, after the new value is stored.
		/// </summary>
		public event System.Action<global::System.Nullable<bool>> wasOpenedChanged;
		
		public event System.Action<global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>> resourcesChanged;
		
		public event System.Action<global::System.Nullable<int>> openedLocksCountChanged;
		
		public event System.Action<double> lastResetTimeChanged;
		
		/// <summary>
		/// A plain double rather than a nullable, so it cannot hold null.
		/// </summary>
		protected double _lastResetTime;
		
		protected global::System.Nullable<int> _openedLocksCount;
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _resources;
		
		protected global::System.Nullable<bool> _wasOpened;
		
		public global::System.Nullable<bool> wasOpened
		{
			get
			{
				return this._get_wasOpened();
			}
			
		}
		
		
		public global::lanvetor.DispatchingDictionary<string, int, int?> resources
		{
			get
			{
				return this._get_resources();
			}
			
		}
		
		
		public global::System.Nullable<int> openedLocksCount
		{
			get
			{
				return this._get_openedLocksCount();
			}
			
		}
		
		
		/// <summary>
		/// Read-only from outside; the backing fields change only through the constructor and
		/// Dispatch.
		/// </summary>
		public double lastResetTime
		{
			get
			{
				return this._get_lastResetTime();
			}
			
		}
		
		
		protected double _get_lastResetTime()
		{
			unchecked
			{
				return this._lastResetTime;
			}
		}
		
		
		protected global::System.Nullable<int> _get_openedLocksCount()
		{
			unchecked
			{
				return this._openedLocksCount;
			}
		}
		
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_resources()
		{
			unchecked
			{
				return this._resources;
			}
		}
		
		
		protected global::System.Nullable<bool> _get_wasOpened()
		{
			unchecked
			{
				return this._wasOpened;
			}
		}
		
		
		#pragma warning disable 3109
		/// <summary>
		/// Pops the top key. A path ending at a field replaces it and raises its event, and a
		/// longer path throws for the scalar fields. Example: a stack holding only
		/// "openedLocksCount" with value 3 sets _openedLocksCount to 3 and raises
		/// openedLocksCountChanged with 3.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			unchecked
			{
				string nextKey = path.Pop();
				// True when keys remain below the popped one.
				bool isLast = path.Count > 0;
				switch (nextKey)
				{
					case "lastResetTime":
					{
						#pragma warning disable 3036
						if (!isLast)
						{
							this._lastResetTime = global::haxe.lang.Runtime.toDouble(value);
							if (( this.lastResetTimeChanged != null ))
							{
								this.lastResetTimeChanged(this._lastResetTime);
							}
						}
						else
						{
							// lastResetTime has no children, so a deeper path throws.
							throw new global::System.Exception("Invalid change dispatch: lastResetTime");
						}
						
						#pragma warning restore 3036
						break;
					}
					
					
					case "openedLocksCount":
					{
						#pragma warning disable 3036
						if (!isLast)
						{
							// A null value clears the count to null instead of converting it.
							this._openedLocksCount = ( ( value == null ) ? (default(global::System.Nullable<int>)) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ) );
							if (( this.openedLocksCountChanged != null ))
							{
								this.openedLocksCountChanged(this._openedLocksCount);
							}
						}
						else
						{
							// openedLocksCount has no children, so a deeper path throws.
							throw new global::System.Exception("Invalid change dispatch: openedLocksCount");
						}
						
						#pragma warning restore 3036
						break;
					}
					
					
					case "resources":
					{
						#pragma warning disable 3036
						// A path ending at resources replaces the whole dictionary with one built
						// from value, using the Dispatch-side cached converters.
						if (!isLast)
						{
							#pragma warning disable 3974, 3984
							PiggyBankData_Dispatch_711__Fun_0 f = default(PiggyBankData_Dispatch_711__Fun_0);
							if (( PiggyBankData_Dispatch_711__Fun_0.__hx_current != null ))
							{
								f = ((PiggyBankData_Dispatch_711__Fun_0) (PiggyBankData_Dispatch_711__Fun_0.__hx_current) );
							}
							else
							{
								f = new PiggyBankData_Dispatch_711__Fun_0();
								PiggyBankData_Dispatch_711__Fun_0.__hx_current = ((PiggyBankData_Dispatch_711__Fun_0) (f) );
							}
							
							global::System.Func<string, string> k2keyForward = new global::System.Func<string, string>(((global::lanvetor.rambo.gameData.PiggyBankData_Dispatch_711__Fun_0) (f) ).Delegate);
							#pragma warning restore 3974, 3984
							#pragma warning disable 3974, 3984
							PiggyBankData_Dispatch_711__Fun f1 = default(PiggyBankData_Dispatch_711__Fun);
							if (( PiggyBankData_Dispatch_711__Fun.__hx_current != null ))
							{
								f1 = ((PiggyBankData_Dispatch_711__Fun) (PiggyBankData_Dispatch_711__Fun.__hx_current) );
							}
							else
							{
								f1 = new PiggyBankData_Dispatch_711__Fun();
								PiggyBankData_Dispatch_711__Fun.__hx_current = ((PiggyBankData_Dispatch_711__Fun) (f1) );
							}
							
							global::System.Func<object, int> v1forward = new global::System.Func<object, int>(((global::lanvetor.rambo.gameData.PiggyBankData_Dispatch_711__Fun) (f1) ).Delegate);
							#pragma warning restore 3974, 3984
							this._resources = new global::lanvetor.DispatchingDictionary<string, int, int?>(k2keyForward, v1forward, value);
							if (( this.resourcesChanged != null ))
							{
								this.resourcesChanged(this._resources);
							}
						}
						else
						{
							// The remaining keys go to the dictionary's Dispatch; resourcesChanged
							// is not raised on this branch.
							this.resources.Dispatch(path, value);
						}
						
						#pragma warning restore 3036
						break;
					}
					
					
					case "wasOpened":
					{
						#pragma warning disable 3036
						if (!isLast)
						{
							// A null value clears the flag to null; any other value goes through
							// Runtime.toBool.
							this._wasOpened = ( ( value == null ) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) ) );
							if (( this.wasOpenedChanged != null ))
							{
								this.wasOpenedChanged(this._wasOpened);
							}
						}
						else
						{
							// wasOpened has no children, so a deeper path throws.
							throw new global::System.Exception("Invalid change dispatch: wasOpened");
						}
						
						#pragma warning restore 3036
						break;
					}
					
					
					default:
					{
						// An unknown key is pushed back so the caller gets the stack as it was
						// before the call.
						path.Push(nextKey);
						return false;
					}
					
				}
				
				// Reached only after nextKey matched one of the four fields.
				return true;
			}
		}
		#pragma warning restore 3109
		
	}
}
