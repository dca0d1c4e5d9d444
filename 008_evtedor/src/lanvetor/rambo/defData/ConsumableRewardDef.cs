/*
 * Holds a consumable reward: a required def id and count plus an optional restriction, read from a
 * raw object. Dispatch changes defId or count on one-name paths and raises their events.
 * restriction can be replaced whole, or changed in place on longer paths by passing the remaining
 * names to it.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A hero boost consumable given as a reward.
	/// </summary>
	public class ConsumableRewardDef : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ConsumableRewardDef(object value)
		{
			// defId and count are read without a hasField check, so they are treated as required,
			// unlike restriction.
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			// getField_f gives a double and the cast truncates toward zero, so 2.9 becomes 2 and
			// -1.5 becomes -1.
			this._count = ((int) (global::haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) );
			if (global::haxe.root.Reflect.hasField(value, "restriction"))
			{
				this._restriction = new global::lanvetor.rambo.defData.RestrictionsDef(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			
		}
		
		public event global::System.Action<string> defIdChanged;
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public event global::System.Action<int> countChanged;
		public int count { get { return this._get_count(); } }
		protected int _get_count() { return this._count; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.RestrictionsDef> restrictionChanged;
		public global::lanvetor.rambo.defData.RestrictionsDef restriction { get { return this._get_restriction(); } }
		protected global::lanvetor.rambo.defData.RestrictionsDef _get_restriction() { return this._restriction; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "defId":
				{
					if (!tmp)
					{
						this._defId = global::haxe.lang.Runtime.toString(value);
						if (this.defIdChanged != null)
						{
							this.defIdChanged(this._defId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
				}
				break;
				case "count":
				{
					if (!tmp)
					{
						// Unlike the constructor, a change value goes through Runtime.toInt rather
						// than a double cast.
						this._count = global::haxe.lang.Runtime.toInt(value);
						if (this.countChanged != null)
						{
							this.countChanged(this._count);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: count");
					}
				}
				break;
				case "restriction":
				{
					if (!tmp)
					{
						// Null removes the restriction. Any other value builds a new
						// RestrictionsDef, so handlers attached to the old one stop receiving its
						// changes.
						this._restriction = ( (value == default(object)) ? null : new global::lanvetor.rambo.defData.RestrictionsDef(value) );
						if (this.restrictionChanged != null)
						{
							this.restrictionChanged(this._restriction);
						}
					}
					else
					{
						// This needs an existing restriction: with none set, the call throws
						// NullReferenceException. restrictionChanged is not raised here and the
						// nested result is not passed on.
						this.restriction.Dispatch(path, value);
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
		
		protected string _defId;
		protected int _count;
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
	}
}
