using haxe.lang;

namespace lanvetor.rambo.gameData
{
	public class ResearchSaleCachedData : global::lanvetor.rambo.gameData.UpgradesSaleCachedData, global::lanvetor.rambo.gameData.IDispatcher
	{
		public ResearchSaleCachedData(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "researchType"))
			{
				this._researchType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "researchType", 423670709, true));
			}
			
		}
		
		public event global::System.Action<string> researchTypeChanged;
		public string researchType { get { return this._get_researchType(); } }
		protected string _get_researchType() { return this._researchType; }
		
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
				case "researchType":
				{
					if (!tmp)
					{
						this._researchType = global::haxe.lang.Runtime.toString(value);
						if (this.researchTypeChanged != null)
						{
							this.researchTypeChanged(this._researchType);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: researchType");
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
		
		protected string _researchType;
	}
}
