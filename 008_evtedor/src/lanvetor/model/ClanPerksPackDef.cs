/*
 * Builds a read-only clan perk pack from an untyped dynamic object. The constructor copies each
 * known field only when Reflect.hasField finds it, converting strings and the double with Runtime
 * helpers and turning each grade entry into a ClanPerkGradeDef through DataConvert.array. A field
 * missing from the input keeps its default: null for the strings and the grades array, and 0.0 for
 * gradeIncValue. Public properties read through protected getters and have no setters, so outside
 * code can't change a value after construction.
 */
using haxe.lang;

namespace lanvetor.model
{
	/// <summary>
	/// A pack of a clan perk tree: the perk effect it raises, by how much each grade raises it, and
	/// its grades.
	/// </summary>
	public class ClanPerksPackDef
	{
		/// <summary>
		/// value must be an object the Haxe runtime can reflect on. A field that is absent is
		/// skipped without an error.
		/// </summary>
		public ClanPerksPackDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "perkEffectId"))
			{
				this._perkEffectId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "perkEffectId", 358508506, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "gradeIncValue"))
			{
				// When the field is absent, _gradeIncValue stays 0.0, so a caller can't tell a
				// missing increment from an explicit zero.
				this._gradeIncValue = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "gradeIncValue", 170093994, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "grades"))
			{
				// Each element of the grades field is parsed into its own ClanPerkGradeDef, and
				// the order of the input array is kept.
				this._grades = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.ClanPerkGradeDef>(global::haxe.lang.Runtime.getField(value, "grades", 316291004, true), (v) => new global::lanvetor.rambo.defData.ClanPerkGradeDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "title"))
			{
				this._title = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "title", 272307608, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "icon"))
			{
				this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			}
			
		}
		
		public string perkEffectId { get { return this._get_perkEffectId(); } }
		protected string _get_perkEffectId() { return this._perkEffectId; }
		
		public double gradeIncValue { get { return this._get_gradeIncValue(); } }
		protected double _get_gradeIncValue() { return this._gradeIncValue; }
		
		/// <summary>
		/// Returns the stored array itself, so a caller that writes into it changes this pack's
		/// grades for every other reader.
		/// </summary>
		public global::lanvetor.rambo.defData.ClanPerkGradeDef[] grades { get { return this._get_grades(); } }
		protected global::lanvetor.rambo.defData.ClanPerkGradeDef[] _get_grades() { return this._grades; }
		
		public string title { get { return this._get_title(); } }
		protected string _get_title() { return this._title; }
		
		public string icon { get { return this._get_icon(); } }
		protected string _get_icon() { return this._icon; }
		
		protected string _perkEffectId;
		protected double _gradeIncValue;
		protected global::lanvetor.rambo.defData.ClanPerkGradeDef[] _grades;
		protected string _title;
		protected string _icon;
	}
}
