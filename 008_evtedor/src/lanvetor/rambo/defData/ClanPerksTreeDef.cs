using haxe.lang;

namespace lanvetor.rambo.defData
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
				this._packs = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.ClanPerksPackDef>(global::haxe.lang.Runtime.getField(value, "packs", 1028269946, true), (k) => k, (v) => new global::lanvetor.rambo.defData.ClanPerksPackDef(v));
			}
			
		}
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ClanPerksPackDef> packs { get { return this._get_packs(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ClanPerksPackDef> _get_packs() { return this._packs; }
		
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ClanPerksPackDef> _packs;
	}
}
