  /*
   * Extends MatchmakingClause with a minimum count and an integer array of stages, both read at
   * construction, and supports path-based updates. Dispatch first lets the base clause try the
   * path. Only if the base declines does this class handle minDolphinCount or paymentStages,
   * replacing the value and raising the matching changed event.
   */
  using System;
using System.Collections.Generic;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class PaymentClause : lanvetor.rambo.defData.MatchmakingClause, lanvetor.rambo.gameData.IDispatcher {
		protected int _minDolphinCount;
		
		protected int[] _paymentStages;
		public event global::System.Action<int[]> paymentStagesChanged;
		public event global::System.Action<int> minDolphinCountChanged;
		
		public PaymentClause(object value ) : base(((object) (value) )) {
			// Truncated from a double, so 3.6 stores 3.
			this._minDolphinCount = ((int) (global::haxe.lang.Runtime.getField_f(value, "minDolphinCount", 618708419, true)) );
			global::haxe.root.Array stagesArray = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "paymentStages", 364962715, true)) );
			int stageCount = stagesArray.length;
			int[] result = new int[stageCount];
			while (stageCount-- > 0) {
				result[stageCount] = global::haxe.lang.Runtime.toInt(stagesArray.__get(stageCount));
			}
			this._paymentStages = result;
		}
		
		
		public int[] paymentStages {
			get { return this._get_paymentStages(); }
		}
		
		
		public int minDolphinCount {
			get { return this._get_minDolphinCount(); }
		}
		
		
		protected int _get_minDolphinCount() {
			return this._minDolphinCount;
		}
		
		
		protected int[] _get_paymentStages() {
			return this._paymentStages;
		}
		
		
		/// <summary>
		/// Returns true when either the base clause or this class applied the change, and false
		/// with the segment pushed back otherwise.
		/// </summary>
		public override bool Dispatch ( global::System.Collections.Generic.Stack<string> path, object value ) {
			if (base.Dispatch(path, value)) {
				return true;
			}
			
			string prop = path.Pop();
			// Any further segment means a nested target, which neither of these fields supports,
			// so both cases throw for it.
			bool shouldDispatchTail = path.Count > 0;
			switch (prop) {
				case "minDolphinCount":
				{
					if ( ! (shouldDispatchTail) ) {
						// There is no null branch here; the raw value goes straight through
						// Runtime.toInt.
						this._minDolphinCount = global::haxe.lang.Runtime.toInt(value);
						int result = this._minDolphinCount;
						global::System.Action<int> trigger = this.minDolphinCountChanged;
						if (trigger != null) {
							trigger(result);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: minDolphinCount");
					}
					
					break;
				}
				
				
				case "paymentStages":
				{
					if ( ! (shouldDispatchTail) ) {
						// The stages array is replaced as a whole; a raw array of 3 values fills
						// indexes 2, 1, then 0.
						global::haxe.root.Array value1 = ((global::haxe.root.Array) (value) );
						int stageCount = value1.length;
						int[] result1 = new int[stageCount];
						while (stageCount-- > 0) {
							result1[stageCount] = global::haxe.lang.Runtime.toInt(value1.__get(stageCount));
						}
						
						this._paymentStages = result1;
						int[] result2 = this._paymentStages;
						global::System.Action<int[]> trigger1 = this.paymentStagesChanged;
						if (trigger1 != null) {
							trigger1(result2);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: paymentStages");
					}
					
					break;
				}
				
				
				default:
				{
					// Pushes the segment back so the caller can route the path elsewhere.
					path.Push(prop);
					return false;
				}
				
			}
			return true;
		}
		
	}
}
