/*
 * Builds a clan perk tree from an untyped object by turning its packs field into a dictionary,
 * keeping the input's string keys and parsing each value into a ClanPerksPackDef. If there is no
 * packs field, packs stays null rather than empty.
 */
using haxe.lang;

namespace lanvetor.model
{
	/// <summary>
	/// A tree of clan perks: its packs by id.
	/// </summary>
	public class ClanPerksTreeDef
	{
		public ClanPerksTreeDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "packs"))
			{
				this._packs = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.model.ClanPerksPackDef>(global::haxe.lang.Runtime.getField(value, "packs", 1028269946, true), (k) => k, (v) => new global::lanvetor.model.ClanPerksPackDef(v));
			}
			
		}
		
		/// <summary>
		/// Returns the stored dictionary itself, so additions or removals made through it show up
		/// in the tree.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.model.ClanPerksPackDef> packs { get { return this._get_packs(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.model.ClanPerksPackDef> _get_packs() { return this._packs; }
		
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.model.ClanPerksPackDef> _packs;
	}
}
