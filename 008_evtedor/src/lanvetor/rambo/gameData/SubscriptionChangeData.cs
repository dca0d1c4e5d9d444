/*
 * Holds one subscription change: an active flag, a time value and a nested data child. They are
 * read from a raw object and kept current by path-based messages. Dispatch replaces a field and
 * raises its Changed event. Only data accepts a longer path, which goes on to
 * SubscriptionChangeData_data.Dispatch.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	/** <summary>
	Код сгенерирован автоматически. Кодом можно поделиться
	</summary> */
	public class SubscriptionChangeData : global::lanvetor.rambo.gameData.IDispatcher {
		
		/// <summary>
		/// All three fields are read without presence tests. data is always constructed, and time
		/// is read with getField_f as a double.
		/// </summary>
		public SubscriptionChangeData(object @value){
			unchecked {
				this._active = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(@value, "active", 373703110, true));
				this._data = new global::lanvetor.rambo.gameData.SubscriptionChangeData_data(global::haxe.lang.Runtime.getField(@value, "data", 1113806378, true));
				this._time = global::haxe.lang.Runtime.getField_f(@value, "time", 1291635725, true);
			}
		}
		#pragma warning restore 105
		
		
		public event global::System.Action<double> timeChanged;
		public event global::System.Action<global::lanvetor.rambo.gameData.SubscriptionChangeData_data> dataChanged;
		public event global::System.Action<bool> activeChanged;
		
		
		protected double _time;
		public double time {
			get { return this._get_time(); }
		}
		
		
		protected global::lanvetor.rambo.gameData.SubscriptionChangeData_data _data;
		public global::lanvetor.rambo.gameData.SubscriptionChangeData_data data {
			get { return this._get_data(); }
		}
		
		
		protected bool _active;
		public bool active {
			get { return this._get_active(); }
		}
		
		
		/// <summary>
		/// Pops one name. If it is data and more names are left, the rest of the path goes to the
		/// current _data. active and time throw on deeper paths. Unknown names are pushed back and
		/// false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object @value) {
			unchecked {
				string id = path.Pop();
				bool _tmp = path.Count > 0;
				switch (id) {
					case "active":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: active");
						} else {
							this._active = global::haxe.lang.Runtime.toBool(@value);
							if (( this.activeChanged != default(global::System.Action<bool>) )) {
								unchecked {
									this.activeChanged(this._active);
								}
							}
							
						}
						
					}
					break;
					
					
					case "data":{
						if (_tmp) {
							this.data.Dispatch(path, @value);
						} else {
							// There is no null branch: a null value is still handed to the
							// SubscriptionChangeData_data constructor, unlike the optional
							// children in the other records.
							this._data = new global::lanvetor.rambo.gameData.SubscriptionChangeData_data(@value);
							if (( this.dataChanged != default(global::System.Action<global::lanvetor.rambo.gameData.SubscriptionChangeData_data>) )) {
								unchecked {
									this.dataChanged(this._data);
								}
							}
							
						}
						
					}
					break;
					
					
					case "time":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: time");
						} else {
							this._time = global::haxe.lang.Runtime.toDouble(@value);
							if (( this.timeChanged != default(global::System.Action<double>) )) {
								unchecked {
									this.timeChanged(this._time);
								}
							}
							
						}
						
					}
					break;
					
					
					default:{
						path.Push(id);
						 return false;
					}
					
				}
				
				return true;
			}
		}
		
		
		protected bool _get_active() {
			unchecked {
				return this._active;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.SubscriptionChangeData_data _get_data() {
			unchecked {
				return this._data;
			}
		}
		
		
		protected double _get_time() {
			unchecked {
				return this._time;
			}
		}
		
	}
}
