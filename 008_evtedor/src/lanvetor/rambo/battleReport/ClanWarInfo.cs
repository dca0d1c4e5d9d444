/*
 * Holds one clan's line in a clan war report: its name, logo number and the war counters warPoint,
 * attackUsed, winRate and carrierDamage. The constructor fills whichever of these the raw object
 * carries, and Dispatch later applies single-field updates addressed by a path stack. Each
 * property is read-only from outside; after construction only Dispatch writes the fields, storing
 * the converted value and then raising the matching Changed event with it.
 */
using haxe.lang;

namespace lanvetor.rambo.battleReport
{
	/// <summary>
	/// One side of a finished clan war in its report: the clan's name and logo and how it fought.
	/// </summary>
	public class ClanWarInfo : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Each key is checked with Reflect.hasField before it is read, so an absent key leaves the
		/// field at its C# default: null for name and 0 for the int counters. For example, an
		/// object with only name and winRate set yields logo, warPoint, attackUsed and
		/// carrierDamage of 0.
		/// </summary>
		public ClanWarInfo(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "logo"))
			{
				this._logo = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "logo", 1203216235, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "warPoint"))
			{
				this._warPoint = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "warPoint", 1182880264, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "attackUsed"))
			{
				this._attackUsed = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "attackUsed", 131350053, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "winRate"))
			{
				this._winRate = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "winRate", 1552180508, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "carrierDamage"))
			{
				this._carrierDamage = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "carrierDamage", 1411462279, true));
			}
			
		}
		
		/// <summary>
		/// Raised only by Dispatch, after _name is replaced. The constructor never raises any
		/// Changed event, so subscribers must read the initial values themselves.
		/// </summary>
		public event global::System.Action<string> nameChanged;
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public event global::System.Action<int> logoChanged;
		public int logo { get { return this._get_logo(); } }
		protected int _get_logo() { return this._logo; }
		
		public event global::System.Action<int> warPointChanged;
		public int warPoint { get { return this._get_warPoint(); } }
		protected int _get_warPoint() { return this._warPoint; }
		
		public event global::System.Action<int> attackUsedChanged;
		public int attackUsed { get { return this._get_attackUsed(); } }
		protected int _get_attackUsed() { return this._attackUsed; }
		
		public event global::System.Action<int> winRateChanged;
		public int winRate { get { return this._get_winRate(); } }
		protected int _get_winRate() { return this._winRate; }
		
		public event global::System.Action<int> carrierDamageChanged;
		public int carrierDamage { get { return this._get_carrierDamage(); } }
		protected int _get_carrierDamage() { return this._carrierDamage; }
		
		/// <summary>
		/// Applies one update whose target is named by the top of the path stack. Every field here
		/// is a leaf, so the path must end at the field. A deeper path under a known name throws.
		/// An unknown name is pushed back and false is returned, so a caller can try another target
		/// with the stack unchanged.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// True when segments remain below the popped name, meaning the update aims inside a
			// field that has no inner parts.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "name":
				{
					if (!tmp)
					{
						// The field is set before the event fires, so a handler that reads name
						// sees the new value.
						this._name = global::haxe.lang.Runtime.toString(value);
						if (this.nameChanged != null)
						{
							this.nameChanged(this._name);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: name");
					}
				}
				break;
				case "logo":
				{
					if (!tmp)
					{
						this._logo = global::haxe.lang.Runtime.toInt(value);
						if (this.logoChanged != null)
						{
							this.logoChanged(this._logo);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: logo");
					}
				}
				break;
				case "warPoint":
				{
					if (!tmp)
					{
						this._warPoint = global::haxe.lang.Runtime.toInt(value);
						if (this.warPointChanged != null)
						{
							this.warPointChanged(this._warPoint);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: warPoint");
					}
				}
				break;
				case "attackUsed":
				{
					if (!tmp)
					{
						this._attackUsed = global::haxe.lang.Runtime.toInt(value);
						if (this.attackUsedChanged != null)
						{
							this.attackUsedChanged(this._attackUsed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: attackUsed");
					}
				}
				break;
				case "winRate":
				{
					if (!tmp)
					{
						this._winRate = global::haxe.lang.Runtime.toInt(value);
						if (this.winRateChanged != null)
						{
							this.winRateChanged(this._winRate);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: winRate");
					}
				}
				break;
				case "carrierDamage":
				{
					if (!tmp)
					{
						this._carrierDamage = global::haxe.lang.Runtime.toInt(value);
						if (this.carrierDamageChanged != null)
						{
							this.carrierDamageChanged(this._carrierDamage);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: carrierDamage");
					}
				}
				break;
				default:
				{
					path.Push(field);
					return false;
				}
			}
			
			// Reached only after a known field was set; every other outcome returned false or
			// threw above.
			return true;
		}
		
		protected string _name;
		protected int _logo;
		protected int _warPoint;
		protected int _attackUsed;
		protected int _winRate;
		protected int _carrierDamage;
	}
}
