using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// A player's request to join the clan, kept under the player's id.
	/// </summary>
	public class ClanJoinRequest : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanJoinRequest(object value)
		{
		}
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				default:
				{
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
	}
}
