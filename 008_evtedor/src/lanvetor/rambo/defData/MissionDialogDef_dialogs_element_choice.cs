/*
 * Reads a dialog choice's subject and two string arrays, npcs and textes, from a config object,
 * each only when hasField finds it, so absent fields stay null. Both arrays go through
 * DataConvert.array with toString as the element converter. Nothing here checks that npcs and
 * textes have the same length or pair up by index.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A choice in a mission dialog: its subject, the npcs who offer it and the text of each option.
	/// </summary>
	public class MissionDialogDef_dialogs_element_choice
	{
		public MissionDialogDef_dialogs_element_choice(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "subject"))
			{
				this._subject = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "subject", 696779180, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "npcs"))
			{
				this._npcs = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "npcs", 1225444210, true), (x) => global::haxe.lang.Runtime.toString(x));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "textes"))
			{
				// textes is converted separately from npcs, so the two arrays are independent of
				// each other.
				this._textes = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "textes", 1485335131, true), (x) => global::haxe.lang.Runtime.toString(x));
			}
		}
		
		public string subject { get { return this._get_subject(); } }
		protected string _get_subject() { return this._subject; }
		
		public string[] npcs { get { return this._get_npcs(); } }
		protected string[] _get_npcs() { return this._npcs; }
		
		public string[] textes { get { return this._get_textes(); } }
		protected string[] _get_textes() { return this._textes; }
		
		protected string _subject;
		protected string[] _npcs;
		protected string[] _textes;
	}
}
