/*
 * Holds a chain definition id, two event flags and an optional squad id, all read once from a
 * dynamic object in the constructor. Properties return the stored values unchanged.
 */
namespace lanvetor.rambo.modules.npcChains.npcChainQueries {
	public class ChainHeroStatus {
		protected string _chainDefId;
		protected bool _eventCompleted;
		protected bool _eventStarted;
		protected System.Nullable<int> _squadId;
		
		/// <summary>
		/// All fields but squadId are read without presence checks.
		/// </summary>
		public ChainHeroStatus(object value) {
			_chainDefId = (string) haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "chainDefId", 786123839, true));
			_eventCompleted = (bool) haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "eventCompleted", 1476257297, true));
			// Both flags go through the runtime's bool conversion and are stored as plain bools,
			// so they have no "unset" state.
			_eventStarted = (bool) haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "eventStarted", 1164976199, true));
			// squadId is stored in a Nullable and stays null when the payload carries no value for it.
			object squadIdRaw = haxe.lang.Runtime.getField(value, "squadId", 2059653429, true);
			// Presence is judged by a null check on the read value rather than hasField, so a
			// squadId explicitly set to null also gives no value; toInt only runs on a non-null
			// value.
			_squadId = (squadIdRaw == null) ? (System.Nullable<int>) null : (int) haxe.lang.Runtime.toInt(squadIdRaw);
		}
		
		public System.Nullable<int> squadId { get {
			return this._get_squadId();
		} }
		
		public bool eventStarted { get {
			return this._get_eventStarted();
		} }
		
		public bool eventCompleted { get {
			return this._get_eventCompleted();
		} }
		
		public string chainDefId { get {
			return this._get_chainDefId();
		} }
		
		protected string _get_chainDefId() {
			return this._chainDefId;
		}
		
		protected bool _get_eventCompleted() {
			return this._eventCompleted;
		}
		
		protected bool _get_eventStarted() {
			return this._eventStarted;
		}
		
		protected System.Nullable<int> _get_squadId() {
			return this._squadId;
		}
		
	}
}
