/*
 * Holds the display data for one subscription tier: several required texts and icons, an optional
 * banner and free-trial text, a feature table and a list of highlighted rewards. The constructor
 * reads each field once. It converts the features object into a string-keyed integer dictionary
 * and the rewards array into HighlightedItemDef objects. After that the properties only return
 * stored values, including the dictionary and the array themselves.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SubscriptionTierDef {
		public  SubscriptionTierDef(object value) {
			{
				// Required texts are read and converted with Runtime.toString, with no presence
				// check.
				this._alreadyActiveText = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "alreadyActiveText", 1070571339, true));
				// banner is optional and stays null when the raw object lacks it.
				if (haxe.root.Reflect.hasField(value, "banner")) {
					this._banner = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "banner", 1373694444, true));
				}
				
				{
					// Each field name of the features object becomes a key, with its value
					// converted to int. Example: a field "x" holding 3 becomes x mapped to 3. An
					// object with no fields gives an empty dictionary.
					object tmp = haxe.lang.Runtime.getField(value, "features", 316108029, true);
					System.Collections.Generic.Dictionary<string, int> h = new System.Collections.Generic.Dictionary<string, int>();
					int i = 0;
					haxe.root.Array tmp1 = haxe.root.Reflect.fields(tmp);
					while ((i < tmp1.length)) {
						string k = haxe.lang.Runtime.toString(tmp1.__get(i));
						i++;
						h.Add(k, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(tmp, k)));
					}
					
					this._features = h;
				}
				
				// Like banner, freeTrialInfoText stays null when absent.
				if (haxe.root.Reflect.hasField(value, "freeTrialInfoText")) {
					this._freeTrialInfoText = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "freeTrialInfoText", 1832999141, true));
				}
				
				this._headerText = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "headerText", 2139835610, true));
				{
					// Each reward entry becomes a HighlightedItemDef at the same index. The loop
					// runs backwards, but order is kept, and an empty list gives an empty array.
					haxe.root.Array tmp2 = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "highlightedRewards", 275206865, true)) );
					int len = tmp2.length;
					lanvetor.rambo.defData.HighlightedItemDef[] tmp3 = new lanvetor.rambo.defData.HighlightedItemDef[len];
					while ((len-- > 0)) {
						tmp3[len] = new lanvetor.rambo.defData.HighlightedItemDef(tmp2.__get(len));
					}
					
					this._highlightedRewards = tmp3;
				}
				
				this._infoText = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "infoText", 1033764923, true));
				this._name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
				this._tabIcon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "tabIcon", 1042857070, true));
			}
		}
		
		
		protected string _alreadyActiveText;
		public string alreadyActiveText {
			get {
				return this._get_alreadyActiveText();
			}
		}
		
		
		protected string _banner;
		/// <summary>
		/// May return null when the raw tier had no banner.
		/// </summary>
		public string banner {
			get {
				return this._get_banner();
			}
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _features;
		/// <summary>
		/// Returns the same dictionary built in the constructor, so changes by a caller affect this
		/// tier.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, int> features {
			get {
				return this._get_features();
			}
		}
		
		
		protected string _freeTrialInfoText;
		public string freeTrialInfoText {
			get {
				return this._get_freeTrialInfoText();
			}
		}
		
		
		protected string _headerText;
		public string headerText {
			get {
				return this._get_headerText();
			}
		}
		
		
		protected lanvetor.rambo.defData.HighlightedItemDef[] _highlightedRewards;
		/// <summary>
		/// Returns the stored array itself, not a copy.
		/// </summary>
		public lanvetor.rambo.defData.HighlightedItemDef[] highlightedRewards {
			get {
				return this._get_highlightedRewards();
			}
		}
		
		
		protected string _infoText;
		public string infoText {
			get {
				return this._get_infoText();
			}
		}
		
		
		protected string _name;
		public string name {
			get {
				return this._get_name();
			}
		}
		
		
		protected string _tabIcon;
		public string tabIcon {
			get {
				return this._get_tabIcon();
			}
		}
		
		
		protected string _get_alreadyActiveText() {
			return this._alreadyActiveText;
		}
		
		
		protected string _get_banner() {
			return this._banner;
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _get_features() {
			return this._features;
		}
		
		
		protected string _get_freeTrialInfoText() {
			return this._freeTrialInfoText;
		}
		
		
		protected string _get_headerText() {
			return this._headerText;
		}
		
		
		protected lanvetor.rambo.defData.HighlightedItemDef[] _get_highlightedRewards() {
			return this._highlightedRewards;
		}
		
		
		protected string _get_infoText() {
			return this._infoText;
		}
		
		
		protected string _get_name() {
			return this._name;
		}
		
		
		protected string _get_tabIcon() {
			return this._tabIcon;
		}
	}
}
