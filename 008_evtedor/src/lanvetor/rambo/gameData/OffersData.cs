/*
 * Holds offer state read from a dynamic object: cooldowns, a two-level map of current offers, a
 * deep-link offer id, last offer heroes and a starter pack index. The constructor reads each field
 * only when the source has it, so absent fields stay null. Map fields are wrapped in
 * DispatchingDictionary together with small converter function objects: the OffersData_new_711 set
 * is used at construction and the matching OffersData_Dispatch_711 set in Dispatch, with the same
 * behaviour. Dispatch takes one path segment per call. It either replaces a field and raises its
 * Changed event, or passes the rest of the path into a nested dictionary, or rejects deeper paths
 * under scalar fields. Each converter instance is created on first use, cached in its static
 * __hx_current field and shared by all OffersData objects.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Implements IDispatcher so an owner can route a change path into it; when the first segment
	/// names none of the five fields, Dispatch hands the stack back unchanged and returns false.
	/// </summary>
	public  class OffersData : IDispatcher
	{
		
		/// <summary>
		/// value is read through Haxe reflection; every field is optional, so a missing key leaves
		/// its backing field null and its property returns null until a dispatch sets it.
		/// </summary>
		public OffersData(object value)
		{
			unchecked 
			{
				if (global::haxe.root.Reflect.hasField(value, "cooldowns")){
					this._cooldowns = new DispatchingDictionary<string, double, double?>(new global::System.Func<string, string>((OffersData_new_711__Fun_6.__hx_current ?? (OffersData_new_711__Fun_6.__hx_current = new OffersData_new_711__Fun_6())).Delegate), new global::System.Func<object, double>((OffersData_new_711__Fun_5.__hx_current ?? (OffersData_new_711__Fun_5.__hx_current = new OffersData_new_711__Fun_5())).Delegate), global::haxe.lang.Runtime.getField(value, "cooldowns", 1952442984, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "current")){
					// current is two levels deep: the outer key function returns keys unchanged,
					// and the outer value function (Fun_1) turns an outer entry into its own inner
					// dictionary whose values are OfferData objects.
					this._current = new DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>>(new global::System.Func<string, string>((OffersData_new_711__Fun_4.__hx_current ?? (OffersData_new_711__Fun_4.__hx_current = new OffersData_new_711__Fun_4())).Delegate), new global::System.Func<object, DispatchingDictionary<string, OfferData, OfferData>>((OffersData_new_711__Fun_1.__hx_current ?? (OffersData_new_711__Fun_1.__hx_current = new OffersData_new_711__Fun_1())).Delegate), global::haxe.lang.Runtime.getField(value, "current", 1273207865, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "deepLinkOfferId")){
					// Runtime.toString converts whatever the field holds into the stored string.
					this._deepLinkOfferId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "deepLinkOfferId", 289441009, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "lastOfferHeroes")){
					// Keys pass through unchanged and values are converted with Runtime.toString,
					// giving a string-to-string map.
					this._lastOfferHeroes = new DispatchingDictionary<string, string, string>(new global::System.Func<string, string>((OffersData_new_711__Fun_0.__hx_current ?? (OffersData_new_711__Fun_0.__hx_current = new OffersData_new_711__Fun_0())).Delegate), new global::System.Func<object, string>((OffersData_new_711__Fun.__hx_current ?? (OffersData_new_711__Fun.__hx_current = new OffersData_new_711__Fun())).Delegate), global::haxe.lang.Runtime.getField(value, "lastOfferHeroes", 2128091886, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "starterPackIdx")){
					// The Runtime.toInt result is wrapped in int?, so a source without this field
					// leaves null, which stays distinct from index 0.
					this._starterPackIdx = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "starterPackIdx", 1041058133, true))) );
				}
				
			}
		}
		
		#pragma warning disable 109
		/// <summary>
		/// Null until the source carries cooldowns; a leaf dispatch replaces the whole dictionary
		/// instead of editing it.
		/// </summary>
		protected DispatchingDictionary<string, double, double?> _cooldowns;
		#pragma warning restore 109
		/// <summary>
		/// Raised only after a whole-value replacement, including replacement with null; updates
		/// forwarded into the dictionary do not raise it.
		/// </summary>
		public  event global::System.Action<DispatchingDictionary<string, double, double?>> cooldownsChanged;
		
		#pragma warning disable 109
		/// <summary>
		/// Read-only access through _get_cooldowns; Dispatch also uses this property as the target
		/// when the path goes deeper.
		/// </summary>
		public DispatchingDictionary<string, double, double?> cooldowns{
			
			get{
				return this._get_cooldowns();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		/// <summary>
		/// Outer string keys map to inner dictionaries of OfferData; null when the source had no
		/// current field.
		/// </summary>
		protected DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>> _current;
		#pragma warning restore 109
		/// <summary>
		/// Fires with the newly built outer dictionary or null after a whole-value dispatch of
		/// current only.
		/// </summary>
		public  event global::System.Action<DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>>> currentChanged;
		
		#pragma warning disable 109
		public DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>> current{
			
			get{
				return this._get_current();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		/// <summary>
		/// A leaf value: Dispatch can replace it but throws for any path that continues below it.
		/// </summary>
		protected string _deepLinkOfferId;
		#pragma warning restore 109
		public  event global::System.Action<string> deepLinkOfferIdChanged;
		
		#pragma warning disable 109
		public string deepLinkOfferId{
			
			get{
				return this._get_deepLinkOfferId();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		/// <summary>
		/// String-to-string map; null until present in the source or set by dispatch.
		/// </summary>
		protected DispatchingDictionary<string, string, string> _lastOfferHeroes;
		#pragma warning restore 109
		public  event global::System.Action<DispatchingDictionary<string, string, string>> lastOfferHeroesChanged;
		
		#pragma warning disable 109
		public DispatchingDictionary<string, string, string> lastOfferHeroes{
			
			get{
				return this._get_lastOfferHeroes();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		/// <summary>
		/// Nullable so a missing starterPackIdx stays distinguishable from 0; a leaf like
		/// deepLinkOfferId.
		/// </summary>
		protected int? _starterPackIdx;
		#pragma warning restore 109
		public  event global::System.Action<int?> starterPackIdxChanged;
		
		#pragma warning disable 109
		public int? starterPackIdx{
			
			get{
				return this._get_starterPackIdx();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		/// <summary>
		/// Plain read of the backing field; every public property in this class goes through one of
		/// these getters.
		/// </summary>
		protected DispatchingDictionary<string, double, double?> _get_cooldowns()
		{
            return this._cooldowns;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>> _get_current()
		{
            return this._current;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected string _get_deepLinkOfferId()
		{
            return this._deepLinkOfferId;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected DispatchingDictionary<string, string, string> _get_lastOfferHeroes()
		{
            return this._lastOfferHeroes;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected int? _get_starterPackIdx()
		{
            return this._starterPackIdx;
		}
		#pragma warning restore 109
		
		
		/// <summary>
		/// Consumes the top segment of path. When a case handles it, the method returns true and
		/// the segment stays removed. For an unknown segment it pushes the segment back and returns
		/// false, so the caller gets the stack as it was. The stack must hold at least one segment,
		/// because Stack.Pop throws InvalidOperationException on an empty stack.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			unchecked 
			{
				string head = path.Pop();
				// Tested after the pop, so tail means more segments follow. Example: a stack
				// holding cooldowns on top and then someKey leaves Count 1, so tail is true and
				// someKey is forwarded to the dictionary.
				bool tail = path.Count > 0;
				switch (head)
				{
					case "cooldowns":
						if ((! (tail) )) {
							// A null value clears the field instead of building an empty
							// dictionary. Any other value is rebuilt into a fresh dictionary,
							// using the same key and value conversions as the constructor.
							this._cooldowns = ((value == null)?null:new DispatchingDictionary<string, double, double?>(new global::System.Func<string, string>((OffersData_Dispatch_711__Fun_6.__hx_current ?? (OffersData_Dispatch_711__Fun_6.__hx_current = new OffersData_Dispatch_711__Fun_6())).Delegate), new global::System.Func<object, double>((OffersData_Dispatch_711__Fun_5.__hx_current ?? (OffersData_Dispatch_711__Fun_5.__hx_current = new OffersData_Dispatch_711__Fun_5())).Delegate), value));
							// The handler receives the new field, which may be null; with no
							// subscribers nothing runs.
							if ((this.cooldownsChanged != null)) {
								this.cooldownsChanged(this._cooldowns);
							}
							
						}
						else {
							// Forwards the remaining path to the existing dictionary through the
							// property, so cooldowns must already be set. The dictionary's result
							// is ignored, this method still returns true, and cooldownsChanged is
							// not raised.
							this.cooldowns.Dispatch(path, value);
						}
						
						break;
					case "current":
						if ((! (tail) )) {
							// Rebuilds the two-level map the same way as the constructor, using
							// the Dispatch-side converters, whose Delegate methods match the
							// constructor-side ones.
							this._current = ((value == null)?null:new DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>>(new global::System.Func<string, string>((OffersData_Dispatch_711__Fun_4.__hx_current ?? (OffersData_Dispatch_711__Fun_4.__hx_current = new OffersData_Dispatch_711__Fun_4())).Delegate), new global::System.Func<object, DispatchingDictionary<string, OfferData, OfferData>>((OffersData_Dispatch_711__Fun_1.__hx_current ?? (OffersData_Dispatch_711__Fun_1.__hx_current = new OffersData_Dispatch_711__Fun_1())).Delegate), value));
							if ((this.currentChanged != null)) {
								this.currentChanged(this._current);
							}
							
						}
						else {
							// Deeper paths go into the outer dictionary; current must already be
							// non-null, and currentChanged stays silent.
							this.current.Dispatch(path, value);
						}
						
						break;
					case "deepLinkOfferId":
						if ((! (tail) )) {
							// Null stays null; any other value is converted with Runtime.toString.
							this._deepLinkOfferId = ((value == null)?null:global::haxe.lang.Runtime.toString(value));
							if ((this.deepLinkOfferIdChanged != null)) {
								this.deepLinkOfferIdChanged(this._deepLinkOfferId);
							}
							
						}
						else {
							// A string has no children, so a path continuing below deepLinkOfferId
							// throws instead of returning false, and the popped segment is not
							// pushed back.
							throw new global::System.Exception("Invalid change dispatch: deepLinkOfferId");
						}
						
						break;
					case "lastOfferHeroes":
						if ((! (tail) )) {
							this._lastOfferHeroes = ((value == null)?null:new DispatchingDictionary<string, string, string>(new global::System.Func<string, string>((OffersData_Dispatch_711__Fun_0.__hx_current ?? (OffersData_Dispatch_711__Fun_0.__hx_current = new OffersData_Dispatch_711__Fun_0())).Delegate), new global::System.Func<object, string>((OffersData_Dispatch_711__Fun.__hx_current ?? (OffersData_Dispatch_711__Fun.__hx_current = new OffersData_Dispatch_711__Fun())).Delegate), value));
							if ((this.lastOfferHeroesChanged != null)) {
								this.lastOfferHeroesChanged(this._lastOfferHeroes);
							}
							
						}
						else {
							// Forwards into the existing lastOfferHeroes map, which must already
							// be set; lastOfferHeroesChanged is not raised.
							this.lastOfferHeroes.Dispatch(path, value);
						}
						
						break;
					case "starterPackIdx":
						if ((! (tail) )) {
							// Null becomes an empty int? rather than 0; other values go through
							// Runtime.toInt.
							this._starterPackIdx = ((value == null)?default(int?):((int?) (global::haxe.lang.Runtime.toInt(value)) ));
							if ((this.starterPackIdxChanged != null)) {
								this.starterPackIdxChanged(this._starterPackIdx);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: starterPackIdx");
						}
						
						break;
					default:
						// Puts the popped segment back so the stack is left exactly as received
						// whenever false is returned.
						path.Push(head);
						return false;
				}
				
				// Reached by every handled case; the throwing cases never get here.
				return true;
			}
		}
	}
	
	
	/// <summary>
	/// Key function for cooldowns at construction time: returns the string key unchanged.
	/// </summary>
	public class OffersData_new_711__Fun_6 : global::haxe.lang.Function
	{
		
		public OffersData_new_711__Fun_6() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				// When the dynamic argument equals Runtime.undefined, the argument arrived in the
				// double slot, so that number is boxed and converted to a string; otherwise the
				// object argument is converted.
				string k = __fn_dyn1 == global::haxe.lang.Runtime.undefined?global::haxe.lang.Runtime.toString(((object) (__fn_float1) )):global::haxe.lang.Runtime.toString(__fn_dyn1);
				return this.Delegate(k);
			}
		}
		
		
		public string Delegate(string k)
		{
			unchecked 
			{
				return k;
			}
		}
		
		
		#region Function members
		/// <summary>
		/// Created on first use by the ?? expression in the OffersData constructor and reused by
		/// every later construction.
		/// </summary>
		public static new OffersData_new_711__Fun_6 __hx_current;
		#endregion
	}
	
	
	public class OffersData_new_711__Fun_5 : global::haxe.lang.Function
	{
		
		public OffersData_new_711__Fun_5() : base(1, 1){
		}
		
		
		/// <summary>
		/// Overrides the double-returning invoke path, unlike the object-returning one the other
		/// converters override, which matches the double result of Delegate.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				object v = __fn_dyn1 == global::haxe.lang.Runtime.undefined?((object) (__fn_float1) ):__fn_dyn1;
				return this.Delegate(v);
			}
		}
		
		
		public double Delegate(object v)
		{
			unchecked 
			{
				return global::haxe.lang.Runtime.toDouble(v);
			}
		}
		
		
		#region Function members
		public static new OffersData_new_711__Fun_5 __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Key function for the outer level of current; returns keys unchanged.
	/// </summary>
	public class OffersData_new_711__Fun_4 : global::haxe.lang.Function
	{
		
		public OffersData_new_711__Fun_4() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				string k1 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?global::haxe.lang.Runtime.toString(((object) (__fn_float1) )):global::haxe.lang.Runtime.toString(__fn_dyn1);
				return this.Delegate(k1);
			}
		}
		
		
		public string Delegate(string k1)
		{
			unchecked 
			{
				return k1;
			}
		}
		
		
		#region Function members
		public static new OffersData_new_711__Fun_4 __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Key function for each inner dictionary that Fun_1 builds; returns keys unchanged.
	/// </summary>
	public class OffersData_new_711__Fun_3 : global::haxe.lang.Function
	{
		
		public OffersData_new_711__Fun_3() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				string k2 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?global::haxe.lang.Runtime.toString(((object) (__fn_float1) )):global::haxe.lang.Runtime.toString(__fn_dyn1);
				return this.Delegate(k2);
			}
		}
		
		
		public string Delegate(string k2)
		{
			unchecked 
			{
				return k2;
			}
		}
		
		
		#region Function members
		public static new OffersData_new_711__Fun_3 __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Value function for the inner level of current: each raw entry becomes a new OfferData.
	/// </summary>
	public class OffersData_new_711__Fun_2 : global::haxe.lang.Function
	{
		
		public OffersData_new_711__Fun_2() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				object v2 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?((object) (__fn_float1) ):__fn_dyn1;
				return this.Delegate(v2);
			}
		}
		
		
		public OfferData Delegate(object v2)
		{
			unchecked 
			{
				return new OfferData(v2);
			}
		}
		
		
		#region Function members
		public static new OffersData_new_711__Fun_2 __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Value function for the outer level of current: each outer entry becomes its own inner
	/// dictionary.
	/// </summary>
	public class OffersData_new_711__Fun_1 : global::haxe.lang.Function
	{
		
		public OffersData_new_711__Fun_1() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				object v1 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?((object) (__fn_float1) ):__fn_dyn1;
				return this.Delegate(v1);
			}
		}
		
		
		public DispatchingDictionary<string, OfferData, OfferData> Delegate(object v1)
		{
			unchecked 
			{
				// The inner level gets its converters from Fun_3 and Fun_2 of this
				// constructor-side set, which are cached the same way.
				return new DispatchingDictionary<string, OfferData, OfferData>(new global::System.Func<string, string>((OffersData_new_711__Fun_3.__hx_current ?? (OffersData_new_711__Fun_3.__hx_current = new OffersData_new_711__Fun_3())).Delegate), new global::System.Func<object, OfferData>((OffersData_new_711__Fun_2.__hx_current ?? (OffersData_new_711__Fun_2.__hx_current = new OffersData_new_711__Fun_2())).Delegate), v1);
			}
		}
		
		
		#region Function members
		public static new OffersData_new_711__Fun_1 __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Key function for lastOfferHeroes; returns keys unchanged.
	/// </summary>
	public class OffersData_new_711__Fun_0 : global::haxe.lang.Function
	{
		
		public OffersData_new_711__Fun_0() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				string k3 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?global::haxe.lang.Runtime.toString(((object) (__fn_float1) )):global::haxe.lang.Runtime.toString(__fn_dyn1);
				return this.Delegate(k3);
			}
		}
		
		
		public string Delegate(string k3)
		{
			unchecked 
			{
				return k3;
			}
		}
		
		
		#region Function members
		public static new OffersData_new_711__Fun_0 __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Value function for lastOfferHeroes: converts each raw entry with Runtime.toString.
	/// </summary>
	public class OffersData_new_711__Fun : global::haxe.lang.Function
	{
		
		public OffersData_new_711__Fun() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				object v3 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?((object) (__fn_float1) ):__fn_dyn1;
				return this.Delegate(v3);
			}
		}
		
		
		public string Delegate(object v3)
		{
			unchecked 
			{
				return global::haxe.lang.Runtime.toString(v3);
			}
		}
		
		
		#region Function members
		public static new OffersData_new_711__Fun __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Dispatch-side counterpart of OffersData_new_711__Fun: converts a lastOfferHeroes entry with
	/// Runtime.toString.
	/// </summary>
	public class OffersData_Dispatch_711__Fun : global::haxe.lang.Function
	{
		
		public OffersData_Dispatch_711__Fun() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				object v3 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?((object) (__fn_float1) ):__fn_dyn1;
				return this.Delegate(v3);
			}
		}
		
		
		public string Delegate(object v3)
		{
			unchecked 
			{
				return global::haxe.lang.Runtime.toString(v3);
			}
		}
		
		
		#region Function members
		public static new OffersData_Dispatch_711__Fun __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Dispatch-side key function for lastOfferHeroes; returns keys unchanged.
	/// </summary>
	public class OffersData_Dispatch_711__Fun_0 : global::haxe.lang.Function
	{
		
		public OffersData_Dispatch_711__Fun_0() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				string k3 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?global::haxe.lang.Runtime.toString(((object) (__fn_float1) )):global::haxe.lang.Runtime.toString(__fn_dyn1);
				return this.Delegate(k3);
			}
		}
		
		
		public string Delegate(string k3)
		{
			unchecked 
			{
				return k3;
			}
		}
		
		
		#region Function members
		public static new OffersData_Dispatch_711__Fun_0 __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Dispatch-side value function for the outer level of current, building an inner OfferData
	/// dictionary per entry.
	/// </summary>
	public class OffersData_Dispatch_711__Fun_1 : global::haxe.lang.Function
	{
		
		public OffersData_Dispatch_711__Fun_1() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				object v1 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?((object) (__fn_float1) ):__fn_dyn1;
				return this.Delegate(v1);
			}
		}
		
		
		public DispatchingDictionary<string, OfferData, OfferData> Delegate(object v1)
		{
			unchecked 
			{
				// Uses the Dispatch-side Fun_3 and Fun_2, so the constructor and dispatch paths
				// never share converter instances.
				return new DispatchingDictionary<string, OfferData, OfferData>(new global::System.Func<string, string>((OffersData_Dispatch_711__Fun_3.__hx_current ?? (OffersData_Dispatch_711__Fun_3.__hx_current = new OffersData_Dispatch_711__Fun_3())).Delegate), new global::System.Func<object, OfferData>((OffersData_Dispatch_711__Fun_2.__hx_current ?? (OffersData_Dispatch_711__Fun_2.__hx_current = new OffersData_Dispatch_711__Fun_2())).Delegate), v1);
			}
		}
		
		
		#region Function members
		public static new OffersData_Dispatch_711__Fun_1 __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Dispatch-side builder of one OfferData per inner entry of current.
	/// </summary>
	public class OffersData_Dispatch_711__Fun_2 : global::haxe.lang.Function
	{
		
		public OffersData_Dispatch_711__Fun_2() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				object v2 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?((object) (__fn_float1) ):__fn_dyn1;
				return this.Delegate(v2);
			}
		}
		
		
		public OfferData Delegate(object v2)
		{
			unchecked 
			{
				return new OfferData(v2);
			}
		}
		
		
		#region Function members
		public static new OffersData_Dispatch_711__Fun_2 __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Dispatch-side key function for inner current dictionaries; returns keys unchanged.
	/// </summary>
	public class OffersData_Dispatch_711__Fun_3 : global::haxe.lang.Function
	{
		
		public OffersData_Dispatch_711__Fun_3() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				string k2 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?global::haxe.lang.Runtime.toString(((object) (__fn_float1) )):global::haxe.lang.Runtime.toString(__fn_dyn1);
				return this.Delegate(k2);
			}
		}
		
		
		public string Delegate(string k2)
		{
			unchecked 
			{
				return k2;
			}
		}
		
		
		#region Function members
		public static new OffersData_Dispatch_711__Fun_3 __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Dispatch-side key function for the outer level of current.
	/// </summary>
	public class OffersData_Dispatch_711__Fun_4 : global::haxe.lang.Function
	{
		
		public OffersData_Dispatch_711__Fun_4() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				string k1 = __fn_dyn1 == global::haxe.lang.Runtime.undefined?global::haxe.lang.Runtime.toString(((object) (__fn_float1) )):global::haxe.lang.Runtime.toString(__fn_dyn1);
				return this.Delegate(k1);
			}
		}
		
		
		public string Delegate(string k1)
		{
			unchecked 
			{
				return k1;
			}
		}
		
		
		#region Function members
		public static new OffersData_Dispatch_711__Fun_4 __hx_current;
		#endregion
	}
	
	
	public class OffersData_Dispatch_711__Fun_5 : global::haxe.lang.Function
	{
		
		public OffersData_Dispatch_711__Fun_5() : base(1, 1){
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				object v = __fn_dyn1 == global::haxe.lang.Runtime.undefined?((object) (__fn_float1) ):__fn_dyn1;
				return this.Delegate(v);
			}
		}
		
		
		public double Delegate(object v)
		{
			unchecked 
			{
				return global::haxe.lang.Runtime.toDouble(v);
			}
		}
		
		
		#region Function members
		public static new OffersData_Dispatch_711__Fun_5 __hx_current;
		#endregion
	}
	
	
	/// <summary>
	/// Dispatch-side key function for cooldowns; returns keys unchanged.
	/// </summary>
	public class OffersData_Dispatch_711__Fun_6 : global::haxe.lang.Function
	{
		
		public OffersData_Dispatch_711__Fun_6() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked 
			{
				string k = __fn_dyn1 == global::haxe.lang.Runtime.undefined?global::haxe.lang.Runtime.toString(((object) (__fn_float1) )):global::haxe.lang.Runtime.toString(__fn_dyn1);
				return this.Delegate(k);
			}
		}
		
		
		public string Delegate(string k)
		{
			unchecked 
			{
				return k;
			}
		}
		
		
		#region Function members
		public static new OffersData_Dispatch_711__Fun_6 __hx_current;
		#endregion
	}
}
