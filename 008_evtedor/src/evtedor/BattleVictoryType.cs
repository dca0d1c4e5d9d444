/*
 * Defines a closed set of seven battle victory kinds as an enum on haxe.lang.Enum. Each kind is a
 * static readonly instance of its own subclass, and its index is the number that subclass passes
 * to the base constructor.
 */
namespace evtedor;
public class BattleVictoryType : haxe.lang.Enum {
	protected BattleVictoryType(int index) : base(index) {
	}

	public static readonly BattleVictoryType Zone = new BattleVictoryType_Zone();
	public static readonly BattleVictoryType Story = new BattleVictoryType_Story();
	public static readonly BattleVictoryType Mine = new BattleVictoryType_Mine();
	public static readonly BattleVictoryType Revenge = new BattleVictoryType_Revenge();
	public static readonly BattleVictoryType ClanBase = new BattleVictoryType_ClanBase();
	public static readonly BattleVictoryType ClanWarFirstPeriod = new BattleVictoryType_ClanWarFirstPeriod();
	public static readonly BattleVictoryType Informant = new BattleVictoryType_Informant();
	/// <summary>
	/// Names are in index order, so position i holds the tag of the kind built with index i (Zone 0
	/// through Informant 6); keep that order when adding a kind.
	/// </summary>
	protected static readonly string[] __hx_constructs = new string[]{"Zone", "Story", "Mine", "Revenge", "ClanBase", "ClanWarFirstPeriod", "Informant"};
}
