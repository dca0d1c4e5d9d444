using System;
using System.Collections.Generic;
using haxe.root;


namespace lanvetor
{
	/// <summary>
	/// Dictionary that applies path-based updates and raises change events. Stored values V are
	/// cast to the event type VD through object, so V must be castable to VD.
	/// </summary>
	public class DispatchingDictionary<K, V, VD> : global::System.Collections.Generic.Dictionary<K, V>, global::lanvetor.rambo.gameData.IDispatcher
	{
		
		/// <summary>
		/// The form the player data uses: the converter of the values (null keeps plain numbers, flags
		/// and strings as they are) and, for nested dictionaries, the converter the first one uses for
		/// the level below. The dictionary starts empty.
		/// </summary>
		public DispatchingDictionary(global::System.Func<object, V> convertValue, object innerConvert = null) : this(null, convertValue, null)
		{
		}
		
		
		/// <summary>
		/// A null converter stands for the plain one: keys are parsed as ints for int keys, values are
		/// converted to the value type.
		/// </summary>
		public DispatchingDictionary(global::System.Func<string, K> convertKey,global::System.Func<object, V> convertValue, object src) : base()
		{
			this.convertKey = convertKey ?? ((k) => ( (typeof(K) == typeof(int)) ? ((K) (object) global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k))) : ((K) (object) k) ));
			this.convertValue = convertValue ?? ((v) => ( (typeof(V) == typeof(int)) ? ((V) (object) global::haxe.lang.Runtime.toInt(v)) : ( (typeof(V) == typeof(double)) ? ((V) (object) global::haxe.lang.Runtime.toDouble(v)) : ( (typeof(V) == typeof(bool)) ? ((V) (object) global::haxe.lang.Runtime.toBool(v)) : ( (typeof(V) == typeof(string)) ? ((V) (object) global::haxe.lang.Runtime.toString(v)) : ((V) v) ) ) ) ));
			convertKey = this.convertKey;
			convertValue = this.convertValue;
			int _g = 0;
			// Every field of src becomes an entry, with its name and value passed through the
			// converters.
			global::haxe.root.Array _g1 = ((global::haxe.root.Array) (global::haxe.root.Reflect.fields(src)) );
			while (( _g < _g1.length ))
			{
				string field = global::haxe.lang.Runtime.toString(_g1.__get(_g));
				 ++ _g;
				this[convertKey(field)] = convertValue(global::haxe.root.Reflect.field(src, field));
			}
			
		}
		
		
		public event global::System.Action<K,VD,VD> ItemChangedWithValues;
		
		
		public event global::System.Action<K,VD> ItemChanged;
		
		
		/// <summary>
		/// The top of path is the key at this level. With "a" on top and "b" below, "a" is popped
		/// and "b" is handed to that child. Always returns true.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path,object value)
		{
			string key = path.Pop();
			if (( path.Count > 0 ))
			{
				// A deeper path requires the existing child to implement IDispatcher. A missing
				// key throws instead of creating the child.
				return ((global::lanvetor.rambo.gameData.IDispatcher) ((object) (this[convertKey(key)]) )).Dispatch(path, value);
			}
			
			K typedKey = convertKey(key);
			// A null value removes the key. Events still fire if the key was absent, with a
			// default old value.
			if (( value == default(object) ))
			{
				V removedValue = ( (this.ContainsKey(typedKey)) ? (this[typedKey]) : (default(V)) );
				this.Remove(typedKey);
				if (( this.ItemChanged != default(global::System.Action<K,VD>) )){
					this.ItemChanged(typedKey, default(VD));
				}
				
				if (( this.ItemChangedWithValues != default(global::System.Action<K,VD,VD>) )){
					this.ItemChangedWithValues(typedKey, (VD) (object) removedValue, default(VD));
				}
				
			}
			else
			{
				V newValue = convertValue(value);
				V oldValue = ( (this.ContainsKey(typedKey)) ? (this[typedKey]) : (default(V)) );
				this[typedKey] = newValue;
				// ItemChanged always fires before ItemChangedWithValues, and both fire after the
				// dictionary is updated.
				if (( this.ItemChanged != default(global::System.Action<K,VD>) )){
					this.ItemChanged(typedKey, (VD) (object) newValue);
				}
				
				if (( this.ItemChangedWithValues != default(global::System.Action<K,VD,VD>) )){
					this.ItemChangedWithValues(typedKey, (VD) (object) oldValue, (VD) (object) newValue);
				}
				
			}
			
			return true;
		}
		
		
		protected global::System.Func<string, K> convertKey;
		
		
		protected global::System.Func<object, V> convertValue;
		
	}
	
	
}
