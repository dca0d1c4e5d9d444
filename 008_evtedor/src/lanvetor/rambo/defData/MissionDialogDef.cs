/*
 * Turns a dialog config object into an array of line records, each built from one array element by
 * the MissionDialogDef_dialogs_element constructor. Every field on both levels is copied only when
 * hasField reports it, so a missing dialogs list leaves the array null and a missing field leaves
 * its property null. A line normally carries npc, position and text. A choice field, when present,
 * is handed whole to MissionDialogDef_dialogs_element_choice.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A mission's npc dialog: its lines in order; a line may instead be the choice between the
	/// mission's two reputation branches.
	/// </summary>
	public class MissionDialogDef
	{
		public MissionDialogDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "dialogs"))
			{
				// DataConvert.array is given the element constructor as its converter, so each raw
				// element becomes one line record.
				this._dialogs = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.MissionDialogDef_dialogs_element>(global::haxe.lang.Runtime.getField(value, "dialogs", 1534143147, true), (v) => new global::lanvetor.rambo.defData.MissionDialogDef_dialogs_element(v));
			}
			
		}
		
		public global::lanvetor.rambo.defData.MissionDialogDef_dialogs_element[] dialogs { get { return this._get_dialogs(); } }
		protected global::lanvetor.rambo.defData.MissionDialogDef_dialogs_element[] _get_dialogs() { return this._dialogs; }
		
		protected global::lanvetor.rambo.defData.MissionDialogDef_dialogs_element[] _dialogs;
	}
	
	/// <summary>
	/// One line of a mission dialog: the npc who speaks, its side of the screen and the text key;
	/// or a choice.
	/// </summary>
	public class MissionDialogDef_dialogs_element
	{
		public MissionDialogDef_dialogs_element(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "npc"))
			{
				// The three strings are read independently, so a line may carry any subset of npc,
				// position and text.
				this._npc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "npc", 5495265, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "position"))
			{
				this._position = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "position", 1257939113, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "text"))
			{
				this._text = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "text", 1291439277, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "choice"))
			{
				// The choice is built from the raw field value, and the choice constructor then
				// reads its own fields from it.
				this._choice = new global::lanvetor.rambo.defData.MissionDialogDef_dialogs_element_choice(global::haxe.lang.Runtime.getField(value, "choice", 1085259617, true));
			}
			
		}
		
		public string npc { get { return this._get_npc(); } }
		protected string _get_npc() { return this._npc; }
		
		public string position { get { return this._get_position(); } }
		protected string _get_position() { return this._position; }
		
		public string text { get { return this._get_text(); } }
		protected string _get_text() { return this._text; }
		
		public global::lanvetor.rambo.defData.MissionDialogDef_dialogs_element_choice choice { get { return this._get_choice(); } }
		protected global::lanvetor.rambo.defData.MissionDialogDef_dialogs_element_choice _get_choice() { return this._choice; }
		
		protected string _npc;
		protected string _position;
		protected string _text;
		protected global::lanvetor.rambo.defData.MissionDialogDef_dialogs_element_choice _choice;
	}
}
