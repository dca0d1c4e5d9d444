using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// How the clan's last war ended.
	/// </summary>
	public class ClanWarResult : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarResult(object value)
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
