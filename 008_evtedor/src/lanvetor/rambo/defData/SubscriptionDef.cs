/*
 * Describes a subscription offer read from a raw object: a market icon, a maximum payment
 * duration, a promotion session count, an optional restriction and an ordered list of tiers. Every
 * field is read once in the constructor, and each tier entry is turned into a SubscriptionTierDef.
 * The properties afterwards return the stored values, with the tier array handed out by reference.
 */
using System;
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SubscriptionDef {
		public  SubscriptionDef(object value) {
			{
				this._marketIcon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "marketIcon", 70260565, true));
				// Kept as a double, so fractional durations survive.
				this._maxPaymentDuration = haxe.lang.Runtime.getField_f(value, "maxPaymentDuration", 363938358, true);
				// Without a restriction field the reference stays null. Otherwise
				// ChildClassFactory builds it from the type name, and a result that is not a
				// RestrictionsDef makes the cast throw.
				if (haxe.root.Reflect.hasField(value, "restriction")) {
					this._restriction = ((lanvetor.rambo.defData.RestrictionsDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", haxe.lang.Runtime.getField(value, "restriction", 996864012, true))) );
				}
				
				// Truncated to an int, so a raw 3.7 is stored as 3.
				this._sessionCountForPromote = ((int) (haxe.lang.Runtime.getField_f(value, "sessionCountForPromote", 722223856, true)) );
				{
					// Each tier entry becomes a SubscriptionTierDef at the same index. The loop
					// fills from the end, but tier order matches the raw list, and an empty list
					// gives an empty array.
					haxe.root.Array tmp = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "tiers", 271563025, true)) );
					int len = tmp.length;
					lanvetor.rambo.defData.SubscriptionTierDef[] tmp1 = new lanvetor.rambo.defData.SubscriptionTierDef[len];
					while ((len-- > 0)) {
						tmp1[len] = new lanvetor.rambo.defData.SubscriptionTierDef(tmp.__get(len));
					}
					
					this._tiers = tmp1;
				}
				
			}
		}
		
		
		protected string _marketIcon;
		public string marketIcon {
			get {
				return this._get_marketIcon();
			}
		}
		
		
		protected double _maxPaymentDuration;
		public double maxPaymentDuration {
			get {
				return this._get_maxPaymentDuration();
			}
		}
		
		
		protected lanvetor.rambo.defData.RestrictionsDef _restriction;
		public lanvetor.rambo.defData.RestrictionsDef restriction {
			get {
				return this._get_restriction();
			}
		}
		
		
		protected int _sessionCountForPromote;
		public int sessionCountForPromote {
			get {
				return this._get_sessionCountForPromote();
			}
		}
		
		
		protected lanvetor.rambo.defData.SubscriptionTierDef[] _tiers;
		/// <summary>
		/// Returns the stored array itself, so edits by a caller are seen by every other reader of
		/// this definition.
		/// </summary>
		public lanvetor.rambo.defData.SubscriptionTierDef[] tiers {
			get {
				return this._get_tiers();
			}
		}
		
		
		protected string _get_marketIcon() {
			return this._marketIcon;
		}
		
		
		protected double _get_maxPaymentDuration() {
			return this._maxPaymentDuration;
		}
		
		
		protected lanvetor.rambo.defData.RestrictionsDef _get_restriction() {
			return this._restriction;
		}
		
		
		protected int _get_sessionCountForPromote() {
			return this._sessionCountForPromote;
		}
		
		
		protected lanvetor.rambo.defData.SubscriptionTierDef[] _get_tiers() {
			return this._tiers;
		}
	}
}
