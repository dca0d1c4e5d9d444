using haxe.lang;

namespace lanvetor.rambo.gameData
{
	public class ChestSaleCachedData : global::lanvetor.rambo.gameData.ProductSaleCachedData, global::lanvetor.rambo.gameData.IDispatcher
	{
		public ChestSaleCachedData(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "chests"))
			{
				this._chests = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "chests", 974865042, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> chestsChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> chests { get { return this._get_chests(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_chests() { return this._chests; }
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "chests":
				{
					if (!tmp)
					{
						this._chests = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.chestsChanged != null)
						{
							this.chestsChanged(this._chests);
						}
					}
					else
					{
						this.chests.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _chests;
	}
}
