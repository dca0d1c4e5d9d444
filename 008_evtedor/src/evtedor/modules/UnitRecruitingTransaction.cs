/*
 * Sums the resource costs and refunds of several recruits in two running totals and settles them
 * with one spend and one payout. A caller creates one transaction per command, calls add for each
 * recruit, then calls submit once. PlayerRecruitingTransaction changes only how one recruit's cost
 * is read.
 */
namespace evtedor.modules
{
	/// <summary>
	/// Gathers the recruits of one command and pays them at once on submit: their costs less the
	/// refunds of the squads they replace. A refund larger than the costs is paid back.
	/// </summary>
	public class UnitRecruitingTransaction : global::haxe.lang.HxObject
	{
		public UnitRecruitingTransaction(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public UnitRecruitingTransaction(bool spendReal)
		{
			global::evtedor.modules.UnitRecruitingTransaction.__hx_ctor_rambo_modules_UnitRecruitingTransaction(this, spendReal);
		}
		
		
		protected static void __hx_ctor_rambo_modules_UnitRecruitingTransaction(global::evtedor.modules.UnitRecruitingTransaction __hx_this, bool spendReal)
		{
			__hx_this.spendReal = spendReal;
			// Both totals start as empty resource records, so a transaction with no add calls
			// submits nothing.
			__hx_this.cost = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			__hx_this.refund = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
		}
		
		
		public bool spendReal;
		
		public object cost;
		
		public object refund;
		
		public virtual object getRecruitCost(object recruitData)
		{
			return global::haxe.lang.Runtime.getField(recruitData, "cost", 1103412813, false);
		}
		
		
		/// <summary>
		/// A recruit may carry a cost, a refund, both or neither; a missing part leaves its total
		/// unchanged.
		/// </summary>
		public virtual void add(object recruitData)
		{
			object recruitCost = this.getRecruitCost(recruitData);
			if (( recruitCost != null ))
			{
				this.cost = global::evtedor.ResourceTools.add(this.cost, recruitCost);
			}
			
			object recruitRefund = global::haxe.lang.Runtime.getField(recruitData, "refund", 2146215032, false);
			if (( recruitRefund != null ))
			{
				this.refund = global::evtedor.ResourceTools.add(this.refund, recruitRefund);
			}
			
		}
		
		
		public virtual void submit(global::evtedor.modules.PlayerModule player, global::evtedor.ResourceChangeReason reason)
		{
			// The difference is taken in both directions, and each result is applied only when it
			// holds at least one resource field. Spending runs before the payout, so it cannot
			// draw on the refund being returned.
			object toSpend = global::evtedor.ResourceTools.sub(this.cost, this.refund);
			object toReturn = global::evtedor.ResourceTools.sub(this.refund, this.cost);
			if (( global::haxe.root.Reflect.fields(toSpend).length > 0 ))
			{
				player.spendResources(toSpend, reason, ((object) (this.spendReal) ), null);
			}
			
			if (( global::haxe.root.Reflect.fields(toReturn).length > 0 ))
			{
				player.addResources(toReturn, reason);
			}
			
		}
		
	}
	
	
	/// <summary>
	/// The player's own recruits: bought instantly they cost their instantCost in real instead of
	/// their resources.
	/// </summary>
	public class PlayerRecruitingTransaction : global::evtedor.modules.UnitRecruitingTransaction
	{
		public PlayerRecruitingTransaction(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		/// <summary>
		/// The base constructor gets the empty marker, so the shared setup runs once, through the
		/// static initializer on the next line.
		/// </summary>
		public PlayerRecruitingTransaction(bool instant, bool spendReal) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.modules.UnitRecruitingTransaction.__hx_ctor_rambo_modules_UnitRecruitingTransaction(this, spendReal);
			this.instant = instant;
		}
		
		
		public bool instant;
		
		public override object getRecruitCost(object recruitData)
		{
			if (this.instant)
			{
				// The cast drops any fraction, so an instantCost of 12.7 becomes 12 real. The
				// recruit's resource costs are then ignored, but its refund is still added.
				return global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (((int) (global::haxe.lang.Runtime.getField_f(recruitData, "instantCost", 1552172494, true)) )) ));
			}
			
			return base.getRecruitCost(recruitData);
		}
		
	}
}
