/*
 * Holds the settings of one lottery, copied from a dynamic object in its constructor. The chest
 * id, name and token consumable are strings. The play and reset costs are doubles truncated to
 * int, and the jackpots are copied element by element into an int[]. The values are exposed
 * through read-only properties backed by protected getters.
 */
namespace lanvetor.rambo.defData;
using System;

public partial class LotteryDef {
	protected string _chestId;
	protected int[] _jackpots;
	protected string _name;
	protected int _playCost;
	protected int _resetCost;
	protected string _tokenConsumable;
	public LotteryDef(object value) {
		this._chestId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chestId", 499046652, true));
		 // The jackpots keep their source order because the loop fills the array from the last
		 // index down to 0. Each element goes through Runtime.toInt. An empty source array gives a
		 // zero-length int[].
		 global::haxe.root.Array jackpotValues = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "jackpots", 1813417949, true)));
		 int jackpotCount = jackpotValues.length;
		 int[] jackpots = new int[jackpotCount];
		while ((jackpotCount-- > 0)) {
			jackpots[jackpotCount] = global::haxe.lang.Runtime.toInt(jackpotValues.__get(jackpotCount));
		}
		this._jackpots = jackpots;
		this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
		// Both costs are cast from double, so fractional values lose their fraction; for example,
		// 10.5 becomes 10.
		this._playCost = ((int)(global::haxe.lang.Runtime.getField_f(value, "playCost", 836248161, true)));
		this._resetCost = ((int)(global::haxe.lang.Runtime.getField_f(value, "resetCost", 129025980, true)));
		this._tokenConsumable = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "tokenConsumable", 965377276, true));
	}
	protected string _get_chestId() {
		return this._chestId;
	}
	protected int[] _get_jackpots() {
		return this._jackpots;
	}
	protected string _get_name() {
		return this._name;
	}
	protected int _get_playCost() {
		return this._playCost;
	}
	protected int _get_resetCost() {
		return this._resetCost;
	}
	protected string _get_tokenConsumable() {
		return this._tokenConsumable;
	}
	public string chestId {
		get {
			return this._get_chestId();
		}
	}
	/// <summary>
	/// The property returns the stored array, so an edit to it changes this def for every reader.
	/// </summary>
	public int[] jackpots {
		get {
			return this._get_jackpots();
		}
	}
	public string name {
		get {
			return this._get_name();
		}
	}
	public int playCost {
		get {
			return this._get_playCost();
		}
	}
	public int resetCost {
		get {
			return this._get_resetCost();
		}
	}
	public string tokenConsumable {
		get {
			return this._get_tokenConsumable();
		}
	}
}
