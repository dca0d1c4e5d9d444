/*
 * Holds an id and a rank read from a loosely typed object, then keeps them current as change
 * messages arrive through Dispatch, raising idChanged or rankChanged after each write. The
 * constructor fills only fields whose keys exist, so a missing key leaves id null and rank 0.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A bonus to hero abilities: its ability and stat and the value per level.
	/// </summary>
	public class HeroAbilityBonusData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public HeroAbilityBonusData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rank"))
			{
				this._rank = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rank", 1269058988, true));
			}
			
		}
		
		public event global::System.Action<string> idChanged;
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public event global::System.Action<int> rankChanged;
		public int rank { get { return this._get_rank(); } }
		protected int _get_rank() { return this._rank; }
		
		/// <summary>
		/// The top of path names the field. Both fields are leaves, so the path must end there, and
		/// a longer path throws. For example, a stack holding only "rank" pops to empty and sets
		/// rank. An unknown name is pushed back so the caller's stack is as before, and false tells
		/// the caller that nothing here took the change.
		/// </summary>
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
				case "rank":
				{
					if (!tmp)
					{
						this._rank = global::haxe.lang.Runtime.toInt(value);
						if (this.rankChanged != null)
						{
							this.rankChanged(this._rank);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: rank");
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
		protected int _rank;
	}
}
