/*
 * Holds one member's standing in a clan war, built from a dynamic entry and then updated by
 * Dispatch. userId is read with no hasField check, so it is the only required field; the rest keep
 * 0 or null when absent. Most fields are scalars, whose Dispatch replaces the value and raises the
 * matching Changed event. currentBattle is the one nested object, so longer paths under it are
 * passed to its own Dispatch.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// One clan member in a war: attacks used, damage done, wins and the battle now fought.
	/// </summary>
	public class ClanWarMember : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarMember(object value)
		{
			// userId is required: it is read without a hasField test and converted with toString.
			this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "userId", 1106197254, true));
			if (global::haxe.root.Reflect.hasField(value, "attacksUsed"))
			{
				// Missing attacksUsed, warDamage, points and orderId all stay 0.
				this._attacksUsed = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "attacksUsed", 69059464, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "warDamage"))
			{
				this._warDamage = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "warDamage", 291304375, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "winsCount"))
			{
				// winsCount is an int?, so an absent field and a present-but-null field both give
				// null, and only a non-null value is converted. That keeps a real 0 distinct from
				// no value: null gives null, 3 gives 3.
				this._winsCount = ( (global::haxe.lang.Runtime.getField(value, "winsCount", 985454712, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "winsCount", 985454712, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "successfullDefenceCount"))
			{
				// successfullDefenceCount follows the same null-preserving rule as winsCount.
				this._successfullDefenceCount = ( (global::haxe.lang.Runtime.getField(value, "successfullDefenceCount", 1098865425, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "successfullDefenceCount", 1098865425, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "currentBattle"))
			{
				// When currentBattle is present it is wrapped in a ClanWarMemberCurrentBattleData;
				// when absent the field stays null.
				this._currentBattle = new global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData(global::haxe.lang.Runtime.getField(value, "currentBattle", 960054865, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "points"))
			{
				this._points = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "points", 1999508003, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "orderId"))
			{
				this._orderId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "orderId", 1940451337, true));
			}
			
		}
		
		public event global::System.Action<string> userIdChanged;
		public string userId { get { return this._get_userId(); } }
		protected string _get_userId() { return this._userId; }
		
		public event global::System.Action<int> attacksUsedChanged;
		public int attacksUsed { get { return this._get_attacksUsed(); } }
		protected int _get_attacksUsed() { return this._attacksUsed; }
		
		public event global::System.Action<int> warDamageChanged;
		public int warDamage { get { return this._get_warDamage(); } }
		protected int _get_warDamage() { return this._warDamage; }
		
		public event global::System.Action<int?> winsCountChanged;
		public int? winsCount { get { return this._get_winsCount(); } }
		protected int? _get_winsCount() { return this._winsCount; }
		
		public event global::System.Action<int?> successfullDefenceCountChanged;
		public int? successfullDefenceCount { get { return this._get_successfullDefenceCount(); } }
		protected int? _get_successfullDefenceCount() { return this._successfullDefenceCount; }
		
		public event global::System.Action<global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData> currentBattleChanged;
		public global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData currentBattle { get { return this._get_currentBattle(); } }
		protected global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData _get_currentBattle() { return this._currentBattle; }
		
		public event global::System.Action<int> pointsChanged;
		public int points { get { return this._get_points(); } }
		protected int _get_points() { return this._points; }
		
		public event global::System.Action<int> orderIdChanged;
		public int orderId { get { return this._get_orderId(); } }
		protected int _get_orderId() { return this._orderId; }
		
		/// <summary>
		/// Pops the field name for this level and checks whether deeper segments remain. Example: a
		/// path of currentBattle then endTime leaves one segment after the pop, so currentBattle's
		/// own Dispatch sets endTime. A path of only points leaves none, so points is replaced and
		/// pointsChanged fires.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "userId":
				{
					if (!tmp)
					{
						// A change message can replace userId like any other field, even though
						// the constructor requires it.
						this._userId = global::haxe.lang.Runtime.toString(value);
						if (this.userIdChanged != null)
						{
							this.userIdChanged(this._userId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: userId");
					}
				}
				break;
				case "attacksUsed":
				{
					if (!tmp)
					{
						// The new value is stored before the event fires, so handlers reading the
						// property see it; every scalar case here follows this order.
						this._attacksUsed = global::haxe.lang.Runtime.toInt(value);
						if (this.attacksUsedChanged != null)
						{
							this.attacksUsedChanged(this._attacksUsed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: attacksUsed");
					}
				}
				break;
				case "warDamage":
				{
					if (!tmp)
					{
						this._warDamage = global::haxe.lang.Runtime.toInt(value);
						if (this.warDamageChanged != null)
						{
							this.warDamageChanged(this._warDamage);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: warDamage");
					}
				}
				break;
				case "winsCount":
				{
					if (!tmp)
					{
						// Uses the same null handling as the constructor: null clears winsCount,
						// and anything else goes through toInt.
						this._winsCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.winsCountChanged != null)
						{
							this.winsCountChanged(this._winsCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: winsCount");
					}
				}
				break;
				case "successfullDefenceCount":
				{
					if (!tmp)
					{
						this._successfullDefenceCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.successfullDefenceCountChanged != null)
						{
							this.successfullDefenceCountChanged(this._successfullDefenceCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: successfullDefenceCount");
					}
				}
				break;
				case "currentBattle":
				{
					if (!tmp)
					{
						// Replacing the battle with null clears it. Otherwise a new
						// ClanWarMemberCurrentBattleData is built, and handlers receive that new
						// object.
						this._currentBattle = ( (value == default(object)) ? null : new global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData(value) );
						if (this.currentBattleChanged != null)
						{
							this.currentBattleChanged(this._currentBattle);
						}
					}
					else
					{
						// Deeper changes update the current battle in place; only its own events
						// fire, not currentBattleChanged.
						this.currentBattle.Dispatch(path, value);
					}
				}
				break;
				case "points":
				{
					if (!tmp)
					{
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
				case "orderId":
				{
					if (!tmp)
					{
						this._orderId = global::haxe.lang.Runtime.toInt(value);
						if (this.orderIdChanged != null)
						{
							this.orderIdChanged(this._orderId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: orderId");
					}
				}
				break;
				default:
				{
					// Unknown names are pushed back so the stack is unchanged, and false reports
					// that nothing was applied.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Backing fields. They are protected, and apart from subclasses only the constructor and
		/// Dispatch write them.
		/// </summary>
		protected string _userId;
		protected int _attacksUsed;
		protected int _warDamage;
		protected int? _winsCount;
		protected int? _successfullDefenceCount;
		protected global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData _currentBattle;
		protected int _points;
		protected int _orderId;
	}
}
