/*
 * Describes a subscription bonus worth a number of points, with an optional chest id and an
 * optional description, all read from a raw object.
 */
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SubscriptionBonusDef {
		public  SubscriptionBonusDef(object value) {
			{
				// Both text fields are optional. When the raw object lacks them they stay null, so
				// readers must handle null.
				if (haxe.root.Reflect.hasField(value, "chestId")) {
					this._chestId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "chestId", 499046652, true));
				}
				
				if (haxe.root.Reflect.hasField(value, "desc")) {
					this._desc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
				}
				
				// Points are required and truncated to an int, so 10.5 is stored as 10.
				this._points = ((int) (haxe.lang.Runtime.getField_f(value, "points", 1999508003, true)) );
			}
		}
		
		
		protected string _chestId;
		public string chestId {
			get {
				return this._get_chestId();
			}
		}
		
		
		protected string _desc;
		public string desc {
			get {
				return this._get_desc();
			}
		}
		
		
		protected int _points;
		public int points {
			get {
				return this._get_points();
			}
		}
		
		
		protected string _get_chestId() {
			return this._chestId;
		}
		
		
		protected string _get_desc() {
			return this._desc;
		}
		
		
		protected int _get_points() {
			return this._points;
		}
	}
}
