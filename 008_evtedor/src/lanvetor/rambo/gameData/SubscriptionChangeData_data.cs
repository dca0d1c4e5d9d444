/*
 * Holds the details of a subscription: start and expiration times, product and platform strings,
 * an optional order id, and a set of status flags, one of which is nullable. The constructor reads
 * every field from a raw object and checks presence only for isOnHold and orderId. Dispatch
 * updates one field per message and raises that field's Changed event. Every field is a leaf, so
 * Dispatch never forwards a path further, and any path longer than one name throws.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	public class SubscriptionChangeData_data : global::lanvetor.rambo.gameData.IDispatcher {
		
		public SubscriptionChangeData_data(object @value){
			unchecked {
				// Required flags are converted with Runtime.toBool with no presence check.
				this._autoRenew = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(@value, "autoRenew", 1154464926, true));
				// Times come back from getField_f as doubles and are stored unchanged.
				this._expirationTime = global::haxe.lang.Runtime.getField_f(@value, "expirationTime", 384374492, true);
				this._isGracePeriod = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(@value, "isGracePeriod", 1735226191, true));
				// isOnHold is the only nullable flag. When the key is absent the field stays null,
				// which keeps "not reported" apart from false.
				if (global::haxe.root.Reflect.hasField(@value, "isOnHold")) {
					this._isOnHold = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(@value, "isOnHold", 1074163080, true));
				}
				
				this._isOnPaused = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(@value, "isOnPaused", 1239435575, true));
				this._isTrial = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(@value, "isTrial", 850084492, true));
				// orderId is optional; without the key, it stays null.
				if (global::haxe.root.Reflect.hasField(@value, "orderId")) {
					this._orderId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "orderId", 1940451337, true));
				}
				
				this._platform = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "platform", 1744417459, true));
				this._productId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "productId", 1698535658, true));
				this._startTime = global::haxe.lang.Runtime.getField_f(@value, "startTime", 99632527, true);
			}
		}
		#pragma warning restore 105
		
		
		/// <summary>
		/// Each event carries its field's type. isOnHoldChanged passes bool? and can deliver null,
		/// while the other flag events always pass a concrete bool.
		/// </summary>
		public event global::System.Action<double> startTimeChanged;
		public event global::System.Action<string> productIdChanged;
		public event global::System.Action<string> platformChanged;
		public event global::System.Action<string> orderIdChanged;
		public event global::System.Action<bool> isTrialChanged;
		public event global::System.Action<bool> isOnPausedChanged;
		public event global::System.Action<bool?> isOnHoldChanged;
		public event global::System.Action<bool> isGracePeriodChanged;
		public event global::System.Action<double> expirationTimeChanged;
		public event global::System.Action<bool> autoRenewChanged;
		
		
		/// <summary>
		/// Backing fields are protected and are read through the protected _get_ methods behind the
		/// public properties. Within this class, only the constructor and Dispatch assign them.
		/// </summary>
		protected double _startTime;
		/// <summary>
		/// startTime
		/// </summary>
		public double startTime {
			get { return this._get_startTime(); }
		}
		
		
		protected string _productId;
		/// <summary>
		/// productId
		/// </summary>
		public string productId {
			get { return this._get_productId(); }
		}
		
		
		protected string _platform;
		/// <summary>
		/// platform
		/// </summary>
		public string platform {
			get { return this._get_platform(); }
		}
		
		
		protected string _orderId;
		/// <summary>
		/// orderId
		/// </summary>
		public string orderId {
			get { return this._get_orderId(); }
		}
		
		
		protected bool _isTrial;
		/// <summary>
		/// isTrial
		/// </summary>
		public bool isTrial {
			get { return this._get_isTrial(); }
		}
		
		
		protected bool _isOnPaused;
		/// <summary>
		/// isOnPaused
		/// </summary>
		public bool isOnPaused {
			get { return this._get_isOnPaused(); }
		}
		
		
		protected bool? _isOnHold;
		/// <summary>
		/// isOnHold
		/// </summary>
		public bool? isOnHold {
			get { return this._get_isOnHold(); }
		}
		
		
		protected bool _isGracePeriod;
		/// <summary>
		/// isGracePeriod
		/// </summary>
		public bool isGracePeriod {
			get { return this._get_isGracePeriod(); }
		}
		
		
		protected double _expirationTime;
		/// <summary>
		/// expirationTime
		/// </summary>
		public double expirationTime {
			get { return this._get_expirationTime(); }
		}
		
		
		protected bool _autoRenew;
		/// <summary>
		/// autoRenew
		/// </summary>
		public bool autoRenew {
			get { return this._get_autoRenew(); }
		}
		
		
		/// <summary>
		/// Pops the field name. Because every field is a leaf, it throws an Exception naming the
		/// field if any names remain below it. For a known name, the field is overwritten and its
		/// event raised. For an unknown one, the name is pushed back and false is returned, leaving
		/// the stack as it was passed in.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object @value) {
			unchecked {
				string id = path.Pop();
				bool _tmp = path.Count > 0;
				switch (id) {
					case "autoRenew":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: autoRenew");
						} else {
							this._autoRenew = global::haxe.lang.Runtime.toBool(@value);
							if (( this.autoRenewChanged != default(global::System.Action<bool>) )) {
								unchecked {
									this.autoRenewChanged(this._autoRenew);
								}
							}
							
						}
						
					}
					break;
					
					
					case "expirationTime":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: expirationTime");
						} else {
							this._expirationTime = global::haxe.lang.Runtime.toDouble(@value);
							if (( this.expirationTimeChanged != default(global::System.Action<double>) )) {
								unchecked {
									this.expirationTimeChanged(this._expirationTime);
								}
							}
							
						}
						
					}
					break;
					
					
					case "isGracePeriod":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: isGracePeriod");
						} else {
							this._isGracePeriod = global::haxe.lang.Runtime.toBool(@value);
							if (( this.isGracePeriodChanged != default(global::System.Action<bool>) )) {
								unchecked {
									this.isGracePeriodChanged(this._isGracePeriod);
								}
							}
							
						}
						
					}
					break;
					
					
					case "isOnHold":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: isOnHold");
						} else {
							// A null value stores null; anything else goes through Runtime.toBool
							// and becomes a bool?. Example: a message with the single name
							// isOnHold and value true sets the field to true and raises
							// isOnHoldChanged(true). The same message with null sets the field to
							// null and passes null to the handler.
							this._isOnHold = ((@value == null)) ? ((bool?) (default(bool?))) : global::haxe.lang.Runtime.toBool(@value);
							if (( this.isOnHoldChanged != default(global::System.Action<bool?>) )) {
								unchecked {
									this.isOnHoldChanged(this._isOnHold);
								}
							}
							
						}
						
					}
					break;
					
					
					case "isOnPaused":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: isOnPaused");
						} else {
							this._isOnPaused = global::haxe.lang.Runtime.toBool(@value);
							if (( this.isOnPausedChanged != default(global::System.Action<bool>) )) {
								unchecked {
									this.isOnPausedChanged(this._isOnPaused);
								}
							}
							
						}
						
					}
					break;
					
					
					case "isTrial":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: isTrial");
						} else {
							this._isTrial = global::haxe.lang.Runtime.toBool(@value);
							if (( this.isTrialChanged != default(global::System.Action<bool>) )) {
								unchecked {
									this.isTrialChanged(this._isTrial);
								}
							}
							
						}
						
					}
					break;
					
					
					case "orderId":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: orderId");
						} else {
							// Uses the same null branch as isOnHold: null clears orderId instead
							// of being converted.
							this._orderId = ((@value == null)) ? ((string) (default(string))) : global::haxe.lang.Runtime.toString(@value);
							if (( this.orderIdChanged != default(global::System.Action<string>) )) {
								unchecked {
									this.orderIdChanged(this._orderId);
								}
							}
							
						}
						
					}
					break;
					
					
					case "platform":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: platform");
						} else {
							// platform and productId, unlike orderId, have no null branch and
							// always pass through Runtime.toString.
							this._platform = global::haxe.lang.Runtime.toString(@value);
							if (( this.platformChanged != default(global::System.Action<string>) )) {
								unchecked {
									this.platformChanged(this._platform);
								}
							}
							
						}
						
					}
					break;
					
					
					case "productId":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: productId");
						} else {
							this._productId = global::haxe.lang.Runtime.toString(@value);
							if (( this.productIdChanged != default(global::System.Action<string>) )) {
								unchecked {
									this.productIdChanged(this._productId);
								}
							}
							
						}
						
					}
					break;
					
					
					case "startTime":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: startTime");
						} else {
							this._startTime = global::haxe.lang.Runtime.toDouble(@value);
							if (( this.startTimeChanged != default(global::System.Action<double>) )) {
								unchecked {
									this.startTimeChanged(this._startTime);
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
		
		
		/// <summary>
		/// The getters return the stored values unchanged. The nullable ones return null when the
		/// field was absent at construction or cleared by Dispatch.
		/// </summary>
		protected bool _get_autoRenew() {
			unchecked {
				return this._autoRenew;
			}
		}
		
		
		protected double _get_expirationTime() {
			unchecked {
				return this._expirationTime;
			}
		}
		
		
		protected bool _get_isGracePeriod() {
			unchecked {
				return this._isGracePeriod;
			}
		}
		
		
		protected bool? _get_isOnHold() {
			unchecked {
				return this._isOnHold;
			}
		}
		
		
		protected bool _get_isOnPaused() {
			unchecked {
				return this._isOnPaused;
			}
		}
		
		
		protected bool _get_isTrial() {
			unchecked {
				return this._isTrial;
			}
		}
		
		
		protected string _get_orderId() {
			unchecked {
				return this._orderId;
			}
		}
		
		
		protected string _get_platform() {
			unchecked {
				return this._platform;
			}
		}
		
		
		protected string _get_productId() {
			unchecked {
				return this._productId;
			}
		}
		
		
		protected double _get_startTime() {
			unchecked {
				return this._startTime;
			}
		}
		
	}
}
