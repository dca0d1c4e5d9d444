/*
 * Holds one npc chain's score: an optional id and a required points total. Both are read from a
 * dynamic object and later changed field by field through Dispatch, which raises the matching
 * event after each store.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The points a player has in one npc chain.
	/// </summary>
	public class NpcChainScore : global::lanvetor.rambo.gameData.IDispatcher
	{
		public NpcChainScore(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
			// points is read without a presence check, unlike id, so the source object is expected
			// to carry it. Here it comes through getField_f and a cast, while Dispatch converts
			// with Runtime.toInt.
			this._points = ((int) (global::haxe.lang.Runtime.getField_f(value, "points", 1999508003, true)) );
		}
		
		public event global::System.Action<string> idChanged;
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public event global::System.Action<int> pointsChanged;
		public int points { get { return this._get_points(); } }
		protected int _get_points() { return this._points; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "id":
				{
					if (!tmp)
					{
						this._id = global::haxe.lang.Runtime.toString(value);
						if (this.idChanged != null)
						{
							this.idChanged(this._id);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: id");
					}
				}
				break;
				case "points":
				{
					if (!tmp)
					{
						// points is a plain int, so there is no null branch here; the value always
						// goes through Runtime.toInt and the event gets the converted number.
						this._points = global::haxe.lang.Runtime.toInt(value);
						if (this.pointsChanged != null)
						{
							this.pointsChanged(this._points);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: points");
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
		
		protected string _id;
		protected int _points;
	}
}
