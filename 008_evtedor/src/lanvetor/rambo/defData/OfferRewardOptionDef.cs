/*
 * Reads one reward option: an optional inbox-message override block, a required integer profit,
 * and a required OfferRewardDef that carries the reward parts and their change dispatch.
 */
using haxe.root;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.defData {
	public class OfferRewardOptionDef {
		protected lanvetor.rambo.gameData.InboxMessageOverrides _inboxOverrides;
		
		protected int _profit;
		
		protected lanvetor.rambo.defData.OfferRewardDef _reward;
		
		
		public OfferRewardOptionDef(object value ) {
			// An absent inboxOverrides field leaves the field null.
			if (global::haxe.root.Reflect.hasField(value, "inboxOverrides")) {
				this._inboxOverrides = new lanvetor.rambo.gameData.InboxMessageOverrides(global::haxe.lang.Runtime.getField(value, "inboxOverrides", 1547077761, true));
			}
			
			// Truncated from a double, so 12.9 stores 12.
			this._profit = ((int) (global::haxe.lang.Runtime.getField_f(value, "profit", 894630852, true)) );
			this._reward = new lanvetor.rambo.defData.OfferRewardDef(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
		}
		
		
		public lanvetor.rambo.defData.OfferRewardDef reward {
			get { return this._get_reward(); }
		}
		
		
		public int profit {
			get { return this._get_profit(); }
		}
		
		
		public lanvetor.rambo.gameData.InboxMessageOverrides inboxOverrides {
			get { return this._get_inboxOverrides(); }
		}
		
		
		protected lanvetor.rambo.gameData.InboxMessageOverrides _get_inboxOverrides() {
			return this._inboxOverrides;
		}
		
		
		protected int _get_profit() {
			return this._profit;
		}
		
		
		protected lanvetor.rambo.defData.OfferRewardDef _get_reward() {
			return this._reward;
		}
		
		
	}
}
