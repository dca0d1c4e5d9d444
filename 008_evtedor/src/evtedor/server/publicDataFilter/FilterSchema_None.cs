/*
 * None filter case: no parameters, index 1, tag "None".
 */
namespace evtedor.server.publicDataFilter;
public sealed class FilterSchema_None : FilterSchema {
	public FilterSchema_None() : base(1) {
	}

	public override string getTag() {
		return "None";
	}

}
