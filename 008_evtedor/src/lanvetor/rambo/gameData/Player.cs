using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The player's profile: name, experience, rating, resources and energy.
	/// </summary>
	public class Player : global::lanvetor.rambo.gameData.IDispatcher
	{
		public Player(object value)
		{
			this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			if (global::haxe.root.Reflect.hasField(value, "exp"))
			{
				this._exp = ( (global::haxe.lang.Runtime.getField(value, "exp", 5049501, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rating"))
			{
				this._rating = ( (global::haxe.lang.Runtime.getField(value, "rating", 998913053, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rating", 998913053, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "region"))
			{
				this._region = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "region", 9224436, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "renamesCount"))
			{
				this._renamesCount = ( (global::haxe.lang.Runtime.getField(value, "renamesCount", 1199903066, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "renamesCount", 1199903066, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanDonateExp"))
			{
				this._clanDonateExp = ( (global::haxe.lang.Runtime.getField(value, "clanDonateExp", 868347832, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "clanDonateExp", 868347832, true))) );
			}
			
			this._resources = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
			if (global::haxe.root.Reflect.hasField(value, "energy"))
			{
				this._energy = ( (global::haxe.lang.Runtime.getField(value, "energy", 2067310792, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "energy", 2067310792, true))) );
			}
			
		}
		
		public event global::System.Action<string> nameChanged;
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public event global::System.Action<int?> expChanged;
		public int? exp { get { return this._get_exp(); } }
		protected int? _get_exp() { return this._exp; }
		
		public event global::System.Action<int?> ratingChanged;
		public int? rating { get { return this._get_rating(); } }
		protected int? _get_rating() { return this._rating; }
		
		public event global::System.Action<string> regionChanged;
		public string region { get { return this._get_region(); } }
		protected string _get_region() { return this._region; }
		
		public event global::System.Action<int?> renamesCountChanged;
		public int? renamesCount { get { return this._get_renamesCount(); } }
		protected int? _get_renamesCount() { return this._renamesCount; }
		
		public event global::System.Action<int?> clanDonateExpChanged;
		public int? clanDonateExp { get { return this._get_clanDonateExp(); } }
		protected int? _get_clanDonateExp() { return this._clanDonateExp; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> resourcesChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> resources { get { return this._get_resources(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_resources() { return this._resources; }
		
		public event global::System.Action<int?> energyChanged;
		public int? energy { get { return this._get_energy(); } }
		protected int? _get_energy() { return this._energy; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "name":
				{
					if (!tmp)
					{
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
				case "exp":
				{
					if (!tmp)
					{
						this._exp = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.expChanged != null)
						{
							this.expChanged(this._exp);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: exp");
					}
				}
				break;
				case "rating":
				{
					if (!tmp)
					{
						this._rating = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.ratingChanged != null)
						{
							this.ratingChanged(this._rating);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: rating");
					}
				}
				break;
				case "region":
				{
					if (!tmp)
					{
						this._region = global::haxe.lang.Runtime.toString(value);
						if (this.regionChanged != null)
						{
							this.regionChanged(this._region);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: region");
					}
				}
				break;
				case "renamesCount":
				{
					if (!tmp)
					{
						this._renamesCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.renamesCountChanged != null)
						{
							this.renamesCountChanged(this._renamesCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: renamesCount");
					}
				}
				break;
				case "clanDonateExp":
				{
					if (!tmp)
					{
						this._clanDonateExp = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.clanDonateExpChanged != null)
						{
							this.clanDonateExpChanged(this._clanDonateExp);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: clanDonateExp");
					}
				}
				break;
				case "resources":
				{
					if (!tmp)
					{
						this._resources = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.resourcesChanged != null)
						{
							this.resourcesChanged(this._resources);
						}
					}
					else
					{
						this.resources.Dispatch(path, value);
					}
				}
				break;
				case "energy":
				{
					if (!tmp)
					{
						this._energy = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.energyChanged != null)
						{
							this.energyChanged(this._energy);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: energy");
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
		
		protected string _name;
		protected int? _exp;
		protected int? _rating;
		protected string _region;
		protected int? _renamesCount;
		protected int? _clanDonateExp;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _resources;
		protected int? _energy;
	}
}
