/*
 * Passes a restriction record when it names no capture cell, and otherwise asks the global map
 * module about that cell's id, read as a string; getException gives the fixed failure message.
 */
using haxe.lang;

namespace evtedor.modules.restrictions {
	/// <summary>
	/// Checks the "captureCell" part of a restriction record: the cell must have been taken over.
	/// </summary>
	public class CaptureCellRestriction : RestrictionCheckerBase, IHxObject, RestrictionChecker {
		public CaptureCellRestriction(EmptyObject empty) : base(EmptyObject.EMPTY) {
		}

		public CaptureCellRestriction(evtedor.Context context) : base(EmptyObject.EMPTY) {
			RestrictionCheckerBase.__hx_ctor_rambo_modules_restrictions_RestrictionCheckerBase(this, context);
		}

		public virtual bool passes(object r) {
			object cell = Runtime.getField(r, "captureCell", 1354881352, true);
			if (cell == null) {
				return true;
			}
			return this.context.modules.globalMap.isCellEverTakenOver(Runtime.toString(Runtime.getField(cell, "id", 23515, true)));
		}

		/// <summary>
		/// The message is the same for every record, since r is not read.
		/// </summary>
		public virtual object getException(object r) {
			return "Необходимая ячейка еще не захвачена";
		}
	}
}
