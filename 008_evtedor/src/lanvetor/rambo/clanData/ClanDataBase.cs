/*
 * Holds one clan's state, read from a dynamic object, and keeps it current through path-based
 * change dispatch. The constructor copies each field out of the raw value. It wraps nested objects
 * in ClanChestData, ClanHeadhuntingData, MapData and ClanWarData, and keyed collections in
 * DispatchingDictionary instances that convert keys and values through small cached function
 * objects. Dispatch takes a stack of field names. With one name left it replaces that field and
 * raises its Changed event; with more left it forwards the rest of the path to the nested object.
 * Outside code reads state through the public properties, which call protected _get_ methods.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.clanData
{
	public class ClanDataBase : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Optional fields are read only when Reflect.hasField finds them, so an absent one keeps
		/// its default of null. Every other field is read without a presence test, so the input is
		/// expected to carry those.
		/// </summary>
		public ClanDataBase(object value)
		{
			if (haxe.root.Reflect.hasField(value, "announcement"))
			{
				this._announcement = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "announcement", 1731488967, true));
			}
			
			// clanBaseLocation, description, id, name, isActive, open and the numeric fields have
			// no hasField guard, unlike announcement just above.
			this._clanBaseLocation = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "clanBaseLocation", 1064642652, true));
			if (haxe.root.Reflect.hasField(value, "clanChest"))
			{
				this._clanChest = new ClanChestData(haxe.lang.Runtime.getField(value, "clanChest", 1248560907, true));
			}
			
			this._description = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "description", 1595738364, true));
			// getField_f yields a double and the cast truncates toward zero, so an exp of 1500.7
			// becomes 1500 and -2.5 becomes -2; the same holds for logo, minLevel, minRating,
			// rating, warsTotal and warsWon.
			this._exp = (int) haxe.lang.Runtime.getField_f(value, "exp", 5049501, true);
			if (haxe.root.Reflect.hasField(value, "headhunting"))
			{
				this._headhunting = new ClanHeadhuntingData(haxe.lang.Runtime.getField(value, "headhunting", 1282690319, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "heroes"))
			{
				// Each converter is created once, stored in its static __hx_current slot, and
				// reused by every ClanDataBase built afterwards.
				ClanDataBase_new_711__Fun_6 heroKeyFun = ClanDataBase_new_711__Fun_6.__hx_current ?? (ClanDataBase_new_711__Fun_6.__hx_current = new ClanDataBase_new_711__Fun_6());
				ClanDataBase_new_711__Fun_5 heroValueFun = ClanDataBase_new_711__Fun_5.__hx_current ?? (ClanDataBase_new_711__Fun_5.__hx_current = new ClanDataBase_new_711__Fun_5());
				// Keys pass through unchanged as strings and each raw value becomes a new Hero;
				// the raw heroes object is handed to the dictionary together with both converters.
				this._heroes = new DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero>(new Func<string, string>(heroKeyFun.Delegate), new Func<object, lanvetor.rambo.gameData.Hero>(heroValueFun.Delegate), haxe.lang.Runtime.getField(value, "heroes", 138740456, true));
			}
			
			this._id = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._isActive = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "isActive", 1857019216, true));
			this._logo = (int) haxe.lang.Runtime.getField_f(value, "logo", 1203216235, true);
			if (haxe.root.Reflect.hasField(value, "map"))
			{
				this._map = new lanvetor.rambo.gameData.MapData(haxe.lang.Runtime.getField(value, "map", 5442204, true));
			}
			
			// Unlike heroes, members has no hasField test, so _members is built whether or not the
			// input carries a members field.
			ClanDataBase_new_711__Fun_4 memberKeyFun = ClanDataBase_new_711__Fun_4.__hx_current ?? (ClanDataBase_new_711__Fun_4.__hx_current = new ClanDataBase_new_711__Fun_4());
			ClanDataBase_new_711__Fun_3 memberValueFun = ClanDataBase_new_711__Fun_3.__hx_current ?? (ClanDataBase_new_711__Fun_3.__hx_current = new ClanDataBase_new_711__Fun_3());
			this._members = new DispatchingDictionary<string, ClanMember, ClanMember>(new Func<string, string>(memberKeyFun.Delegate), new Func<object, ClanMember>(memberValueFun.Delegate), haxe.lang.Runtime.getField(value, "members", 443559129, true));
			this._minLevel = (int) haxe.lang.Runtime.getField_f(value, "minLevel", 1771733650, true);
			this._minRating = (int) haxe.lang.Runtime.getField_f(value, "minRating", 349320015, true);
			this._name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			this._open = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "open", 1236534218, true));
			if (haxe.root.Reflect.hasField(value, "perksTrees"))
			{
				ClanDataBase_new_711__Fun_2 treeKeyFun = ClanDataBase_new_711__Fun_2.__hx_current ?? (ClanDataBase_new_711__Fun_2.__hx_current = new ClanDataBase_new_711__Fun_2());
				ClanDataBase_new_711__Fun treeValueFun = ClanDataBase_new_711__Fun.__hx_current ?? (ClanDataBase_new_711__Fun.__hx_current = new ClanDataBase_new_711__Fun());
				// perksTrees nests dictionaries: outer keys pass through as strings, and
				// ClanDataBase_new_711__Fun receives each raw tree and must return a
				// DispatchingDictionary<string, int, int?> for it.
				this._perksTrees = new DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>(new Func<string, string>(treeKeyFun.Delegate), new Func<object, DispatchingDictionary<string, int, int?>>(treeValueFun.Delegate), haxe.lang.Runtime.getField(value, "perksTrees", 1478286160, true));
			}
			
			this._rating = (int) haxe.lang.Runtime.getField_f(value, "rating", 998913053, true);
			if (haxe.root.Reflect.hasField(value, "tzOffset"))
			{
				// The offset stays null rather than 0 when the field is absent, so a missing
				// offset can be told apart from a zero one.
				this._tzOffset = haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "tzOffset", 1357535673, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "war"))
			{
				this._war = new ClanWarData(haxe.lang.Runtime.getField(value, "war", 5939496, true));
			}
			
			this._warsTotal = (int) haxe.lang.Runtime.getField_f(value, "warsTotal", 1632514425, true);
			this._warsWon = (int) haxe.lang.Runtime.getField_f(value, "warsWon", 218907595, true);
		}
		
		
		protected string _announcement;
		
		protected string _clanBaseLocation;
		
		/// <summary>
		/// Null when the input had no clanChest field or a dispatch assigned null to it; the same
		/// holds for _headhunting, _map and _war.
		/// </summary>
		protected ClanChestData _clanChest;
		
		protected string _description;
		
		protected int _exp;
		
		protected ClanHeadhuntingData _headhunting;
		
		/// <summary>
		/// Null when the input had no heroes field or a dispatch sent null for heroes.
		/// </summary>
		protected DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero> _heroes;
		
		protected string _id;
		
		protected bool _isActive;
		
		protected int _logo;
		
		protected lanvetor.rambo.gameData.MapData _map;
		
		protected DispatchingDictionary<string, ClanMember, ClanMember> _members;
		
		protected int _minLevel;
		
		protected int _minRating;
		
		protected string _name;
		
		protected bool _open;
		
		/// <summary>
		/// Null when the input had no perksTrees field or a dispatch sent null; otherwise maps each
		/// tree name to its own string-to-int dictionary.
		/// </summary>
		protected DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>> _perksTrees;
		
		protected int _rating;
		
		/// <summary>
		/// Nullable so that an absent or cleared offset reads as null instead of 0.
		/// </summary>
		protected double? _tzOffset;
		
		protected ClanWarData _war;
		
		protected int _warsTotal;
		
		protected int _warsWon;
		
		
		/// <summary>
		/// The public properties read state through these protected accessors, which are plain
		/// field reads with no side effects.
		/// </summary>
		protected string _get_announcement()
		{
			return this._announcement;
		}
		
		
		protected string _get_clanBaseLocation()
		{
			return this._clanBaseLocation;
		}
		
		
		protected ClanChestData _get_clanChest()
		{
			return this._clanChest;
		}
		
		
		protected string _get_description()
		{
			return this._description;
		}
		
		
		protected int _get_exp()
		{
			return this._exp;
		}
		
		
		protected ClanHeadhuntingData _get_headhunting()
		{
			return this._headhunting;
		}
		
		
		protected DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero> _get_heroes()
		{
			return this._heroes;
		}
		
		
		protected string _get_id()
		{
			return this._id;
		}
		
		
		protected bool _get_isActive()
		{
			return this._isActive;
		}
		
		
		protected int _get_logo()
		{
			return this._logo;
		}
		
		
		protected lanvetor.rambo.gameData.MapData _get_map()
		{
			return this._map;
		}
		
		
		protected DispatchingDictionary<string, ClanMember, ClanMember> _get_members()
		{
			return this._members;
		}
		
		
		protected int _get_minLevel()
		{
			return this._minLevel;
		}
		
		
		protected int _get_minRating()
		{
			return this._minRating;
		}
		
		
		protected string _get_name()
		{
			return this._name;
		}
		
		
		protected bool _get_open()
		{
			return this._open;
		}
		
		
		protected DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>> _get_perksTrees()
		{
			return this._perksTrees;
		}
		
		
		protected int _get_rating()
		{
			return this._rating;
		}
		
		
		protected double? _get_tzOffset()
		{
			return this._tzOffset;
		}
		
		
		protected ClanWarData _get_war()
		{
			return this._war;
		}
		
		
		protected int _get_warsTotal()
		{
			return this._warsTotal;
		}
		
		
		protected int _get_warsWon()
		{
			return this._warsWon;
		}
		
		
		/// <summary>
		/// Applies one change, described by a field path and a new value. The top of the stack
		/// names a field of this object, so a caller pushes the path innermost first: to change
		/// field x inside war, x is pushed before war. Returns true when the popped name is one of
		/// this class's fields. When it is not, the name is pushed back and false is returned, so
		/// another dispatcher can try the same path. For nested forwards the child's result is not
		/// inspected; true is returned once the name matched here.
		/// </summary>
		public virtual bool Dispatch(Stack<string> path, object value)
		{
			// The stack must hold at least one name, because Stack.Pop throws
			// InvalidOperationException on an empty stack.
			string key = path.Pop();
			// With the stack [war, x], the pop takes war and leaves [x], so hasMore is true and
			// the change goes to the war object.
			bool hasMore = path.Count > 0;
			switch (key)
			{
				case "announcement":
				{
					if (!hasMore)
					{
						// announcement maps a null value to null before conversion; most other
						// string fields pass value straight to Runtime.toString.
						this._announcement = value == null ? null : haxe.lang.Runtime.toString(value);
						// The event fires after the field is written, so a handler reading the
						// announcement property sees the new value. It fires even when the new
						// value equals the old one.
						if (this.announcementChanged != null)
						{
							this.announcementChanged.Invoke(this._announcement);
						}
						
					}
					else
					{
						// A scalar field has no children, so a longer path is rejected with an
						// exception instead of being ignored.
						throw new Exception("Invalid change dispatch: announcement");
					}
					
					break;
				}
				
				
				case "clanBaseLocation":
				{
					if (!hasMore)
					{
						this._clanBaseLocation = haxe.lang.Runtime.toString(value);
						if (this.clanBaseLocationChanged != null)
						{
							this.clanBaseLocationChanged.Invoke(this._clanBaseLocation);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: clanBaseLocation");
					}
					
					break;
				}
				
				
				case "clanChest":
				{
					if (!hasMore)
					{
						// A whole-object change builds a fresh ClanChestData from the raw value,
						// so the previous instance is replaced, not updated.
						this._clanChest = value == null ? null : new ClanChestData(value);
						if (this.clanChestChanged != null)
						{
							this.clanChestChanged.Invoke(this._clanChest);
						}
						
					}
					else
					{
						// With names left, the remaining stack goes to the current chest's own
						// Dispatch, and no clanChestChanged event is raised here.
						this.clanChest.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "description":
				{
					if (!hasMore)
					{
						this._description = haxe.lang.Runtime.toString(value);
						if (this.descriptionChanged != null)
						{
							this.descriptionChanged.Invoke(this._description);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: description");
					}
					
					break;
				}
				
				
				case "exp":
				{
					if (!hasMore)
					{
						this._exp = haxe.lang.Runtime.toInt(value);
						if (this.expChanged != null)
						{
							this.expChanged.Invoke(this._exp);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: exp");
					}
					
					break;
				}
				
				
				case "headhunting":
				{
					if (!hasMore)
					{
						this._headhunting = value == null ? null : new ClanHeadhuntingData(value);
						if (this.headhuntingChanged != null)
						{
							this.headhuntingChanged.Invoke(this._headhunting);
						}
						
					}
					else
					{
						this.headhunting.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "heroes":
				{
					if (!hasMore)
					{
						// Sending null clears heroes, and heroesChanged still fires, carrying
						// null.
						if (value == null)
						{
							this._heroes = null;
						}
						else
						{
							ClanDataBase_Dispatch_711__Fun_6 heroKeyFun = ClanDataBase_Dispatch_711__Fun_6.__hx_current ?? (ClanDataBase_Dispatch_711__Fun_6.__hx_current = new ClanDataBase_Dispatch_711__Fun_6());
							ClanDataBase_Dispatch_711__Fun_5 heroValueFun = ClanDataBase_Dispatch_711__Fun_5.__hx_current ?? (ClanDataBase_Dispatch_711__Fun_5.__hx_current = new ClanDataBase_Dispatch_711__Fun_5());
							// Dispatch uses its own cached converter pair, separate from the
							// constructor's, with the same behaviour: string keys kept as they are
							// and values wrapped in Hero.
							this._heroes = new DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero>(new Func<string, string>(heroKeyFun.Delegate), new Func<object, lanvetor.rambo.gameData.Hero>(heroValueFun.Delegate), value);
						}
						
						if (this.heroesChanged != null)
						{
							this.heroesChanged.Invoke(this._heroes);
						}
						
					}
					else
					{
						// A per-entry change goes to the existing dictionary, which receives the
						// stack with heroes already popped.
						this.heroes.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "id":
				{
					if (!hasMore)
					{
						this._id = haxe.lang.Runtime.toString(value);
						if (this.idChanged != null)
						{
							this.idChanged.Invoke(this._id);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: id");
					}
					
					break;
				}
				
				
				case "isActive":
				{
					if (!hasMore)
					{
						this._isActive = haxe.lang.Runtime.toBool(value);
						if (this.isActiveChanged != null)
						{
							this.isActiveChanged.Invoke(this._isActive);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: isActive");
					}
					
					break;
				}
				
				
				case "logo":
				{
					if (!hasMore)
					{
						this._logo = haxe.lang.Runtime.toInt(value);
						if (this.logoChanged != null)
						{
							this.logoChanged.Invoke(this._logo);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: logo");
					}
					
					break;
				}
				
				
				case "map":
				{
					if (!hasMore)
					{
						this._map = value == null ? null : new lanvetor.rambo.gameData.MapData(value);
						if (this.mapChanged != null)
						{
							this.mapChanged.Invoke(this._map);
						}
						
					}
					else
					{
						this.map.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "members":
				{
					if (!hasMore)
					{
						ClanDataBase_Dispatch_711__Fun_4 memberKeyFun = ClanDataBase_Dispatch_711__Fun_4.__hx_current ?? (ClanDataBase_Dispatch_711__Fun_4.__hx_current = new ClanDataBase_Dispatch_711__Fun_4());
						ClanDataBase_Dispatch_711__Fun_3 memberValueFun = ClanDataBase_Dispatch_711__Fun_3.__hx_current ?? (ClanDataBase_Dispatch_711__Fun_3.__hx_current = new ClanDataBase_Dispatch_711__Fun_3());
						// members has no null branch, unlike heroes and perksTrees: whatever value
						// arrives is handed to a new DispatchingDictionary.
						this._members = new DispatchingDictionary<string, ClanMember, ClanMember>(new Func<string, string>(memberKeyFun.Delegate), new Func<object, ClanMember>(memberValueFun.Delegate), value);
						if (this.membersChanged != null)
						{
							this.membersChanged.Invoke(this._members);
						}
						
					}
					else
					{
						this.members.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "minLevel":
				{
					if (!hasMore)
					{
						this._minLevel = haxe.lang.Runtime.toInt(value);
						if (this.minLevelChanged != null)
						{
							this.minLevelChanged.Invoke(this._minLevel);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: minLevel");
					}
					
					break;
				}
				
				
				case "minRating":
				{
					if (!hasMore)
					{
						this._minRating = haxe.lang.Runtime.toInt(value);
						if (this.minRatingChanged != null)
						{
							this.minRatingChanged.Invoke(this._minRating);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: minRating");
					}
					
					break;
				}
				
				
				case "name":
				{
					if (!hasMore)
					{
						this._name = haxe.lang.Runtime.toString(value);
						if (this.nameChanged != null)
						{
							this.nameChanged.Invoke(this._name);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: name");
					}
					
					break;
				}
				
				
				case "open":
				{
					if (!hasMore)
					{
						this._open = haxe.lang.Runtime.toBool(value);
						if (this.openChanged != null)
						{
							this.openChanged.Invoke(this._open);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: open");
					}
					
					break;
				}
				
				
				case "perksTrees":
				{
					if (!hasMore)
					{
						if (value == null)
						{
							this._perksTrees = null;
						}
						else
						{
							ClanDataBase_Dispatch_711__Fun_2 treeKeyFun = ClanDataBase_Dispatch_711__Fun_2.__hx_current ?? (ClanDataBase_Dispatch_711__Fun_2.__hx_current = new ClanDataBase_Dispatch_711__Fun_2());
							ClanDataBase_Dispatch_711__Fun treeValueFun = ClanDataBase_Dispatch_711__Fun.__hx_current ?? (ClanDataBase_Dispatch_711__Fun.__hx_current = new ClanDataBase_Dispatch_711__Fun());
							// Each inner tree is built by ClanDataBase_Dispatch_711__Fun, which
							// returns a DispatchingDictionary with string keys and int values.
							this._perksTrees = new DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>(new Func<string, string>(treeKeyFun.Delegate), new Func<object, DispatchingDictionary<string, int, int?>>(treeValueFun.Delegate), value);
						}
						
						if (this.perksTreesChanged != null)
						{
							this.perksTreesChanged.Invoke(this._perksTrees);
						}
						
					}
					else
					{
						this.perksTrees.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "rating":
				{
					if (!hasMore)
					{
						this._rating = haxe.lang.Runtime.toInt(value);
						if (this.ratingChanged != null)
						{
							this.ratingChanged.Invoke(this._rating);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: rating");
					}
					
					break;
				}
				
				
				case "tzOffset":
				{
					if (!hasMore)
					{
						// A null value yields a null offset rather than 0. The cast gives both
						// branches of the conditional the type double?.
						this._tzOffset = value == null ? (double?) null : haxe.lang.Runtime.toDouble(value);
						if (this.tzOffsetChanged != null)
						{
							this.tzOffsetChanged.Invoke(this._tzOffset);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: tzOffset");
					}
					
					break;
				}
				
				
				case "war":
				{
					if (!hasMore)
					{
						this._war = value == null ? null : new ClanWarData(value);
						if (this.warChanged != null)
						{
							this.warChanged.Invoke(this._war);
						}
						
					}
					else
					{
						this.war.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "warsTotal":
				{
					if (!hasMore)
					{
						this._warsTotal = haxe.lang.Runtime.toInt(value);
						if (this.warsTotalChanged != null)
						{
							this.warsTotalChanged.Invoke(this._warsTotal);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: warsTotal");
					}
					
					break;
				}
				
				
				case "warsWon":
				{
					if (!hasMore)
					{
						this._warsWon = haxe.lang.Runtime.toInt(value);
						if (this.warsWonChanged != null)
						{
							this.warsWonChanged.Invoke(this._warsWon);
						}
						
					}
					else
					{
						throw new Exception("Invalid change dispatch: warsWon");
					}
					
					break;
				}
				
				
				default:
				{
					// Pushing the name back leaves the stack as it was received, so the caller can
					// hand the same path to another dispatcher.
					path.Push(key);
					return false;
				}
				
			}
			
			// Every matched name reaches this point, including those forwarded to a nested object.
			return true;
		}
		
		
		/// <summary>
		/// Read-only views over the protected getters, holding no state of their own; writes come
		/// through the constructor or Dispatch.
		/// </summary>
		public int warsWon { get { return this._get_warsWon(); } }
		
		public int warsTotal { get { return this._get_warsTotal(); } }
		
		public ClanWarData war { get { return this._get_war(); } }
		
		public double? tzOffset { get { return this._get_tzOffset(); } }
		
		public int rating { get { return this._get_rating(); } }
		
		public DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>> perksTrees { get { return this._get_perksTrees(); } }
		
		public bool open { get { return this._get_open(); } }
		
		public string name { get { return this._get_name(); } }
		
		public int minRating { get { return this._get_minRating(); } }
		
		public int minLevel { get { return this._get_minLevel(); } }
		
		public DispatchingDictionary<string, ClanMember, ClanMember> members { get { return this._get_members(); } }
		
		public lanvetor.rambo.gameData.MapData map { get { return this._get_map(); } }
		
		public int logo { get { return this._get_logo(); } }
		
		public bool isActive { get { return this._get_isActive(); } }
		
		public string id { get { return this._get_id(); } }
		
		public DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero> heroes { get { return this._get_heroes(); } }
		
		public ClanHeadhuntingData headhunting { get { return this._get_headhunting(); } }
		
		public int exp { get { return this._get_exp(); } }
		
		public string description { get { return this._get_description(); } }
		
		public ClanChestData clanChest { get { return this._get_clanChest(); } }
		
		public string clanBaseLocation { get { return this._get_clanBaseLocation(); } }
		
		public string announcement { get { return this._get_announcement(); } }
		
		/// <summary>
		/// Within this class only Dispatch raises these events, one per field; the constructor sets
		/// the fields without raising any.
		/// </summary>
		public event Action<string> announcementChanged;
		
		public event Action<string> clanBaseLocationChanged;
		
		public event Action<ClanChestData> clanChestChanged;
		
		public event Action<string> descriptionChanged;
		
		public event Action<int> expChanged;
		
		public event Action<ClanHeadhuntingData> headhuntingChanged;
		
		public event Action<DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero>> heroesChanged;
		
		public event Action<string> idChanged;
		
		public event Action<bool> isActiveChanged;
		
		public event Action<int> logoChanged;
		
		public event Action<lanvetor.rambo.gameData.MapData> mapChanged;
		
		public event Action<DispatchingDictionary<string, ClanMember, ClanMember>> membersChanged;
		
		public event Action<int> minLevelChanged;
		
		public event Action<int> minRatingChanged;
		
		public event Action<string> nameChanged;
		
		public event Action<int> ratingChanged;
		
		public event Action<bool> openChanged;
		
		public event Action<DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>> perksTreesChanged;
		
		public event Action<double?> tzOffsetChanged;
		
		public event Action<ClanWarData> warChanged;
		
		public event Action<int> warsTotalChanged;
		
		public event Action<int> warsWonChanged;
		
	}
}
