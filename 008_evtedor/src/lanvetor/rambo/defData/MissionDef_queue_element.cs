/*
 * Reads one mission stage from a dynamic object, keeping an optional dialog id and end-block flag
 * that stay null when their keys are absent; MissionDef builds an array of these from its queue
 * list.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A stage of a mission: the dialog it opens with and whether it ends a block of stages.
	/// </summary>
	public class MissionDef_queue_element
	{
		public MissionDef_queue_element(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "dialogId"))
			{
				this._dialogId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "dialogId", 664012483, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "endBlock"))
			{
				// An endBlock key that is present but holds null stays null rather than becoming
				// false, so the field is fetched twice: once for the null check, once to convert.
				this._endBlock = ( (global::haxe.lang.Runtime.getField(value, "endBlock", 855246706, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "endBlock", 855246706, true))) );
			}
			
		}
		
		public string dialogId { get { return this._get_dialogId(); } }
		protected string _get_dialogId() { return this._dialogId; }
		
		public bool? endBlock { get { return this._get_endBlock(); } }
		protected bool? _get_endBlock() { return this._endBlock; }
		
		protected string _dialogId;
		protected bool? _endBlock;
	}
}
