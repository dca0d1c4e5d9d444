/*
 * Holds a pending payment's receipt data, one for Android and one for iOS, and keeps them current
 * through Dispatch. The constructor reads android and ios only when present, so either may be
 * null. Dispatch pops one key. A path ending at a receipt replaces it, or clears it on null, and
 * raises its Changed event. A longer path goes to that receipt's own Dispatch, and an unknown key
 * is pushed back with false returned.
 */
using System;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.gameData
{
	public class PendingPaymentData : IDispatcher
	{
		
		private static System.Collections.Generic.Dictionary<string, int> _hx_fieldOrder;
		
		public PendingPaymentData(object value) : base()
		{
			unchecked
			{
				if (global::haxe.root.Reflect.hasField(value, "android"))
				{
					this._android = new global::lanvetor.rambo.gameData.AndroidPaymentReceiptData(global::haxe.lang.Runtime.getField(value, "android", 480549679, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "ios"))
				{
					this._ios = new global::lanvetor.rambo.gameData.IosPaymentReceiptData(global::haxe.lang.Runtime.getField(value, "ios", 5246413, true));
				}
				
			}
		}
		
		
		public event System.Action<global::lanvetor.rambo.gameData.IosPaymentReceiptData> iosChanged;
		
		public event System.Action<global::lanvetor.rambo.gameData.AndroidPaymentReceiptData> androidChanged;
		
		protected global::lanvetor.rambo.gameData.AndroidPaymentReceiptData _android;
		
		protected global::lanvetor.rambo.gameData.IosPaymentReceiptData _ios;
		
		public global::lanvetor.rambo.gameData.IosPaymentReceiptData ios
		{
			get
			{
				return this._get_ios();
			}
			
		}
		
		
		public global::lanvetor.rambo.gameData.AndroidPaymentReceiptData android
		{
			get
			{
				return this._get_android();
			}
			
		}
		
		
		protected global::lanvetor.rambo.gameData.AndroidPaymentReceiptData _get_android()
		{
			unchecked
			{
				return this._android;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.IosPaymentReceiptData _get_ios()
		{
			unchecked
			{
				return this._ios;
			}
		}
		
		
		#pragma warning disable 3109
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			unchecked
			{
				string nextKey = path.Pop();
				// True when keys remain below the popped one.
				bool isLast = path.Count > 0;
				switch (nextKey)
				{
					case "android":
					{
						#pragma warning disable 3036
						if (!isLast)
						{
							this._android = ( ( value == null ) ? (default(global::lanvetor.rambo.gameData.AndroidPaymentReceiptData)) : (new global::lanvetor.rambo.gameData.AndroidPaymentReceiptData(value)) );
							if (( this.androidChanged != null ))
							{
								this.androidChanged(this._android);
							}
						}
						else
						{
							// A deeper path needs android to be non-null, and it may be absent
							// after construction or cleared by a null dispatch.
							this.android.Dispatch(path, value);
						}
						
						#pragma warning restore 3036
						break;
					}
					
					
					case "ios":
					{
						#pragma warning disable 3036
						if (!isLast)
						{
							this._ios = ( ( value == null ) ? (default(global::lanvetor.rambo.gameData.IosPaymentReceiptData)) : (new global::lanvetor.rambo.gameData.IosPaymentReceiptData(value)) );
							if (( this.iosChanged != null ))
							{
								this.iosChanged(this._ios);
							}
						}
						else
						{
							// Same rule for ios: it must be set before a deeper path arrives.
							this.ios.Dispatch(path, value);
						}
						
						#pragma warning restore 3036
						break;
					}
					
					
					default:
					{
						// The stack is restored so the caller sees it unchanged after a false
						// result.
						path.Push(nextKey);
						return false;
					}
					
				}
				
				return true;
			}
		}
		#pragma warning restore 3109
		
	}
}
