/*
 * Holds an offerwall sale: an ad provider, start and end times and a reward ratio, read from a
 * dynamic object and then updated field by field through Dispatch. The constructor reads all four
 * fields with no presence test, unlike the optional-field classes. Every field is a leaf, so
 * Dispatch replaces it and raises its Changed event, and throws when the path continues below it.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData{
	public  class OfferwallSale : IDispatcher
	{
		
		/// <summary>
		/// All four fields are read unconditionally, with no Reflect.hasField test as in
		/// OffersData.
		/// </summary>
		public OfferwallSale(object value)
		{
			unchecked 
			{
				this._adProvider = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "adProvider", 1064312116, true));
				this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
				// getField_f yields a double, and the cast to int drops the fraction toward zero:
				// 2.9 becomes 2 and -1.5 becomes -1.
				this._rewardRatio = ((int) (global::haxe.lang.Runtime.getField_f(value, "rewardRatio", 1918023452, true)) );
				this._startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
			}
		}
		
		#pragma warning disable 109
		protected double _startTime;
		#pragma warning restore 109
		public  event global::System.Action<double> startTimeChanged;
		
		#pragma warning disable 109
		public double startTime{
			
			get{
				return this._get_startTime();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		protected int _rewardRatio;
		#pragma warning restore 109
		public  event global::System.Action<int> rewardRatioChanged;
		
		#pragma warning disable 109
		public int rewardRatio{
			
			get{
				return this._get_rewardRatio();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		protected double _endTime;
		#pragma warning restore 109
		public  event global::System.Action<double> endTimeChanged;
		
		#pragma warning disable 109
		public double endTime{
			
			get{
				return this._get_endTime();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		protected string _adProvider;
		#pragma warning restore 109
		public  event global::System.Action<string> adProviderChanged;
		
		#pragma warning disable 109
		public string adProvider{
			
			get{
				return this._get_adProvider();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		protected double _get_startTime()
		{
            return this._startTime;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected int _get_rewardRatio()
		{
            return this._rewardRatio;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected double _get_endTime()
		{
            return this._endTime;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected string _get_adProvider()
		{
            return this._adProvider;
		}
		#pragma warning restore 109
		
		
		/// <summary>
		/// Same one-segment protocol as the other dispatchers: an unknown segment is pushed back
		/// and false returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			unchecked 
			{
				string head = path.Pop();
				bool tail = path.Count > 0;
				switch (head)
				{
					case "adProvider":
						if ((! (tail) )) {
							// Unlike the nullable fields of OffersData, there is no null test
							// here; the raw value goes straight to Runtime.toString.
							this._adProvider = global::haxe.lang.Runtime.toString(value);
							if ((this.adProviderChanged != null)) {
								this.adProviderChanged(this._adProvider);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: adProvider");
						}
						
						break;
					case "endTime":
						if ((! (tail) )) {
							this._endTime = global::haxe.lang.Runtime.toDouble(value);
							if ((this.endTimeChanged != null)) {
								this.endTimeChanged(this._endTime);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: endTime");
						}
						
						break;
					case "rewardRatio":
						if ((! (tail) )) {
							// In dispatch the ratio is converted with Runtime.toInt, whereas the
							// constructor casts the double from getField_f.
							this._rewardRatio = global::haxe.lang.Runtime.toInt(value);
							if ((this.rewardRatioChanged != null)) {
								this.rewardRatioChanged(this._rewardRatio);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: rewardRatio");
						}
						
						break;
					case "startTime":
						if ((! (tail) )) {
							this._startTime = global::haxe.lang.Runtime.toDouble(value);
							if ((this.startTimeChanged != null)) {
								this.startTimeChanged(this._startTime);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: startTime");
						}
						
						break;
					default:
						// Restores the segment so the caller receives the stack unchanged.
						path.Push(head);
						return false;
				}
				
				return true;
			}
		}
	}
}
