/*
 * DuelClub filter case at index 0 carrying a game id. getParams, GetHashCode, Equals and toString
 * each read gameId, so separate instances built with equal ids are meant to act as one value.
 */
namespace evtedor.server.publicDataFilter;
public sealed class FilterSchema_DuelClub : FilterSchema {
	public readonly string gameId;
	public FilterSchema_DuelClub(string gameId) : base(0) {
		this.gameId = gameId;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{gameId});
	}

	public override string getTag() {
		return "DuelClub";
	}

	public override int GetHashCode() {
		// Index 0 must stay equal to the constructor's base argument and to DuelClub's position in
		// the name list.
		return haxe.lang.Enum.paramsGetHashCode((int) (0), new object[]{gameId});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or the None case fails this cast, so Equals returns false.
		evtedor.server.publicDataFilter.FilterSchema_DuelClub a = other as evtedor.server.publicDataFilter.FilterSchema_DuelClub;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(gameId, a.gameId)) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("DuelClub", new object[]{gameId});
	}

}
