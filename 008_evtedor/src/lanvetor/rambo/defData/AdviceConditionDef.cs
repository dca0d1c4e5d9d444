/*
 * Holds the conditions attached to an advice entry, read from a dynamic object in the constructor.
 * Each of the nine keys is optional and copied only when hasField reports it. Every field is
 * therefore Nullable: a missing key stays null, which keeps "not specified" apart from an explicit
 * false or 0. Five keys are read as booleans and four as doubles. The properties return the stored
 * values unchanged through protected _get_ helpers.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class AdviceConditionDef {

		public AdviceConditionDef(object value) {
			// The hasField guard means an absent key is never read, and the field keeps its
			// default of null.
			if (global::haxe.root.Reflect.hasField(value, "buildMapItem")) {
				this._buildMapItem = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "buildMapItem", 1024698433, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "captureStoryCell")) {
				this._captureStoryCell = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "captureStoryCell", 1386204881, true));
			}
			// enemyLimit is a boolean flag here, not a numeric limit; it goes through toBool like
			// the other flags.
			if (global::haxe.root.Reflect.hasField(value, "enemyLimit")) {
				this._enemyLimit = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "enemyLimit", 805582803, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "openCell")) {
				this._openCell = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "openCell", 1660485260, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "recaptureMines")) {
				this._recaptureMines = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "recaptureMines", 1403326541, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "upgradeActions")) {
				this._upgradeActions = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "upgradeActions", 1550418625, true));
			}
			// upgradeHq is read as a boolean, unlike the neighbouring upgrade keys, which are
			// numeric.
			if (global::haxe.root.Reflect.hasField(value, "upgradeHq")) {
				this._upgradeHq = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "upgradeHq", 1518162629, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "upgradeMapItem")) {
				this._upgradeMapItem = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "upgradeMapItem", 536279187, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "upgradeUnits")) {
				this._upgradeUnits = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "upgradeUnits", 1105391411, true));
			}
		}
		
		/// <summary>
		/// null means the source object had no buildMapItem key; the same holds for every field
		/// below.
		/// </summary>
		protected global::System.Nullable<bool> _buildMapItem;
		
		public global::System.Nullable<bool> buildMapItem { get {
			return this._get_buildMapItem();
		} }
		
		protected global::System.Nullable<bool> _get_buildMapItem() {
			return this._buildMapItem;
		}
		
		
		protected global::System.Nullable<bool> _captureStoryCell;
		
		public global::System.Nullable<bool> captureStoryCell { get {
			return this._get_captureStoryCell();
		} }
		
		protected global::System.Nullable<bool> _get_captureStoryCell() {
			return this._captureStoryCell;
		}
		
		
		protected global::System.Nullable<bool> _enemyLimit;
		
		public global::System.Nullable<bool> enemyLimit { get {
			return this._get_enemyLimit();
		} }
		
		protected global::System.Nullable<bool> _get_enemyLimit() {
			return this._enemyLimit;
		}
		
		
		protected global::System.Nullable<bool> _openCell;
		
		public global::System.Nullable<bool> openCell { get {
			return this._get_openCell();
		} }
		
		protected global::System.Nullable<bool> _get_openCell() {
			return this._openCell;
		}
		
		
		/// <summary>
		/// Nullable&lt;double&gt; lets a stored 0 mean an explicit zero, while null means the key
		/// was absent.
		/// </summary>
		protected global::System.Nullable<double> _recaptureMines;
		
		public global::System.Nullable<double> recaptureMines { get {
			return this._get_recaptureMines();
		} }
		
		protected global::System.Nullable<double> _get_recaptureMines() {
			return this._recaptureMines;
		}
		
		
		protected global::System.Nullable<double> _upgradeActions;
		
		public global::System.Nullable<double> upgradeActions { get {
			return this._get_upgradeActions();
		} }
		
		protected global::System.Nullable<double> _get_upgradeActions() {
			return this._upgradeActions;
		}
		
		
		protected global::System.Nullable<bool> _upgradeHq;
		
		public global::System.Nullable<bool> upgradeHq { get {
			return this._get_upgradeHq();
		} }
		
		protected global::System.Nullable<bool> _get_upgradeHq() {
			return this._upgradeHq;
		}
		
		
		protected global::System.Nullable<double> _upgradeMapItem;
		
		public global::System.Nullable<double> upgradeMapItem { get {
			return this._get_upgradeMapItem();
		} }
		
		protected global::System.Nullable<double> _get_upgradeMapItem() {
			return this._upgradeMapItem;
		}
		
		
		protected global::System.Nullable<double> _upgradeUnits;
		
		public global::System.Nullable<double> upgradeUnits { get {
			return this._get_upgradeUnits();
		} }
		
		protected global::System.Nullable<double> _get_upgradeUnits() {
			return this._upgradeUnits;
		}
		
		
	}
}
