namespace evtedor.modules
{
	/// <summary>
	/// A mini-game the player can play inside an event; it builds its starting data from a
	/// miniGames def, or returns null when the def is not one of its own.
	/// </summary>
	public interface MiniGame : global::haxe.lang.IHxObject
	{
		object createData(object defData, string gameId);
	}
	
	
	/// <summary>
	/// Makes the id a mini-game's data is kept under.
	/// </summary>
	public interface IMiniGameIdCreator : global::haxe.lang.IHxObject
	{
		string createId();
	}
	
	
	/// <summary>
	/// Why chests were added to the player.
	/// </summary>
	public enum ChestAddReason
	{
		Buy,
		FreeChest
	}
	
	
	/// <summary>
	/// Why a chest was opened.
	/// </summary>
	public enum ChestOpenReason
	{
	}
}
