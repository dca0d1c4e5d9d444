/*
 * Builds the data of a map's owner from a dynamic object and keeps it current as changes arrive.
 * OwnerData and OwnerData_player read their fields in their constructors. Each Dispatch then pops
 * one key from the path stack. It either replaces the named field and raises its Changed event, or
 * passes the rest of the stack to the child object or DispatchingDictionary below it. An unknown
 * key is pushed back and false is returned. The small Function subclasses are the key and value
 * converters each DispatchingDictionary is built with; some are reused through a lazily set static
 * __hx_current, others are created anew at each use.
 */
using System;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Value converter of each inner clan perk dictionary: turns one dynamic value into an int with
	/// Runtime.toInt.
	/// </summary>
	public class OwnerData_new_711__Fun_8 : Function
	{		public static OwnerData_new_711__Fun_8 __hx_current;
		
		public OwnerData_new_711__Fun_8() : base(1, 1)
		{
			
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// The argument arrives in one of two slots: when the object slot holds
			// Runtime.undefined, the caller passed it in the double slot, which is boxed here so
			// Delegate always gets a single object.
			object v1 = ( ( __fn_dyn1 == Runtime.undefined ) ? (__fn_float1) : ((object) (__fn_dyn1) ) );
			// The int from Delegate is widened back to double because this entry point returns
			// double.
			return ((int)(this.Delegate(v1)) );
		}
		
		
		/// <summary>
		/// Fun_7 wraps this method as the Func&lt;object, int&gt; value converter of each inner
		/// clan perk dictionary.
		/// </summary>
		public int Delegate(object v1)
		{
			unchecked
			{
				return Runtime.toInt(v1);
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Value converter of the outer clanPerksTrees dictionary: builds one inner string-to-int
	/// DispatchingDictionary from each dynamic value.
	/// </summary>
	public class OwnerData_new_711__Fun_7 : Function
	{		public static OwnerData_new_711__Fun_7 __hx_current;
		
		public OwnerData_new_711__Fun_7() : base(1, 0)
		{
			
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// Same two-slot rule as the other converters: Runtime.undefined in the object slot
			// means the value came in as a double.
			object v = ( ( __fn_dyn1 == Runtime.undefined ) ? (__fn_float1) : ((object) (__fn_dyn1) ) );
			return this.Delegate(v);
		}
		
		
		/// <summary>
		/// Gets the shared Fun_9 and Fun_8 instances and wraps their Delegate methods as key and
		/// value converters. It then builds the inner dictionary from v, so keys stay strings and
		/// values become ints.
		/// </summary>
		public DispatchingDictionary<string, int, int?> Delegate(object v)
		{
			OwnerData_new_711__Fun_9 f = default(OwnerData_new_711__Fun_9);
			// Lazy single instance: the first call stores a new Fun_9 in __hx_current, and later
			// calls reuse it instead of creating another.
			if (( OwnerData_new_711__Fun_9.__hx_current != null ))
			{
				f = ((OwnerData_new_711__Fun_9) (OwnerData_new_711__Fun_9.__hx_current) );
			}
			else
			{
				f = new OwnerData_new_711__Fun_9();
				OwnerData_new_711__Fun_9.__hx_current = ((OwnerData_new_711__Fun_9) (f) );
			}
			
			#pragma warning disable 1720, 0169, 0219
			Func<string, string> k2keyForward = new Func<string, string>(((OwnerData_new_711__Fun_9) (f) ).Delegate);
			#pragma warning restore 1720, 0169, 0219
			OwnerData_new_711__Fun_8 f1 = default(OwnerData_new_711__Fun_8);
			// The Fun_8 value converter is cached the same way as Fun_9 above.
			if (( OwnerData_new_711__Fun_8.__hx_current != null ))
			{
				f1 = ((OwnerData_new_711__Fun_8) (OwnerData_new_711__Fun_8.__hx_current) );
			}
			else
			{
				f1 = new OwnerData_new_711__Fun_8();
				OwnerData_new_711__Fun_8.__hx_current = ((OwnerData_new_711__Fun_8) (f1) );
			}
			
			#pragma warning disable 1720, 0169, 0219
			Func<object, int> v1forward = new Func<object, int>(((OwnerData_new_711__Fun_8) (f1) ).Delegate);
			#pragma warning restore 1720, 0169, 0219
			// The converters go first and v last, the same argument order every
			// DispatchingDictionary construction in this document uses.
			return new DispatchingDictionary<string, int, int?>(k2keyForward, v1forward, v);
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Key converter of the heroes dictionary: parses a string key into an int.
	/// </summary>
	public class OwnerData_new_711__Fun_6 : Function
	{		public static OwnerData_new_711__Fun_6 __hx_current;
		
		public OwnerData_new_711__Fun_6() : base(1, 1)
		{
			
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// A key passed in the double slot is turned into its string form first, so it goes
			// through the same parse as a string key.
			string k2 = ( ( __fn_dyn1 == Runtime.undefined ) ? (Runtime.toString(__fn_float1)) : (Runtime.toString(__fn_dyn1)) );
			return ((int)(this.Delegate(k2)) );
		}
		
		
		public int Delegate(string k2)
		{
			unchecked
			{
				// Example: the key "42" becomes 42.
				return Runtime.toInt(Std.parseInt(k2));
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Value converter of the heroes dictionary: wraps each dynamic value in a new Hero.
	/// </summary>
	public class OwnerData_new_711__Fun_5 : Function
	{		public static OwnerData_new_711__Fun_5 __hx_current;
		
		public OwnerData_new_711__Fun_5() : base(1, 0)
		{
			
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v2 = ( ( __fn_dyn1 == Runtime.undefined ) ? (__fn_float1) : ((object) (__fn_dyn1) ) );
			return this.Delegate(v2);
		}
		
		
		/// <summary>
		/// A new Hero is created on every call; no instance is reused.
		/// </summary>
		public Hero Delegate(object v2)
		{
			unchecked
			{
				return new Hero(v2);
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Key converter of the miniGames dictionary: string keys pass through unchanged.
	/// </summary>
	public class OwnerData_new_711__Fun_4 : Function
	{		public static OwnerData_new_711__Fun_4 __hx_current;
		
		public OwnerData_new_711__Fun_4() : base(1, 0)
		{
			
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k3 = ( ( __fn_dyn1 == Runtime.undefined ) ? (Runtime.toString(__fn_float1)) : (Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k3);
		}
		
		
		public string Delegate(string k3)
		{
			unchecked
			{
				return k3;
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Value converter of the miniGames dictionary: builds a MiniGameData from each dynamic value.
	/// </summary>
	public class OwnerData_new_711__Fun_3 : Function
	{		public static OwnerData_new_711__Fun_3 __hx_current;
		
		public OwnerData_new_711__Fun_3() : base(1, 0)
		{
			
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v3 = ( ( __fn_dyn1 == Runtime.undefined ) ? (__fn_float1) : ((object) (__fn_dyn1) ) );
			return this.Delegate(v3);
		}
		
		
		public MiniGameData Delegate(object v3)
		{
			unchecked
			{
				return new MiniGameData(v3);
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Key converter of the levels dictionary: string keys pass through unchanged.
	/// </summary>
	public class OwnerData_new_711__Fun_2 : Function
	{		public static OwnerData_new_711__Fun_2 __hx_current;
		
		public OwnerData_new_711__Fun_2() : base(1, 0)
		{
			
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k4 = ( ( __fn_dyn1 == Runtime.undefined ) ? (Runtime.toString(__fn_float1)) : (Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k4);
		}
		
		
		public string Delegate(string k4)
		{
			unchecked
			{
				return k4;
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Value converter of the levels dictionary: each dynamic value becomes an int through
	/// Runtime.toInt.
	/// </summary>
	public class OwnerData_new_711__Fun_1 : Function
	{		public static OwnerData_new_711__Fun_1 __hx_current;
		
		public OwnerData_new_711__Fun_1() : base(1, 1)
		{
			
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			object v4 = ( ( __fn_dyn1 == Runtime.undefined ) ? (__fn_float1) : ((object) (__fn_dyn1) ) );
			return ((int)(this.Delegate(v4)) );
		}
		
		
		public int Delegate(object v4)
		{
			unchecked
			{
				return Runtime.toInt(v4);
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Key converter of the statues dictionary: string keys pass through unchanged.
	/// </summary>
	public class OwnerData_new_711__Fun_0 : Function
	{		public static OwnerData_new_711__Fun_0 __hx_current;
		
		public OwnerData_new_711__Fun_0() : base(1, 0)
		{
			
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k5 = ( ( __fn_dyn1 == Runtime.undefined ) ? (Runtime.toString(__fn_float1)) : (Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k5);
		}
		
		
		public string Delegate(string k5)
		{
			unchecked
			{
				return k5;
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Value converter of the statues dictionary: builds a new Statue from each dynamic value.
	/// </summary>
	public class OwnerData_new_711__Fun : Function
	{		public static OwnerData_new_711__Fun __hx_current;
		
		public OwnerData_new_711__Fun() : base(1, 0)
		{
			
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v5 = ( ( __fn_dyn1 == Runtime.undefined ) ? (__fn_float1) : ((object) (__fn_dyn1) ) );
			return this.Delegate(v5);
		}
		
		
		public Statue Delegate(object v5)
		{
			unchecked
			{
				return new Statue(v5);
			}
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Player part of the owner data: exp, name, rating and a resources dictionary, each with its
	/// own Changed event.
	/// </summary>
	public class OwnerData_player : IDispatcher
	{
		
		private static System.Collections.Generic.Dictionary<string, int> _hx_fieldOrder;
		
		/// <summary>
		/// exp, name and rating are read only when value has them and stay null otherwise.
		/// resources is read without a hasField check.
		/// </summary>
		public OwnerData_player(object value) : base()
		{
			unchecked
			{
				if (global::haxe.root.Reflect.hasField(value, "exp"))
				{
					this._exp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "name"))
				{
					this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "rating"))
				{
					this._rating = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rating", 998913053, true));
				}
				
				#pragma warning disable 3974, 3984
				// The resource converters come from cached instances: string keys pass through,
				// and values go through Runtime.toInt.
				OwnerData_player_new_711__Fun_0 f = default(OwnerData_player_new_711__Fun_0);
				if (( OwnerData_player_new_711__Fun_0.__hx_current != null ))
				{
					f = ((OwnerData_player_new_711__Fun_0) (OwnerData_player_new_711__Fun_0.__hx_current) );
				}
				else
				{
					f = new OwnerData_player_new_711__Fun_0();
					OwnerData_player_new_711__Fun_0.__hx_current = ((OwnerData_player_new_711__Fun_0) (f) );
				}
				
				global::System.Func<string, string> k2keyForward = new global::System.Func<string, string>(((global::lanvetor.rambo.gameData.OwnerData_player_new_711__Fun_0) (f) ).Delegate);
				#pragma warning restore 3974, 3984
				#pragma warning disable 3974, 3984
				OwnerData_player_new_711__Fun f1 = default(OwnerData_player_new_711__Fun);
				if (( OwnerData_player_new_711__Fun.__hx_current != null ))
				{
					f1 = ((OwnerData_player_new_711__Fun) (OwnerData_player_new_711__Fun.__hx_current) );
				}
				else
				{
					f1 = new OwnerData_player_new_711__Fun();
					OwnerData_player_new_711__Fun.__hx_current = ((OwnerData_player_new_711__Fun) (f1) );
				}
				
				global::System.Func<object, int> v1forward = new global::System.Func<object, int>(((global::lanvetor.rambo.gameData.OwnerData_player_new_711__Fun) (f1) ).Delegate);
				#pragma warning restore 3974, 3984
				this._resources = new global::lanvetor.DispatchingDictionary<string, int, int?>(k2keyForward, v1forward, global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
			}
		}
		
		
		/// <summary>
		/// Each of these events is raised only by Dispatch, after the new value is stored. Neither
		/// the constructor nor a change dispatched inside the resources dictionary raises one.
		/// </summary>
		public event System.Action<global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>> resourcesChanged;
		
		public event System.Action<global::System.Nullable<int>> ratingChanged;
		
		public event System.Action<string> nameChanged;
		
		public event System.Action<global::System.Nullable<int>> expChanged;
		
		/// <summary>
		/// Nullable, so a missing or null-dispatched exp is kept apart from a real zero.
		/// </summary>
		protected global::System.Nullable<int> _exp;
		
		protected string _name;
		
		protected global::System.Nullable<int> _rating;
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _resources;
		
		/// <summary>
		/// Read-only from outside; the backing fields are set only by the constructor and by
		/// Dispatch.
		/// </summary>
		public global::System.Nullable<int> exp
		{
			get
			{
				return this._get_exp();
			}
			
		}
		
		
		public string name
		{
			get
			{
				return this._get_name();
			}
			
		}
		
		
		public global::System.Nullable<int> rating
		{
			get
			{
				return this._get_rating();
			}
			
		}
		
		
		public global::lanvetor.DispatchingDictionary<string, int, int?> resources
		{
			get
			{
				return this._get_resources();
			}
			
		}
		
		
		protected global::System.Nullable<int> _get_exp()
		{
			unchecked
			{
				return this._exp;
			}
		}
		
		
		protected string _get_name()
		{
			unchecked
			{
				return this._name;
			}
		}
		
		
		protected global::System.Nullable<int> _get_rating()
		{
			unchecked
			{
				return this._rating;
			}
		}
		
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_resources()
		{
			unchecked
			{
				return this._resources;
			}
		}
		
		
		#pragma warning disable 3109
		/// <summary>
		/// Pops the top key and handles it here. A path that ends at a field replaces that field
		/// and raises its event. A longer path throws for exp, name and rating, and is passed on
		/// for resources. Example: a stack holding only "rating" with value 7 sets _rating to 7 and
		/// raises ratingChanged with 7.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			unchecked
			{
				string nextKey = path.Pop();
				// True when keys remain below the one just popped, that is, when the path goes
				// deeper than this field.
				bool isLast = path.Count > 0;
				switch (nextKey)
				{
					case "exp":
					{
						#pragma warning disable 3036
						if (!isLast)
						{
							// A null value clears exp to null instead of going through
							// Runtime.toInt.
							this._exp = ( ( value == null ) ? (default(global::System.Nullable<int>)) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ) );
							if (( this.expChanged != null ))
							{
								this.expChanged(this._exp);
							}
						}
						else
						{
							// exp has no children, so a deeper path is rejected with an exception
							// rather than a false result.
							throw new global::System.Exception("Invalid change dispatch: exp");
						}
						
						#pragma warning restore 3036
						break;
					}
					
					
					case "name":
					{
						#pragma warning disable 3036
						if (!isLast)
						{
							// A null value stores a null name; any other value goes through
							// Runtime.toString.
							this._name = ( ( value == null ) ? ((string) (default(string)) ) : (global::haxe.lang.Runtime.toString(value)) );
							if (( this.nameChanged != null ))
							{
								this.nameChanged(this._name);
							}
						}
						else
						{
							// name has no children, so a deeper path throws.
							throw new global::System.Exception("Invalid change dispatch: name");
						}
						
						#pragma warning restore 3036
						break;
					}
					
					
					case "rating":
					{
						#pragma warning disable 3036
						if (!isLast)
						{
							// Same null rule as exp: null clears, anything else becomes an int.
							this._rating = ( ( value == null ) ? (default(global::System.Nullable<int>)) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ) );
							if (( this.ratingChanged != null ))
							{
								this.ratingChanged(this._rating);
							}
						}
						else
						{
							// rating has no children, so a deeper path throws.
							throw new global::System.Exception("Invalid change dispatch: rating");
						}
						
						#pragma warning restore 3036
						break;
					}
					
					
					case "resources":
					{
						#pragma warning disable 3036
						// A path ending at resources replaces the whole dictionary with one built
						// from value. The converters are of the same kind the constructor uses,
						// taken from their own cached instances.
						if (!isLast)
						{
							#pragma warning disable 3974, 3984
							OwnerData_player_Dispatch_711__Fun_0 f = default(OwnerData_player_Dispatch_711__Fun_0);
							if (( OwnerData_player_Dispatch_711__Fun_0.__hx_current != null ))
							{
								f = ((OwnerData_player_Dispatch_711__Fun_0) (OwnerData_player_Dispatch_711__Fun_0.__hx_current) );
							}
							else
							{
								f = new OwnerData_player_Dispatch_711__Fun_0();
								OwnerData_player_Dispatch_711__Fun_0.__hx_current = ((OwnerData_player_Dispatch_711__Fun_0) (f) );
							}
							
							global::System.Func<string, string> k2keyForward = new global::System.Func<string, string>(((global::lanvetor.rambo.gameData.OwnerData_player_Dispatch_711__Fun_0) (f) ).Delegate);
							#pragma warning restore 3974, 3984
							#pragma warning disable 3974, 3984
							OwnerData_player_Dispatch_711__Fun f1 = default(OwnerData_player_Dispatch_711__Fun);
							if (( OwnerData_player_Dispatch_711__Fun.__hx_current != null ))
							{
								f1 = ((OwnerData_player_Dispatch_711__Fun) (OwnerData_player_Dispatch_711__Fun.__hx_current) );
							}
							else
							{
								f1 = new OwnerData_player_Dispatch_711__Fun();
								OwnerData_player_Dispatch_711__Fun.__hx_current = ((OwnerData_player_Dispatch_711__Fun) (f1) );
							}
							
							global::System.Func<object, int> v1forward = new global::System.Func<object, int>(((global::lanvetor.rambo.gameData.OwnerData_player_Dispatch_711__Fun) (f1) ).Delegate);
							#pragma warning restore 3974, 3984
							this._resources = new global::lanvetor.DispatchingDictionary<string, int, int?>(k2keyForward, v1forward, value);
							if (( this.resourcesChanged != null ))
							{
								this.resourcesChanged(this._resources);
							}
						}
						else
						{
							// Example: with "resources" on top of "gold", "resources" was popped
							// above and "gold" is left for the dictionary's Dispatch.
							// resourcesChanged is not raised on this branch.
							this.resources.Dispatch(path, value);
						}
						
						#pragma warning restore 3036
						break;
					}
					
					
					default:
					{
						// An unknown key is pushed back, so the caller sees the stack as it was
						// before this call.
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

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Key converter used when Dispatch rebuilds the player's resources dictionary: keys pass
	/// through unchanged.
	/// </summary>
	public class OwnerData_player_Dispatch_711__Fun_0 : Function
	{		public static OwnerData_player_Dispatch_711__Fun_0 __hx_current;
		
		public OwnerData_player_Dispatch_711__Fun_0() : base(1, 0)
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
	/// Value converter used when Dispatch rebuilds the player's resources dictionary: values go
	/// through Runtime.toInt.
	/// </summary>
	public class OwnerData_player_Dispatch_711__Fun : Function
	{		public static OwnerData_player_Dispatch_711__Fun __hx_current;
		
		public OwnerData_player_Dispatch_711__Fun() : base(1, 1)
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
	/// <summary>
	/// Key converter of the resources dictionary built in the OwnerData_player constructor; keys
	/// pass through unchanged.
	/// </summary>
	public class OwnerData_player_new_711__Fun_0 : Function
	{		public static OwnerData_player_new_711__Fun_0 __hx_current;
		
		public OwnerData_player_new_711__Fun_0() : base(1, 0)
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
	/// Value converter of the resources dictionary built in the OwnerData_player constructor;
	/// values go through Runtime.toInt.
	/// </summary>
	public class OwnerData_player_new_711__Fun : Function
	{		public static OwnerData_player_new_711__Fun __hx_current;
		
		public OwnerData_player_new_711__Fun() : base(1, 1)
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
	/// <summary>
	/// Identity key converter of the inner clan perk dictionaries: string keys pass through unchanged.
	/// </summary>
	public class OwnerData_new_711__Fun_9 : Function
	{		public static OwnerData_new_711__Fun_9 __hx_current;
		
		public OwnerData_new_711__Fun_9() : base(1, 0)
		{
			
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k2 = ( ( __fn_dyn1 == Runtime.undefined ) ? (Runtime.toString(__fn_float1)) : (Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k2);
		}
		
		
		/// <summary>
		/// Fun_7 wraps this method as the k2keyForward converter of each inner clan perk
		/// dictionary.
		/// </summary>
		public string Delegate(string k2)
		{
			return k2;
		}
		
	}
}

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The owner of the map being visited: the parts of that player's state the client shows.
	/// </summary>
	public class OwnerData : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// player and heroes are read without a hasField check. The other five fields are read only
		/// when value has them and otherwise stay null. Heroes keys are parsed to ints by Fun_6.
		/// Clan perk trees form a dictionary of dictionaries whose inner values Fun_7 builds.
		/// </summary>
		public OwnerData(object value)
		{
			this._player = new global::lanvetor.rambo.gameData.OwnerData_player(global::haxe.lang.Runtime.getField(value, "player", 934865761, true));
			// Fresh converter instances are created here, unlike the cached ones used inside Fun_7
			// and OwnerData_player.
			this._heroes = new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Hero, global::lanvetor.rambo.gameData.Hero>(new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_6().Delegate, new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_5().Delegate, global::haxe.lang.Runtime.getField(value, "heroes", 138740456, true));
			if (global::haxe.root.Reflect.hasField(value, "baseSkin"))
			{
				this._baseSkin = new global::lanvetor.rambo.gameData.BaseSkinData(global::haxe.lang.Runtime.getField(value, "baseSkin", 10684206, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanPerksTrees"))
			{
				// Outer keys pass through the lambda unchanged; each outer value becomes an inner
				// string-to-int dictionary through Fun_7.
				this._clanPerksTrees = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>>((k) => k, new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_7().Delegate, global::haxe.lang.Runtime.getField(value, "clanPerksTrees", 1311026886, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "levels"))
			{
				this._levels = new global::lanvetor.DispatchingDictionary<string, int, int?>(new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_2().Delegate, new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_1().Delegate, global::haxe.lang.Runtime.getField(value, "levels", 609205871, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "miniGames"))
			{
				this._miniGames = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MiniGameData, global::lanvetor.rambo.gameData.MiniGameData>(new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_4().Delegate, new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_3().Delegate, global::haxe.lang.Runtime.getField(value, "miniGames", 1108368938, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "statues"))
			{
				this._statues = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.Statue, global::lanvetor.rambo.gameData.Statue>(new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_0().Delegate, new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun().Delegate, global::haxe.lang.Runtime.getField(value, "statues", 913201359, true));
			}
			
		}
		
		/// <summary>
		/// Every Changed event here is raised only when Dispatch replaces the whole field, never
		/// for a change dispatched inside it.
		/// </summary>
		public event global::System.Action<global::lanvetor.rambo.gameData.OwnerData_player> playerChanged;
		public global::lanvetor.rambo.gameData.OwnerData_player player { get { return this._get_player(); } }
		protected global::lanvetor.rambo.gameData.OwnerData_player _get_player() { return this._player; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Hero, global::lanvetor.rambo.gameData.Hero>> heroesChanged;
		public global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Hero, global::lanvetor.rambo.gameData.Hero> heroes { get { return this._get_heroes(); } }
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Hero, global::lanvetor.rambo.gameData.Hero> _get_heroes() { return this._heroes; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.BaseSkinData> baseSkinChanged;
		public global::lanvetor.rambo.gameData.BaseSkinData baseSkin { get { return this._get_baseSkin(); } }
		protected global::lanvetor.rambo.gameData.BaseSkinData _get_baseSkin() { return this._baseSkin; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>>> clanPerksTreesChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>> clanPerksTrees { get { return this._get_clanPerksTrees(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>> _get_clanPerksTrees() { return this._clanPerksTrees; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> levelsChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> levels { get { return this._get_levels(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_levels() { return this._levels; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MiniGameData, global::lanvetor.rambo.gameData.MiniGameData>> miniGamesChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MiniGameData, global::lanvetor.rambo.gameData.MiniGameData> miniGames { get { return this._get_miniGames(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MiniGameData, global::lanvetor.rambo.gameData.MiniGameData> _get_miniGames() { return this._miniGames; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.Statue, global::lanvetor.rambo.gameData.Statue>> statuesChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.Statue, global::lanvetor.rambo.gameData.Statue> statues { get { return this._get_statues(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.Statue, global::lanvetor.rambo.gameData.Statue> _get_statues() { return this._statues; }
		
		/// <summary>
		/// Works like OwnerData_player.Dispatch, but every field here has children. A path ending
		/// at a field replaces it and raises its event; a null value stores null. A longer path
		/// goes to the child's Dispatch. Example: with "player" on top of "exp" and value 5,
		/// "player" is popped, one key remains, and player.Dispatch pops "exp" and sets it to 5.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// True when keys remain below the popped field name.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "player":
				{
					if (!tmp)
					{
						// A whole-value change builds a new OwnerData_player, so handlers that
						// held the old instance keep the stale one.
						this._player = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.OwnerData_player(value) );
						if (this.playerChanged != null)
						{
							this.playerChanged(this._player);
						}
					}
					else
					{
						// This deeper path needs _player to be non-null, which a null whole-value
						// dispatch would undo.
						this.player.Dispatch(path, value);
					}
				}
				break;
				case "heroes":
				{
					if (!tmp)
					{
						// Rebuilt with fresh instances of the same converters as in the
						// constructor, so keys are again parsed to int.
						this._heroes = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Hero, global::lanvetor.rambo.gameData.Hero>(new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_6().Delegate, new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_5().Delegate, value) );
						if (this.heroesChanged != null)
						{
							this.heroesChanged(this._heroes);
						}
					}
					else
					{
						// The remaining keys go to the heroes dictionary, and heroesChanged is not
						// raised.
						this.heroes.Dispatch(path, value);
					}
				}
				break;
				case "baseSkin":
				{
					if (!tmp)
					{
						this._baseSkin = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.BaseSkinData(value) );
						if (this.baseSkinChanged != null)
						{
							this.baseSkinChanged(this._baseSkin);
						}
					}
					else
					{
						// baseSkin may be absent after construction, so a deeper path needs it to
						// have been set by then.
						this.baseSkin.Dispatch(path, value);
					}
				}
				break;
				case "clanPerksTrees":
				{
					if (!tmp)
					{
						// The outer key converter is again the identity lambda, and inner
						// dictionaries are built through Fun_7.
						this._clanPerksTrees = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>>((k) => k, new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_7().Delegate, value) );
						if (this.clanPerksTreesChanged != null)
						{
							this.clanPerksTreesChanged(this._clanPerksTrees);
						}
					}
					else
					{
						// The remaining keys, for example a tree name and then a perk name, are
						// passed to the outer dictionary's Dispatch.
						this.clanPerksTrees.Dispatch(path, value);
					}
				}
				break;
				case "levels":
				{
					if (!tmp)
					{
						this._levels = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>(new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_2().Delegate, new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_1().Delegate, value) );
						if (this.levelsChanged != null)
						{
							this.levelsChanged(this._levels);
						}
					}
					else
					{
						// levels may be absent after construction; a deeper path needs it set.
						this.levels.Dispatch(path, value);
					}
				}
				break;
				case "miniGames":
				{
					if (!tmp)
					{
						this._miniGames = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MiniGameData, global::lanvetor.rambo.gameData.MiniGameData>(new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_4().Delegate, new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_3().Delegate, value) );
						if (this.miniGamesChanged != null)
						{
							this.miniGamesChanged(this._miniGames);
						}
					}
					else
					{
						// miniGames may be absent after construction; a deeper path needs it set.
						this.miniGames.Dispatch(path, value);
					}
				}
				break;
				case "statues":
				{
					if (!tmp)
					{
						this._statues = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.Statue, global::lanvetor.rambo.gameData.Statue>(new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun_0().Delegate, new global::lanvetor.rambo.gameData.OwnerData_new_711__Fun().Delegate, value) );
						if (this.statuesChanged != null)
						{
							this.statuesChanged(this._statues);
						}
					}
					else
					{
						// statues may be absent after construction; a deeper path needs it set.
						this.statues.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					// An unknown key is pushed back, so the stack returns to its state before the
					// call, and false is returned.
					path.Push(field);
					return false;
				}
			}
			
			// Reached only when field matched one of the seven known names.
			return true;
		}
		
		/// <summary>
		/// After construction, _player and _heroes always hold objects; the other five are null
		/// when value lacked them.
		/// </summary>
		protected global::lanvetor.rambo.gameData.OwnerData_player _player;
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Hero, global::lanvetor.rambo.gameData.Hero> _heroes;
		protected global::lanvetor.rambo.gameData.BaseSkinData _baseSkin;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>> _clanPerksTrees;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _levels;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MiniGameData, global::lanvetor.rambo.gameData.MiniGameData> _miniGames;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.Statue, global::lanvetor.rambo.gameData.Statue> _statues;
	}
}
