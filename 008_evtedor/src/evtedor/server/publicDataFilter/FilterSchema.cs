/*
 * Two-case enum for public data filtering. None is one shared static instance, while DuelClub
 * builds a new value holding a game id.
 */
namespace evtedor.server.publicDataFilter;
public class FilterSchema : haxe.lang.Enum {
	protected FilterSchema(int index) : base(index) {
	}

	public static readonly FilterSchema None = new FilterSchema_None();
	/// <summary>
	/// Names are in index order: DuelClub has index 0, None has index 1.
	/// </summary>
	protected static readonly string[] __hx_constructs = new string[]{"DuelClub", "None"};
	public static FilterSchema DuelClub(string gameId) { return new evtedor.server.publicDataFilter.FilterSchema_DuelClub(gameId); }

}
