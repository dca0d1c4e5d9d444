/*
 * Holds the live state of one clan war. It is built once from a dynamic object and then kept
 * current by change messages. The constructor reads stage, members and startTime unconditionally.
 * Every other field is read only when Reflect.hasField finds it, so an absent one keeps its C#
 * default. Dispatch takes a path stack whose top names a field of this class: a one-segment path
 * replaces that field and raises its Changed event, while a longer path is handed down to the
 * stage or to one of the three dispatching dictionaries.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// The clan war the clan is in: its stage, its members and when it started.
	/// </summary>
	public class ClanWarData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarData(object value)
		{
			// Stage is required: it is wrapped in a ClanWarStage with no hasField check, unlike
			// the optional fields further down.
			this._stage = new global::lanvetor.rambo.clanData.ClanWarStage(global::haxe.lang.Runtime.getField(value, "stage", 67857086, true));
			// Each member entry keeps its key unchanged and has its value turned into a
			// ClanWarMember, so members holds ClanWarMember objects rather than raw entries.
			this._members = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanWarMember, global::lanvetor.rambo.clanData.ClanWarMember>((k) => k, (v) => new global::lanvetor.rambo.clanData.ClanWarMember(v), global::haxe.lang.Runtime.getField(value, "members", 443559129, true));
			// getField_f reads startTime straight as a double, again without a presence check.
			this._startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
			// From here on every field is optional; when it is missing the field stays null, 0 or,
			// for ownCarrierDestroyed, a null bool?.
			if (global::haxe.root.Reflect.hasField(value, "stageDurations"))
			{
				this._stageDurations = global::lanvetor.DataConvert.array<double>(global::haxe.lang.Runtime.getField(value, "stageDurations", 957253633, true), (v) => global::haxe.lang.Runtime.toDouble(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "ownCarrierDestroyed"))
			{
				// The raw value is fetched twice, once to test for null and once to convert it. A
				// present-but-null field therefore gives null rather than false, and only a
				// non-null value goes through toBool.
				this._ownCarrierDestroyed = ( (global::haxe.lang.Runtime.getField(value, "ownCarrierDestroyed", 1579490599, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "ownCarrierDestroyed", 1579490599, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "enemyClanId"))
			{
				this._enemyClanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "enemyClanId", 1824470457, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "uniqueId"))
			{
				this._uniqueId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "uniqueId", 1537898828, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "multiplier"))
			{
				// A missing multiplier leaves 0.0, not any neutral factor.
				this._multiplier = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "multiplier", 18409345, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "enemyCarrierHealth"))
			{
				this._enemyCarrierHealth = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "enemyCarrierHealth", 175390028, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroHealth"))
			{
				// Hero health entries are converted one by one with toInt; the dictionary's third
				// type argument is int?, while its stored type is int.
				this._heroHealth = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "heroHealth", 157223990, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "deadHeroes"))
			{
				// deadHeroes keeps every raw value exactly as it came, with no conversion, so
				// readers must cast entries themselves.
				this._deadHeroes = new global::lanvetor.DispatchingDictionary<string, object, object>((k) => k, (v) => v, global::haxe.lang.Runtime.getField(value, "deadHeroes", 2108577964, true));
			}
			
		}
		
		/// <summary>
		/// Each Changed event in this class is raised only by Dispatch, after the new value is
		/// stored; the constructor raises none.
		/// </summary>
		public event global::System.Action<global::lanvetor.rambo.clanData.ClanWarStage> stageChanged;
		public global::lanvetor.rambo.clanData.ClanWarStage stage { get { return this._get_stage(); } }
		protected global::lanvetor.rambo.clanData.ClanWarStage _get_stage() { return this._stage; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanWarMember, global::lanvetor.rambo.clanData.ClanWarMember>> membersChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanWarMember, global::lanvetor.rambo.clanData.ClanWarMember> members { get { return this._get_members(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanWarMember, global::lanvetor.rambo.clanData.ClanWarMember> _get_members() { return this._members; }
		
		public event global::System.Action<double> startTimeChanged;
		public double startTime { get { return this._get_startTime(); } }
		protected double _get_startTime() { return this._startTime; }
		
		public event global::System.Action<double[]> stageDurationsChanged;
		public double[] stageDurations { get { return this._get_stageDurations(); } }
		protected double[] _get_stageDurations() { return this._stageDurations; }
		
		public event global::System.Action<bool?> ownCarrierDestroyedChanged;
		public bool? ownCarrierDestroyed { get { return this._get_ownCarrierDestroyed(); } }
		protected bool? _get_ownCarrierDestroyed() { return this._ownCarrierDestroyed; }
		
		public event global::System.Action<string> enemyClanIdChanged;
		public string enemyClanId { get { return this._get_enemyClanId(); } }
		protected string _get_enemyClanId() { return this._enemyClanId; }
		
		public event global::System.Action<string> uniqueIdChanged;
		public string uniqueId { get { return this._get_uniqueId(); } }
		protected string _get_uniqueId() { return this._uniqueId; }
		
		public event global::System.Action<double> multiplierChanged;
		public double multiplier { get { return this._get_multiplier(); } }
		protected double _get_multiplier() { return this._multiplier; }
		
		public event global::System.Action<int> enemyCarrierHealthChanged;
		public int enemyCarrierHealth { get { return this._get_enemyCarrierHealth(); } }
		protected int _get_enemyCarrierHealth() { return this._enemyCarrierHealth; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> heroHealthChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> heroHealth { get { return this._get_heroHealth(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_heroHealth() { return this._heroHealth; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, object, object>> deadHeroesChanged;
		public global::lanvetor.DispatchingDictionary<string, object, object> deadHeroes { get { return this._get_deadHeroes(); } }
		protected global::lanvetor.DispatchingDictionary<string, object, object> _get_deadHeroes() { return this._deadHeroes; }
		
		/// <summary>
		/// Pops the top segment as the field name for this level, and tmp records whether deeper
		/// segments remain. The method returns true when the field was handled here or handed down,
		/// and false for a name this class does not own. Example: with members on top, then a
		/// member key, then points, the pop leaves two segments, so the remaining path goes to
		/// members.Dispatch.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "stage":
				{
					if (!tmp)
					{
						// Replacing the stage with null clears it, while any other value builds a
						// fresh ClanWarStage, so handlers get a new object rather than the old one
						// changed.
						this._stage = ( (value == default(object)) ? null : new global::lanvetor.rambo.clanData.ClanWarStage(value) );
						// The field is set before the event fires, so a handler that reads stage
						// already sees the new value.
						if (this.stageChanged != null)
						{
							this.stageChanged(this._stage);
						}
					}
					else
					{
						// A deeper path changes the existing stage in place; only the stage's own
						// events can fire, and stageChanged does not.
						this.stage.Dispatch(path, value);
					}
				}
				break;
				case "members":
				{
					if (!tmp)
					{
						// Replacing members rebuilds the whole dictionary with the same key and
						// ClanWarMember conversions the constructor uses; null clears it.
						this._members = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanWarMember, global::lanvetor.rambo.clanData.ClanWarMember>((k) => k, (v) => new global::lanvetor.rambo.clanData.ClanWarMember(v), value) );
						if (this.membersChanged != null)
						{
							this.membersChanged(this._members);
						}
					}
					else
					{
						// A deeper path, such as one member key and a field below it, goes to the
						// dictionary, which resolves the remaining segments itself.
						this.members.Dispatch(path, value);
					}
				}
				break;
				case "startTime":
				{
					if (!tmp)
					{
						this._startTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.startTimeChanged != null)
						{
							this.startTimeChanged(this._startTime);
						}
					}
					else
					{
						// A scalar field has no children, so a path that goes past it throws
						// instead of being ignored; every scalar case below does the same.
						throw new global::System.Exception("Invalid change dispatch: startTime");
					}
				}
				break;
				case "stageDurations":
				{
					if (!tmp)
					{
						this._stageDurations = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<double>(value, (v) => global::haxe.lang.Runtime.toDouble(v)) );
						if (this.stageDurationsChanged != null)
						{
							this.stageDurationsChanged(this._stageDurations);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: stageDurations");
					}
				}
				break;
				case "ownCarrierDestroyed":
				{
					if (!tmp)
					{
						// Null maps to a null bool? and any other value goes through toBool,
						// matching the constructor.
						this._ownCarrierDestroyed = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.ownCarrierDestroyedChanged != null)
						{
							this.ownCarrierDestroyedChanged(this._ownCarrierDestroyed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: ownCarrierDestroyed");
					}
				}
				break;
				case "enemyClanId":
				{
					if (!tmp)
					{
						this._enemyClanId = global::haxe.lang.Runtime.toString(value);
						if (this.enemyClanIdChanged != null)
						{
							this.enemyClanIdChanged(this._enemyClanId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: enemyClanId");
					}
				}
				break;
				case "uniqueId":
				{
					if (!tmp)
					{
						this._uniqueId = global::haxe.lang.Runtime.toString(value);
						if (this.uniqueIdChanged != null)
						{
							this.uniqueIdChanged(this._uniqueId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: uniqueId");
					}
				}
				break;
				case "multiplier":
				{
					if (!tmp)
					{
						this._multiplier = global::haxe.lang.Runtime.toDouble(value);
						if (this.multiplierChanged != null)
						{
							this.multiplierChanged(this._multiplier);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: multiplier");
					}
				}
				break;
				case "enemyCarrierHealth":
				{
					if (!tmp)
					{
						this._enemyCarrierHealth = global::haxe.lang.Runtime.toInt(value);
						if (this.enemyCarrierHealthChanged != null)
						{
							this.enemyCarrierHealthChanged(this._enemyCarrierHealth);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: enemyCarrierHealth");
					}
				}
				break;
				case "heroHealth":
				{
					if (!tmp)
					{
						// A whole replacement rebuilds the dictionary with toInt on each entry, as
						// the constructor does; null clears it.
						this._heroHealth = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.heroHealthChanged != null)
						{
							this.heroHealthChanged(this._heroHealth);
						}
					}
					else
					{
						// A nested change, such as one hero's health, goes to the dictionary, and
						// heroHealthChanged is not raised for it.
						this.heroHealth.Dispatch(path, value);
					}
				}
				break;
				case "deadHeroes":
				{
					if (!tmp)
					{
						// Raw values are stored unconverted here too, just as in the constructor.
						this._deadHeroes = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, object, object>((k) => k, (v) => v, value) );
						if (this.deadHeroesChanged != null)
						{
							this.deadHeroesChanged(this._deadHeroes);
						}
					}
					else
					{
						this.deadHeroes.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					// An unknown name is pushed back so the stack is left exactly as it came in,
					// and false tells the caller nothing was applied.
					path.Push(field);
					return false;
				}
			}
			
			// Reports true once any case ran, including the cases that handed the path down to a
			// child.
			return true;
		}
		
		/// <summary>
		/// Backing fields for the read-only properties. They are protected, and apart from
		/// subclasses only the constructor and Dispatch write them.
		/// </summary>
		protected global::lanvetor.rambo.clanData.ClanWarStage _stage;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanWarMember, global::lanvetor.rambo.clanData.ClanWarMember> _members;
		protected double _startTime;
		protected double[] _stageDurations;
		protected bool? _ownCarrierDestroyed;
		protected string _enemyClanId;
		protected string _uniqueId;
		protected double _multiplier;
		protected int _enemyCarrierHealth;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _heroHealth;
		protected global::lanvetor.DispatchingDictionary<string, object, object> _deadHeroes;
	}
}
