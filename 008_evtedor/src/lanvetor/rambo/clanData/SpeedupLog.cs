/*
 * Holds a clan speedup log entry with a required type, an optional target and an optional amount,
 * on top of ClanLogBase. The base class handles each change first. Only names it rejects are
 * matched against the three fields here. Each matched field takes the new value, raises its
 * Changed event and returns true. A path deeper than a field name throws, because all three fields
 * are scalars.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// A member sped something up for the clan.
	/// </summary>
	public class SpeedupLog : global::lanvetor.rambo.clanData.ClanLogBase, global::lanvetor.rambo.gameData.IDispatcher
	{
		public SpeedupLog(object value) : base(value)
		{
			// type is read without a hasField check, unlike target and amount below.
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			// When target is absent it stays null; no default string is filled in.
			if (global::haxe.root.Reflect.hasField(value, "target"))
			{
				this._target = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "target", 116192081, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "amount"))
			{
				// A missing or null amount both give null, so a reader cannot tell the two apart.
				this._amount = ( (global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true))) );
			}
			
		}
		
		public event global::System.Action<string> typeChanged;
		public string type { get { return this._get_type(); } }
		protected string _get_type() { return this._type; }
		
		public event global::System.Action<string> targetChanged;
		public string target { get { return this._get_target(); } }
		protected string _get_target() { return this._target; }
		
		public event global::System.Action<int?> amountChanged;
		public int? amount { get { return this._get_amount(); } }
		protected int? _get_amount() { return this._amount; }
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// A base match ends the dispatch here, so a base field never reaches the local cases.
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			string field = path.Pop();
			// True means more names remain, which only a nested field could use.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "type":
				{
					if (!tmp)
					{
						this._type = global::haxe.lang.Runtime.toString(value);
						if (this.typeChanged != null)
						{
							this.typeChanged(this._type);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: type");
					}
				}
				break;
				case "target":
				{
					if (!tmp)
					{
						this._target = global::haxe.lang.Runtime.toString(value);
						if (this.targetChanged != null)
						{
							this.targetChanged(this._target);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: target");
					}
				}
				break;
				case "amount":
				{
					if (!tmp)
					{
						// A null value clears amount; any other value goes through toInt.
						this._amount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.amountChanged != null)
						{
							this.amountChanged(this._amount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: amount");
					}
				}
				break;
				default:
				{
					// Pushing the name back before returning false restores the stack for the
					// caller.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _type;
		protected string _target;
		protected int? _amount;
	}
}
