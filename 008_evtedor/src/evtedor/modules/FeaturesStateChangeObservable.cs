/*
 * Fans one onFeaturesChanged call out to every registered listener, in the order they were added.
 * The class is itself an IFeatureStateChangeListener, so an observable can be added to another
 * observable and forward notifications along.
 */
using haxe.lang;
using System;

namespace evtedor.modules {
	public class FeaturesStateChangeObservable : haxe.lang.HxObject, haxe.lang.IHxObject, global::evtedor.modules.activated.IFeatureStateChangeListener {
		public FeaturesStateChangeObservable(haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// Starts with an empty listener list, so notifying before any addListener call does
		/// nothing.
		/// </summary>
		public FeaturesStateChangeObservable() {
			unchecked {
				#line 6 "src/rambo/modules/FeaturesStateChangeObservable.hx"
				global::evtedor.modules.FeaturesStateChangeObservable.__hx_ctor_rambo_modules_FeaturesStateChangeObservable(this);
			}
			#line 6 "src/rambo/modules/FeaturesStateChangeObservable.hx"
			 
		}
		
		
		protected static void __hx_ctor_rambo_modules_FeaturesStateChangeObservable(FeaturesStateChangeObservable __hx_this) {
			unchecked {
				#line 7 "src/rambo/modules/FeaturesStateChangeObservable.hx"
				__hx_this.listeners = new global::haxe.root.Array(new object[]{});
			}
		}
		
		
		/// <summary>
		/// Listeners in the order they were added. No member here removes entries.
		/// </summary>
		public global::haxe.root.Array listeners;
		
		/// <summary>
		/// Loops by index and rereads length on each pass, so a listener added during notification
		/// is also called in the same pass. An exception from one listener stops the listeners
		/// after it.
		/// </summary>
		public virtual void onFeaturesChanged(double time) {
			unchecked {
				#line 11 "src/rambo/modules/FeaturesStateChangeObservable.hx"
				int _g = 0;
				#line 12 "src/rambo/modules/FeaturesStateChangeObservable.hx"
				global::haxe.root.Array _g1 = this.listeners;
				#line 11 "src/rambo/modules/FeaturesStateChangeObservable.hx"
				while (( _g < _g1.length )) {
					#line 11 "src/rambo/modules/FeaturesStateChangeObservable.hx"
					global::evtedor.modules.activated.IFeatureStateChangeListener listener = ((global::evtedor.modules.activated.IFeatureStateChangeListener) (_g1.__get(_g)) );
					#line 11 "src/rambo/modules/FeaturesStateChangeObservable.hx"
					++_g;
					#line 13 "src/rambo/modules/FeaturesStateChangeObservable.hx"
					listener.onFeaturesChanged(time);
				}
			}
		}
		
		
		/// <summary>
		/// No duplicate check is made, so adding the same listener twice makes it receive each
		/// notification twice.
		/// </summary>
		public virtual void addListener(global::evtedor.modules.activated.IFeatureStateChangeListener listener) {
			unchecked {
				#line 16 "src/rambo/modules/FeaturesStateChangeObservable.hx"
				this.listeners.push(listener);
			}
		}
		
		
		/// <summary>
		/// Only listeners is settable by hash here; other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1938711935:
					{
						this.listeners = ((global::haxe.root.Array) (value) );
						#line 7 "src/rambo/modules/FeaturesStateChangeObservable.hx"
						return value;
					}
					
					
					default:
					{
						#line 6 "src/rambo/modules/FeaturesStateChangeObservable.hx"
						return base.__hx_setField(@field, hash, value, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Method hashes return Closures bound to this instance; the listeners hash returns the
		/// live array, not a copy.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 773617432:
					{
						#line 11 "src/rambo/modules/FeaturesStateChangeObservable.hx"
						return new global::haxe.lang.Closure(this, "onFeaturesChanged", 773617432);
					}
					
					
					case 1770928053:
					{
						#line 16 "src/rambo/modules/FeaturesStateChangeObservable.hx"
						return new global::haxe.lang.Closure(this, "addListener", 1770928053);
					}
					
					
					case 1938711935:
					{
						#line 7 "src/rambo/modules/FeaturesStateChangeObservable.hx"
						return this.listeners;
					}
					
					
					default:
					{
						#line 6 "src/rambo/modules/FeaturesStateChangeObservable.hx"
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Dynamic calls convert the argument to double for onFeaturesChanged and cast it to the
		/// listener interface for addListener. Both return null.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 773617432:
					{
						this.onFeaturesChanged(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						#line 11 "src/rambo/modules/FeaturesStateChangeObservable.hx"
						break;
					}
					
					
					case 1770928053:
					{
						this.addListener(((global::evtedor.modules.activated.IFeatureStateChangeListener) (dynargs[0]) ));
						#line 16 "src/rambo/modules/FeaturesStateChangeObservable.hx"
						break;
					}
					
					
					default:
					{
						#line 6 "src/rambo/modules/FeaturesStateChangeObservable.hx"
						return base.__hx_invokeField(@field, hash, dynargs);
					}
					
				}
				#line 16 "src/rambo/modules/FeaturesStateChangeObservable.hx"
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Adds listeners before the base class's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			unchecked {
				#line 6 "src/rambo/modules/FeaturesStateChangeObservable.hx"
				{
					#line 6 "src/rambo/modules/FeaturesStateChangeObservable.hx"
					baseArr.push("listeners");
				}
				
				
				#line 6 "src/rambo/modules/FeaturesStateChangeObservable.hx"
				{
					#line 6 "src/rambo/modules/FeaturesStateChangeObservable.hx"
					base.__hx_getFields(baseArr);
				}
				
			}
		}
	}
}
