/*
 * Builds typed game-data objects from dynamic Haxe values and keeps them current through
 * path-based change dispatch. Each constructor reads named fields from the dynamic object: numbers
 * become truncating int casts or doubles, strings pass through Runtime.toString, and nested
 * objects or arrays become their own typed classes or fresh arrays. Each Dispatch pops one key off
 * a stack of path segments. A matching key with nothing left replaces the field and raises its
 * Changed event; a matching key with more segments is forwarded to the nested object or rejected
 * with an exception; an unknown key is pushed back and false is returned so another handler can
 * try it. The small Function subclasses keep a shared instance in a static field and supply the
 * key and value converters that DispatchingDictionary fields are built with.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Identity string function that can be called two ways: as a typed Delegate, or through the
	/// runtime's dynamic one-argument invoke, whose object-returning override is implemented here.
	/// </summary>
	public class SubscriptionChangeRecord_Dispatch_711__Fun_0 : haxe.lang.Function
	{
		/// <summary>
		/// Shared instance slot, null until a caller creates an instance and stores it; the shown
		/// callers of the sibling classes check it first and reuse what they find.
		/// </summary>
		public static SubscriptionChangeRecord_Dispatch_711__Fun_0 __hx_current;
		
		public SubscriptionChangeRecord_Dispatch_711__Fun_0() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// The runtime passes a numeric argument in the float slot and marks the object slot
			// with the undefined sentinel; otherwise the object slot carries the value. Either way
			// the argument is turned into a string before Delegate sees it.
			string k = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((string) (haxe.lang.Runtime.toString(__fn_float1))) : ((string) (haxe.lang.Runtime.toString(__fn_dyn1))));
			return this.Delegate(k);
		}
		
		public string Delegate(string k)
		{
			// Keys stay exactly the strings they were in the source object.
			return k;
		}
		
	}
	
	
	/// <summary>
	/// Value converter from a dynamic value to int. It overrides the double-returning invoke, so
	/// the int result widens to double for dynamic callers.
	/// </summary>
	public class SubscriptionChangeRecord_Dispatch_711__Fun : haxe.lang.Function
	{
		public static SubscriptionChangeRecord_Dispatch_711__Fun __hx_current;
		
		public SubscriptionChangeRecord_Dispatch_711__Fun() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// Same slot choice as the key converter, but a numeric argument is boxed as a double
			// rather than turned into a string.
			object v = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)));
			return this.Delegate(v);
		}
		
		public int Delegate(object v)
		{
			return ((int) (haxe.lang.Runtime.toInt(v)) );
		}
		
	}
	
	
	/// <summary>
	/// Same identity key conversion as the Dispatch variant, kept as a separate class with its own
	/// shared instance.
	/// </summary>
	public class SubscriptionChangeRecord_new_711__Fun_0 : haxe.lang.Function
	{
		public static SubscriptionChangeRecord_new_711__Fun_0 __hx_current;
		
		public SubscriptionChangeRecord_new_711__Fun_0() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((string) (haxe.lang.Runtime.toString(__fn_float1))) : ((string) (haxe.lang.Runtime.toString(__fn_dyn1))));
			return this.Delegate(k);
		}
		
		public string Delegate(string k)
		{
			return k;
		}
		
	}
	
	
	/// <summary>
	/// Same int value conversion as the Dispatch variant, with its own shared instance.
	/// </summary>
	public class SubscriptionChangeRecord_new_711__Fun : haxe.lang.Function
	{
		public static SubscriptionChangeRecord_new_711__Fun __hx_current;
		
		public SubscriptionChangeRecord_new_711__Fun() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			object v = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)));
			return this.Delegate(v);
		}
		
		public int Delegate(object v)
		{
			return ((int) (haxe.lang.Runtime.toInt(v)) );
		}
		
	}
	
	
	/// <summary>
	/// Holds an array of change records that is rebuilt whole on every records update. There is no
	/// per-element dispatch, so any path deeper than records is rejected.
	/// </summary>
	public class SubscriptionData : IDispatcher
	{
		/// <summary>
		/// Keeps the source array's order and is non-null once the constructor completes, because
		/// the constructor always allocates an array.
		/// </summary>
		protected SubscriptionChangeRecord[] _records;
		
		public SubscriptionData(object value)
		{
			// records is required: it is cast straight to an array with no presence check, so the
			// dynamic value must carry it.
			haxe.root.Array source = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "records", 821774530, true)) );
			int index = source.length;
			lanvetor.rambo.gameData.SubscriptionChangeRecord[] records = new lanvetor.rambo.gameData.SubscriptionChangeRecord[index];
			// The post-decrement fills slots from the last one down. For length 3 the body runs
			// with index 2, 1, 0 and stops when the test sees 0. An empty source allocates zero
			// slots and never enters the loop.
			while (index-- > 0)
			{
				records[index] = new lanvetor.rambo.gameData.SubscriptionChangeRecord(((object) (source.__get(index)) ));
			}
			
			this._records = records;
		}
		
		/// <summary>
		/// Returns the stored array itself, so elements a caller changes are shared with this
		/// object.
		/// </summary>
		public SubscriptionChangeRecord[] records { get { return this._get_records(); } }
		
		
		/// <summary>
		/// Raised after _records has been replaced, carrying the new array.
		/// </summary>
		public event System.Action<SubscriptionChangeRecord[]> recordsChanged;
		
		protected SubscriptionChangeRecord[] _get_records()
		{
			return this._records;
		}
		
		
		/// <summary>
		/// The next key sits on top of the path stack. Returns true when the change was applied
		/// here. Returns false, with the stack as it was, when the top key is not records.
		/// </summary>
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			string key = ((string) (path.Pop()) );
			// Any segment left after this key means the change targets something inside the field
			// rather than the field itself.
			bool remainder = ((bool) (( path.Count > 0 )) );
			bool isRecords = key == "records";
			if (isRecords)
			{
				if (! ( remainder ))
				{
					// The whole array is replaced, so a single change must carry the full new
					// list. value is cast straight to an array with no null branch.
					haxe.root.Array source = ((haxe.root.Array) (value) );
					int index = source.length;
					lanvetor.rambo.gameData.SubscriptionChangeRecord[] records = new lanvetor.rambo.gameData.SubscriptionChangeRecord[index];
					while (index-- > 0)
					{
						records[index] = new lanvetor.rambo.gameData.SubscriptionChangeRecord(((object) (source.__get(index)) ));
					}
					
					this._records = records;
					
					// An event with no subscribers is null, so the check keeps Invoke from
					// throwing a NullReferenceException.
					if (this.recordsChanged != null)
					{
						this.recordsChanged.Invoke(this._records);
					}
					
				}
				else
				{
					// A records array accepts only whole replacement, so a deeper path is an error
					// here rather than being passed on.
					throw new System.Exception("Invalid change dispatch: records");
				}
				
			}
			else
			{
				// Pushing the popped key back restores the stack the caller passed in, so a
				// subclass or an outer handler can try the same path.
				path.Push(key);
				return false;
			}
			
			
			return true;
		}
		
	}
	
	
	/// <summary>
	/// Holds one string with the same dispatch pattern as SubscriptionData: a whole replacement
	/// converts the value with Runtime.toString, and any deeper path throws.
	/// </summary>
	public class SubscriptionPaymentData : IDispatcher
	{
		protected string _orderId;
		
		public SubscriptionPaymentData(object value)
		{
			// orderId is read without a presence check and converted with Runtime.toString.
			this._orderId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "orderId", 1940451337, true));
		}
		
		public string orderId { get { return this._get_orderId(); } }
		
		
		public event System.Action<string> orderIdChanged;
		
		protected string _get_orderId()
		{
			return this._orderId;
		}
		
		
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			string key = ((string) (path.Pop()) );
			bool remainder = ((bool) (( path.Count > 0 )) );
			bool isOrderId = key == "orderId";
			if (isOrderId)
			{
				if (! ( remainder ))
				{
					this._orderId = haxe.lang.Runtime.toString(value);
					if (this.orderIdChanged != null)
					{
						this.orderIdChanged.Invoke(this._orderId);
					}
					
				}
				else
				{
					throw new System.Exception("Invalid change dispatch: orderId");
				}
				
			}
			else
			{
				path.Push(key);
				return false;
			}
			
			
			return true;
		}
		
	}
	
	
	/// <summary>
	/// Adds no fields and no dispatch of its own; construction and change handling come entirely
	/// from MapItem.
	/// </summary>
	public class SupplyMapItem : MapItem, IDispatcher
	{
		public SupplyMapItem(object value) : base(value)
		{
		}
		
	}
	
	
	/// <summary>
	/// Extends GlobalMapCell with a bonus hero string and a consumable reward. Its Dispatch gives
	/// the base handler the first try and only then checks its own two keys.
	/// </summary>
	public class TemporaryBuffCell : GlobalMapCell, IDispatcher
	{
		protected string _bonusHero;
		
		protected lanvetor.rambo.gameData.ConsumableRewardData _rewardConsumable;
		
		public TemporaryBuffCell(object value) : base(value)
		{
			// bonusHero and rewardConsumable are both read without a presence check.
			this._bonusHero = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "bonusHero", 440206905, true));
			// The nested reward object is wrapped in ConsumableRewardData, which can later receive
			// nested changes through its own Dispatch.
			this._rewardConsumable = new lanvetor.rambo.gameData.ConsumableRewardData(haxe.lang.Runtime.getField(value, "rewardConsumable", 1546421490, true));
		}
		
		public string bonusHero { get { return this._get_bonusHero(); } }
		
		public ConsumableRewardData rewardConsumable { get { return this._get_rewardConsumable(); } }
		
		
		public event System.Action<string> bonusHeroChanged;
		
		public event System.Action<lanvetor.rambo.gameData.ConsumableRewardData> rewardConsumableChanged;
		
		protected string _get_bonusHero()
		{
			return this._bonusHero;
		}
		
		
		protected lanvetor.rambo.gameData.ConsumableRewardData _get_rewardConsumable()
		{
			return this._rewardConsumable;
		}
		
		
		/// <summary>
		/// This overrides Dispatch, so GlobalMapCell must declare it virtual, abstract or override;
		/// the base sees every path first.
		/// </summary>
		public override bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			// A true result means the base consumed the change, and this class does nothing more.
			// The pop below relies on a false result leaving the stack unchanged, which is the
			// contract every handler in this document keeps. Example: for a path with bonusHero on
			// top, the base returns false, and the same key is popped again here and matches the
			// first case.
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			string key = ((string) (path.Pop()) );
			bool remainder = ((bool) (( path.Count > 0 )) );
			switch (key)
			{
				case "bonusHero":
				{
					if (! ( remainder ))
					{
						this._bonusHero = haxe.lang.Runtime.toString(value);
						if (this.bonusHeroChanged != null)
						{
							this.bonusHeroChanged.Invoke(this._bonusHero);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: bonusHero");
					}
					
					break;
				}
				
				
				case "rewardConsumable":
				{
					if (! ( remainder ))
					{
						// A whole replacement builds a fresh ConsumableRewardData, so later nested
						// changes reach the new instance and not one a subscriber kept earlier.
						this._rewardConsumable = new lanvetor.rambo.gameData.ConsumableRewardData(((object) (value) ));
						if (this.rewardConsumableChanged != null)
						{
							this.rewardConsumableChanged.Invoke(this._rewardConsumable);
						}
						
					}
					else
					{
						// The deeper path goes to the current reward with this key already popped.
						// The forwarded call's result is ignored, and this method still reports
						// true.
						this.rewardConsumable.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					// The key is unknown to both the base and this class, so it is restored for
					// the caller to try elsewhere.
					path.Push(key);
					return false;
				}
				
			}
			
			
			return true;
		}
		
	}
	
	
	/// <summary>
	/// Holds one tier string with the same single-key pattern: a whole replacement goes through
	/// Runtime.toString, and a deeper path throws.
	/// </summary>
	public class TierInfo : IDispatcher
	{
		protected string _tier;
		
		public TierInfo(object value)
		{
			// tier is required and read without a presence check.
			this._tier = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "tier", 1291633954, true));
		}
		
		public string tier { get { return this._get_tier(); } }
		
		
		public event System.Action<string> tierChanged;
		
		protected string _get_tier()
		{
			return this._tier;
		}
		
		
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			string key = ((string) (path.Pop()) );
			bool remainder = ((bool) (( path.Count > 0 )) );
			bool isTier = key == "tier";
			if (isTier)
			{
				if (! ( remainder ))
				{
					this._tier = haxe.lang.Runtime.toString(value);
					if (this.tierChanged != null)
					{
						this.tierChanged.Invoke(this._tier);
					}
					
				}
				else
				{
					throw new System.Exception("Invalid change dispatch: tier");
				}
				
			}
			else
			{
				path.Push(key);
				return false;
			}
			
			
			return true;
		}
		
	}
	
	
	/// <summary>
	/// Tournament state with two optional nested parts (the current season and the excludes
	/// dictionary), two required ints and an optional nullable score. Optional fields stay null
	/// when absent from the source. A dispatch with a null value sets them back to null.
	/// </summary>
	public class Tournament : IDispatcher
	{
		/// <summary>
		/// Null when the source has no current field. A nested dispatch into it needs it to be set.
		/// </summary>
		protected TournamentSeason _current;
		
		/// <summary>
		/// Null until an excludes field is present in the source or arrives through a change.
		/// </summary>
		protected DispatchingDictionary<string, int, System.Nullable<int>> _excludes;
		
		protected int _league;
		
		protected int _maxLeagueRewardReceived;
		
		/// <summary>
		/// Null both when absent at construction and after a dispatch with a null value, so it
		/// stays distinct from a score of 0.
		/// </summary>
		protected System.Nullable<int> _previousScore;
		
		public Tournament(object value)
		{
			// hasField tells an absent field apart from a present one; only present optional
			// fields are parsed.
			if (haxe.root.Reflect.hasField(value, "current"))
			{
				this._current = new lanvetor.rambo.gameData.TournamentSeason(haxe.lang.Runtime.getField(value, "current", 1273207865, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "excludes"))
			{
				Tournament _gthis = this;
				// Each converter is created on first use and stored in its class's static slot.
				// Later Tournament instances reuse it, so only the first construction allocates.
				lanvetor.rambo.gameData.Tournament_new_711__Fun_0 keyFunction = default(lanvetor.rambo.gameData.Tournament_new_711__Fun_0);
				if (( lanvetor.rambo.gameData.Tournament_new_711__Fun_0.__hx_current != null ))
				{
					keyFunction = lanvetor.rambo.gameData.Tournament_new_711__Fun_0.__hx_current;
				}
				else
				{
					keyFunction = new lanvetor.rambo.gameData.Tournament_new_711__Fun_0();
					lanvetor.rambo.gameData.Tournament_new_711__Fun_0.__hx_current = keyFunction;
				}
				
				// Only the typed Delegate is wrapped. The dictionary receives plain Func
				// delegates, not the dynamic Function objects.
				System.Func<string, string> keyConverter = new System.Func<string, string>(keyFunction.Delegate);
				lanvetor.rambo.gameData.Tournament_new_711__Fun valueFunction = default(lanvetor.rambo.gameData.Tournament_new_711__Fun);
				if (( lanvetor.rambo.gameData.Tournament_new_711__Fun.__hx_current != null ))
				{
					valueFunction = lanvetor.rambo.gameData.Tournament_new_711__Fun.__hx_current;
				}
				else
				{
					valueFunction = new lanvetor.rambo.gameData.Tournament_new_711__Fun();
					lanvetor.rambo.gameData.Tournament_new_711__Fun.__hx_current = valueFunction;
				}
				
				// The raw excludes object goes to DispatchingDictionary together with both
				// converters: keys stay as they are, and values go through Runtime.toInt.
				_gthis._excludes = new DispatchingDictionary<string, int, int?>(keyConverter, new System.Func<object, int>(valueFunction.Delegate), haxe.lang.Runtime.getField(value, "excludes", 557072473, true));
			}
			
			// Required numbers are read as doubles and cast to int, which truncates toward zero:
			// 3.0 gives 3 and 2.9 would give 2.
			this._league = ((int) (haxe.lang.Runtime.getField_f(value, "league", 376426415, true)) );
			this._maxLeagueRewardReceived = ((int) (haxe.lang.Runtime.getField_f(value, "maxLeagueRewardReceived", 617192579, true)) );
			if (haxe.root.Reflect.hasField(value, "previousScore"))
			{
				// A present previousScore is converted with Runtime.toInt and then wrapped as
				// int?.
				this._previousScore = ((int?) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "previousScore", 533561243, true))) );
			}
			
		}
		
		public int league { get { return this._get_league(); } }
		
		public int maxLeagueRewardReceived { get { return this._get_maxLeagueRewardReceived(); } }
		
		public TournamentSeason current { get { return this._get_current(); } }
		
		public DispatchingDictionary<string, int, int?> excludes { get { return this._get_excludes(); } }
		
		public int? previousScore { get { return this._get_previousScore(); } }
		
		
		public event System.Action<TournamentSeason> currentChanged;
		
		public event System.Action<DispatchingDictionary<string, int, int?>> excludesChanged;
		
		public event System.Action<int> leagueChanged;
		
		public event System.Action<int> maxLeagueRewardReceivedChanged;
		
		public event System.Action<int?> previousScoreChanged;
		
		protected lanvetor.rambo.gameData.TournamentSeason _get_current()
		{
			return this._current;
		}
		
		
		protected DispatchingDictionary<string, int, int?> _get_excludes()
		{
			return this._excludes;
		}
		
		
		protected int _get_league()
		{
			return this._league;
		}
		
		
		protected int _get_maxLeagueRewardReceived()
		{
			return this._maxLeagueRewardReceived;
		}
		
		
		protected int? _get_previousScore()
		{
			return this._previousScore;
		}
		
		
		/// <summary>
		/// Handles five keys. current and excludes accept nested paths and forward them; league,
		/// maxLeagueRewardReceived and previousScore accept only whole replacement.
		/// </summary>
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			string key = ((string) (path.Pop()) );
			bool remainder = ((bool) (( path.Count > 0 )) );
			switch (key)
			{
				case "current":
				{
					if (! ( remainder ))
					{
						// The field is reset first so that a null value clears the season; only a
						// non-null value is parsed into a new TournamentSeason. Subscribers are
						// notified in both cases, and get null when the season is cleared.
						this._current = default(lanvetor.rambo.gameData.TournamentSeason);
						if (( value != default(object) ))
						{
							this._current = new lanvetor.rambo.gameData.TournamentSeason(((object) (value) ));
						}
						
						if (this.currentChanged != null)
						{
							this.currentChanged.Invoke(this._current);
						}
						
					}
					else
					{
						// The season handles the rest of the path. For example, with current on
						// top and score beneath, TournamentSeason pops score and replaces it. This
						// needs current to be non-null, and the forwarded result is ignored.
						this.current.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "excludes":
				{
					if (! ( remainder ))
					{
						Tournament _gthis = this;
						// Stays null unless value is non-null, so a null value clears excludes and
						// the event reports null.
						DispatchingDictionary<string, int, int?> newExcludes = default(DispatchingDictionary<string, int, int?>);
						if (( value != default(object) ))
						{
							// These converter classes are separate from the constructor's, each
							// with its own shared instance, but they do the same conversions.
							lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun_0 keyFunction = default(lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun_0);
							if (( lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun_0.__hx_current != null ))
							{
								keyFunction = lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun_0.__hx_current;
							}
							else
							{
								keyFunction = new lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun_0();
								lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun_0.__hx_current = keyFunction;
							}
							
							System.Func<string, string> keyConverter = new System.Func<string, string>(keyFunction.Delegate);
							lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun valueFunction = default(lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun);
							if (( lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun.__hx_current != null ))
							{
								valueFunction = lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun.__hx_current;
							}
							else
							{
								valueFunction = new lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun();
								lanvetor.rambo.gameData.Tournament_Dispatch_711__Fun.__hx_current = valueFunction;
							}
							
							newExcludes = new DispatchingDictionary<string, int, int?>(keyConverter, new System.Func<object, int>(valueFunction.Delegate), value);
						}
						
						_gthis._excludes = newExcludes;
						if (this.excludesChanged != null)
						{
							this.excludesChanged.Invoke(this._excludes);
						}
						
					}
					else
					{
						// Entry-level changes go to the existing dictionary, which keeps the
						// converters it was built with. This needs excludes to be set.
						this.excludes.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "league":
				{
					if (! ( remainder ))
					{
						// A changed value is converted with Runtime.toInt, whereas the constructor
						// casts the double it reads.
						this._league = ((int) (haxe.lang.Runtime.toInt(value)) );
						if (this.leagueChanged != null)
						{
							this.leagueChanged.Invoke(this._league);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: league");
					}
					
					break;
				}
				
				
				case "maxLeagueRewardReceived":
				{
					if (! ( remainder ))
					{
						this._maxLeagueRewardReceived = ((int) (haxe.lang.Runtime.toInt(value)) );
						if (this.maxLeagueRewardReceivedChanged != null)
						{
							this.maxLeagueRewardReceivedChanged.Invoke(this._maxLeagueRewardReceived);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: maxLeagueRewardReceived");
					}
					
					break;
				}
				
				
				case "previousScore":
				{
					if (! ( remainder ))
					{
						// Same clear-then-parse order as current: a null value leaves
						// previousScore null, and the event carries null.
						this._previousScore = default(int?);
						if (( value != default(object) ))
						{
							this._previousScore = ((int?) (haxe.lang.Runtime.toInt(value)) );
						}
						
						if (this.previousScoreChanged != null)
						{
							this.previousScoreChanged.Invoke(this._previousScore);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: previousScore");
					}
					
					break;
				}
				
				
				default:
				{
					// The key is not a Tournament field, so it is restored and false is returned
					// for another handler.
					path.Push(key);
					return false;
				}
				
			}
			
			
			return true;
		}
		
	}
	
	
	/// <summary>
	/// Identity string key converter that the excludes branch of Tournament.Dispatch builds its
	/// dictionary with.
	/// </summary>
	public class Tournament_Dispatch_711__Fun_0 : haxe.lang.Function
	{
		public static Tournament_Dispatch_711__Fun_0 __hx_current;
		
		public Tournament_Dispatch_711__Fun_0() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((string) (haxe.lang.Runtime.toString(__fn_float1))) : ((string) (haxe.lang.Runtime.toString(__fn_dyn1))));
			return this.Delegate(k);
		}
		
		public string Delegate(string k)
		{
			return k;
		}
		
	}
	
	
	/// <summary>
	/// Int value converter that the excludes branch of Tournament.Dispatch builds its dictionary
	/// with.
	/// </summary>
	public class Tournament_Dispatch_711__Fun : haxe.lang.Function
	{
		public static Tournament_Dispatch_711__Fun __hx_current;
		
		public Tournament_Dispatch_711__Fun() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			object v = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)));
			return this.Delegate(v);
		}
		
		public int Delegate(object v)
		{
			return ((int) (haxe.lang.Runtime.toInt(v)) );
		}
		
	}
	
	
	/// <summary>
	/// Identity string key converter that the Tournament constructor builds excludes with.
	/// </summary>
	public class Tournament_new_711__Fun_0 : haxe.lang.Function
	{
		public static Tournament_new_711__Fun_0 __hx_current;
		
		public Tournament_new_711__Fun_0() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((string) (haxe.lang.Runtime.toString(__fn_float1))) : ((string) (haxe.lang.Runtime.toString(__fn_dyn1))));
			return this.Delegate(k);
		}
		
		public string Delegate(string k)
		{
			return k;
		}
		
	}
	
	
	/// <summary>
	/// Int value converter that the Tournament constructor builds excludes with.
	/// </summary>
	public class Tournament_new_711__Fun : haxe.lang.Function
	{
		public static Tournament_new_711__Fun __hx_current;
		
		public Tournament_new_711__Fun() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			object v = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)));
			return this.Delegate(v);
		}
		
		public int Delegate(object v)
		{
			return ((int) (haxe.lang.Runtime.toInt(v)) );
		}
		
	}
	
	
	/// <summary>
	/// One season: endTime, opponents and score are required, while result and id are optional.
	/// endTime is kept as a double, the only double-valued field among these classes.
	/// </summary>
	public class TournamentSeason : IDispatcher
	{
		protected double _endTime;
		
		protected string[] _opponents;
		
		protected TournamentSeason_result _result;
		
		protected int _score;
		
		protected string _id;
		
		public TournamentSeason(object value)
		{
			// getField_f returns the double unchanged, so fractional values survive here, unlike
			// the int fields.
			this._endTime = haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
			// opponents is required and copied element by element into a new string array through
			// Runtime.toString, filling from the end the same way as the records loop.
			haxe.root.Array source = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "opponents", 686403638, true)) );
			int index = source.length;
			string[] opponents = new string[index];
			while (index-- > 0)
			{
				opponents[index] = haxe.lang.Runtime.toString(source.__get(index));
			}
			
			this._opponents = opponents;
			
			// result is optional and stays null when absent.
			if (haxe.root.Reflect.hasField(value, "result"))
			{
				this._result = new lanvetor.rambo.gameData.TournamentSeason_result(haxe.lang.Runtime.getField(value, "result", 142895325, true));
			}
			
			// score is truncated to int by the cast, in the same way as the Tournament ints.
			this._score = ((int) (haxe.lang.Runtime.getField_f(value, "score", 2027516754, true)) );
			// The id the server gives the season; the client asks the tournament rating by it.
			if (haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
		}
		
		public double endTime { get { return this._get_endTime(); } }
		
		public string[] opponents { get { return this._get_opponents(); } }
		
		public TournamentSeason_result result { get { return this._get_result(); } }
		
		public int score { get { return this._get_score(); } }
		
		public string id { get { return this._get_id(); } }
		
		
		public event System.Action<double> endTimeChanged;
		
		public event System.Action<string[]> opponentsChanged;
		
		public event System.Action<TournamentSeason_result> resultChanged;
		
		public event System.Action<int> scoreChanged;
		
		public event System.Action<string> idChanged;
		
		protected double _get_endTime()
		{
			return this._endTime;
		}
		
		
		protected string[] _get_opponents()
		{
			return this._opponents;
		}
		
		
		protected TournamentSeason_result _get_result()
		{
			return this._result;
		}
		
		
		protected int _get_score()
		{
			return this._score;
		}
		
		
		protected string _get_id()
		{
			return this._id;
		}
		
		
		/// <summary>
		/// Only result accepts a nested path. opponents must be replaced whole, and unlike
		/// opponents in TournamentSeason_result it has no null branch, so the value must be an
		/// array.
		/// </summary>
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			string key = ((string) (path.Pop()) );
			bool remainder = ((bool) (( path.Count > 0 )) );
			switch (key)
			{
				case "endTime":
				{
					if (! ( remainder ))
					{
						this._endTime = ((double) (haxe.lang.Runtime.toDouble(value)) );
						if (this.endTimeChanged != null)
						{
							this.endTimeChanged.Invoke(this._endTime);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: endTime");
					}
					
					break;
				}
				
				
				case "opponents":
				{
					if (! ( remainder ))
					{
						// The new array replaces the old one rather than changing it in place, so
						// a subscriber that kept the old array still sees the old contents.
						haxe.root.Array source = ((haxe.root.Array) (value) );
						int index = source.length;
						string[] opponents = new string[index];
						while (index-- > 0)
						{
							opponents[index] = haxe.lang.Runtime.toString(source.__get(index));
						}
						
						this._opponents = opponents;
						
						if (this.opponentsChanged != null)
						{
							this.opponentsChanged.Invoke(this._opponents);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: opponents");
					}
					
					break;
				}
				
				
				case "result":
				{
					if (! ( remainder ))
					{
						// Cleared first so a null value removes the result; a non-null value is
						// parsed into a new TournamentSeason_result.
						this._result = default(lanvetor.rambo.gameData.TournamentSeason_result);
						if (( value != default(object) ))
						{
							this._result = new lanvetor.rambo.gameData.TournamentSeason_result(((object) (value) ));
						}
						
						if (this.resultChanged != null)
						{
							this.resultChanged.Invoke(this._result);
						}
						
					}
					else
					{
						// Nested changes to opponents, position or total go to the existing
						// result, which must be non-null; the forwarded result is ignored.
						this.result.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "score":
				{
					if (! ( remainder ))
					{
						this._score = ((int) (haxe.lang.Runtime.toInt(value)) );
						if (this.scoreChanged != null)
						{
							this.scoreChanged.Invoke(this._score);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: score");
					}
					
					break;
				}
				
				
				case "id":
				{
					if (! ( remainder ))
					{
						// A change can set an id even when the field was absent at construction.
						this._id = haxe.lang.Runtime.toString(value);
						if (this.idChanged != null)
						{
							this.idChanged.Invoke(this._id);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: id");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(key);
					return false;
				}
				
			}
			
			
			return true;
		}
		
	}
	
	
	/// <summary>
	/// Holds optional opponents and required position and total. None of its fields accepts a
	/// nested path, so every deeper path throws.
	/// </summary>
	public class TournamentSeason_result : IDispatcher
	{
		protected string[] _opponents;
		
		protected int _position;
		
		protected int _total;
		
		public TournamentSeason_result(object value)
		{
			// Unlike TournamentSeason, opponents is optional here and stays null when absent.
			if (haxe.root.Reflect.hasField(value, "opponents"))
			{
				haxe.root.Array source = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "opponents", 686403638, true)) );
				int index = source.length;
				string[] opponents = new string[index];
				while (index-- > 0)
				{
					opponents[index] = haxe.lang.Runtime.toString(source.__get(index));
				}
				
				this._opponents = opponents;
			}
			
			// position and total are required and truncated to int by the cast.
			this._position = ((int) (haxe.lang.Runtime.getField_f(value, "position", 1257939113, true)) );
			this._total = ((int) (haxe.lang.Runtime.getField_f(value, "total", 338842564, true)) );
		}
		
		public string[] opponents { get { return this._get_opponents(); } }
		
		public int position { get { return this._get_position(); } }
		
		public int total { get { return this._get_total(); } }
		
		
		public event System.Action<string[]> opponentsChanged;
		
		public event System.Action<int> positionChanged;
		
		public event System.Action<int> totalChanged;
		
		protected string[] _get_opponents()
		{
			return this._opponents;
		}
		
		
		protected int _get_position()
		{
			return this._position;
		}
		
		
		protected int _get_total()
		{
			return this._total;
		}
		
		
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			string key = ((string) (path.Pop()) );
			bool remainder = ((bool) (( path.Count > 0 )) );
			switch (key)
			{
				case "opponents":
				{
					if (! ( remainder ))
					{
						// Cleared first so a null value leaves opponents null. A non-null value
						// must be an array and is copied with the same back-to-front loop.
						this._opponents = default(string[]);
						if (( value != default(object) ))
						{
							haxe.root.Array source = ((haxe.root.Array) (value) );
							int index = source.length;
							string[] opponents = new string[index];
							while (index-- > 0)
							{
								opponents[index] = haxe.lang.Runtime.toString(source.__get(index));
							}
							
							this._opponents = opponents;
						}
						
						if (this.opponentsChanged != null)
						{
							this.opponentsChanged.Invoke(this._opponents);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: opponents");
					}
					
					break;
				}
				
				
				case "position":
				{
					if (! ( remainder ))
					{
						// Runtime.toInt converts the changed value before it is stored and
						// reported.
						this._position = ((int) (haxe.lang.Runtime.toInt(value)) );
						if (this.positionChanged != null)
						{
							this.positionChanged.Invoke(this._position);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: position");
					}
					
					break;
				}
				
				
				case "total":
				{
					if (! ( remainder ))
					{
						this._total = ((int) (haxe.lang.Runtime.toInt(value)) );
						if (this.totalChanged != null)
						{
							this.totalChanged.Invoke(this._total);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: total");
					}
					
					break;
				}
				
				
				default:
				{
					// The key is not one of the three fields, so it is restored and false is
					// returned.
					path.Push(key);
					return false;
				}
				
			}
			
			
			return true;
		}
		
	}
	
	
	/// <summary>
	/// Adds nothing to MapItem; construction and dispatch are inherited unchanged.
	/// </summary>
	public class TrainingCamp : MapItem, IDispatcher
	{
		public TrainingCamp(object value) : base(value)
		{
		}
		
	}
	
	
	/// <summary>
	/// Adds nothing to MapItem; construction and dispatch are inherited unchanged.
	/// </summary>
	public class TrainingGround : MapItem, IDispatcher
	{
		public TrainingGround(object value) : base(value)
		{
		}
		
	}
	
	
	/// <summary>
	/// Three required ints, each replaceable only as a whole. Nested paths throw, and unknown keys
	/// return false with the stack restored.
	/// </summary>
	public class TributeData : IDispatcher
	{
		protected int _cellCount;
		
		protected int _overfill;
		
		protected int _tribute;
		
		public TributeData(object value)
		{
			// Each count is read as a double and cast to int, truncating toward zero.
			this._cellCount = ((int) (haxe.lang.Runtime.getField_f(value, "cellCount", 996960205, true)) );
			this._overfill = ((int) (haxe.lang.Runtime.getField_f(value, "overfill", 1094293975, true)) );
			this._tribute = ((int) (haxe.lang.Runtime.getField_f(value, "tribute", 580645039, true)) );
		}
		
		public int tribute { get { return this._get_tribute(); } }
		
		public int overfill { get { return this._get_overfill(); } }
		
		public int cellCount { get { return this._get_cellCount(); } }
		
		
		public event System.Action<int> tributeChanged;
		
		public event System.Action<int> overfillChanged;
		
		public event System.Action<int> cellCountChanged;
		
		protected int _get_cellCount()
		{
			return this._cellCount;
		}
		
		
		protected int _get_overfill()
		{
			return this._overfill;
		}
		
		
		protected int _get_tribute()
		{
			return this._tribute;
		}
		
		
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			string key = ((string) (path.Pop()) );
			bool remainder = ((bool) (( path.Count > 0 )) );
			switch (key)
			{
				case "cellCount":
				{
					if (! ( remainder ))
					{
						this._cellCount = ((int) (haxe.lang.Runtime.toInt(value)) );
						if (this.cellCountChanged != null)
						{
							this.cellCountChanged.Invoke(this._cellCount);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: cellCount");
					}
					
					break;
				}
				
				
				case "overfill":
				{
					if (! ( remainder ))
					{
						this._overfill = ((int) (haxe.lang.Runtime.toInt(value)) );
						if (this.overfillChanged != null)
						{
							this.overfillChanged.Invoke(this._overfill);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: overfill");
					}
					
					break;
				}
				
				
				case "tribute":
				{
					if (! ( remainder ))
					{
						this._tribute = ((int) (haxe.lang.Runtime.toInt(value)) );
						if (this.tributeChanged != null)
						{
							this.tributeChanged.Invoke(this._tribute);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: tribute");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(key);
					return false;
				}
				
			}
			
			
			return true;
		}
		
	}
	
	
	/// <summary>
	/// Holds a dictionary of SquadTemplate values whose keys are ints parsed from the string keys
	/// of the source object.
	/// </summary>
	public class TroopTemplate : IDispatcher
	{
		protected DispatchingDictionary<int, SquadTemplate, SquadTemplate> _squads;
		
		public TroopTemplate(object value)
		{
			// squads is required: the constructor builds the dictionary with no presence check.
			TroopTemplate _gthis = this;
			lanvetor.rambo.gameData.TroopTemplate_new_711__Fun_0 keyFunction = default(lanvetor.rambo.gameData.TroopTemplate_new_711__Fun_0);
			if (( lanvetor.rambo.gameData.TroopTemplate_new_711__Fun_0.__hx_current != null ))
			{
				keyFunction = lanvetor.rambo.gameData.TroopTemplate_new_711__Fun_0.__hx_current;
			}
			else
			{
				keyFunction = new lanvetor.rambo.gameData.TroopTemplate_new_711__Fun_0();
				lanvetor.rambo.gameData.TroopTemplate_new_711__Fun_0.__hx_current = keyFunction;
			}
			
			// The key converter parses each string key with Std.parseInt, so a source key "3"
			// becomes the int key 3.
			System.Func<string, int> keyConverter = new System.Func<string, int>(keyFunction.Delegate);
			lanvetor.rambo.gameData.TroopTemplate_new_711__Fun valueFunction = default(lanvetor.rambo.gameData.TroopTemplate_new_711__Fun);
			if (( lanvetor.rambo.gameData.TroopTemplate_new_711__Fun.__hx_current != null ))
			{
				valueFunction = lanvetor.rambo.gameData.TroopTemplate_new_711__Fun.__hx_current;
			}
			else
			{
				valueFunction = new lanvetor.rambo.gameData.TroopTemplate_new_711__Fun();
				lanvetor.rambo.gameData.TroopTemplate_new_711__Fun.__hx_current = valueFunction;
			}
			
			// The value converter wraps each source value in a new SquadTemplate.
			_gthis._squads = new DispatchingDictionary<int, SquadTemplate, SquadTemplate>(keyConverter, new System.Func<object, SquadTemplate>(valueFunction.Delegate), haxe.lang.Runtime.getField(value, "squads", 1492251769, true));
		}
		
		public DispatchingDictionary<int, SquadTemplate, SquadTemplate> squads { get { return this._get_squads(); } }
		
		
		public event System.Action<DispatchingDictionary<int, SquadTemplate, SquadTemplate>> squadsChanged;
		
		protected DispatchingDictionary<int, SquadTemplate, SquadTemplate> _get_squads()
		{
			return this._squads;
		}
		
		
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			string key = ((string) (path.Pop()) );
			bool remainder = ((bool) (( path.Count > 0 )) );
			bool isSquads = key == "squads";
			if (isSquads)
			{
				if (! ( remainder ))
				{
					TroopTemplate _gthis = this;
					lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun_0 keyFunction = default(lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun_0);
					if (( lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun_0.__hx_current != null ))
					{
						keyFunction = lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun_0.__hx_current;
					}
					else
					{
						keyFunction = new lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun_0();
						lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun_0.__hx_current = keyFunction;
					}
					
					System.Func<string, int> keyConverter = new System.Func<string, int>(keyFunction.Delegate);
					lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun valueFunction = default(lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun);
					if (( lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun.__hx_current != null ))
					{
						valueFunction = lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun.__hx_current;
					}
					else
					{
						valueFunction = new lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun();
						lanvetor.rambo.gameData.TroopTemplate_Dispatch_711__Fun.__hx_current = valueFunction;
					}
					
					// A whole replacement builds a new dictionary with the Dispatch variant's
					// converters. There is no null branch, so the value is handed to
					// DispatchingDictionary as it comes.
					_gthis._squads = new DispatchingDictionary<int, SquadTemplate, SquadTemplate>(keyConverter, new System.Func<object, SquadTemplate>(valueFunction.Delegate), value);
					if (this.squadsChanged != null)
					{
						this.squadsChanged.Invoke(this._squads);
					}
					
				}
				else
				{
					// Deeper paths go to the existing dictionary, for example squads on top, then
					// a squad key, then a field inside that squad. The forwarded result is
					// ignored.
					this.squads.Dispatch(path, value);
				}
				
			}
			else
			{
				path.Push(key);
				return false;
			}
			
			
			return true;
		}
		
	}
	
	
	/// <summary>
	/// String-to-int key converter. It overrides the double-returning invoke, so the parsed int
	/// widens to double for dynamic callers.
	/// </summary>
	public class TroopTemplate_Dispatch_711__Fun_0 : haxe.lang.Function
	{
		public static TroopTemplate_Dispatch_711__Fun_0 __hx_current;
		
		public TroopTemplate_Dispatch_711__Fun_0() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			string k = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((string) (haxe.lang.Runtime.toString(__fn_float1))) : ((string) (haxe.lang.Runtime.toString(__fn_dyn1))));
			return this.Delegate(k);
		}
		
		public int Delegate(string k)
		{
			// Std.parseInt reads the leading integer from the key, and Runtime.toInt turns the
			// runtime's result into a plain int, so "12" gives 12.
			return ((int) (haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k))) );
		}
		
	}
	
	
	/// <summary>
	/// Value converter that builds a SquadTemplate from each dynamic entry; the object-returning
	/// override hands the new instance back to dynamic callers.
	/// </summary>
	public class TroopTemplate_Dispatch_711__Fun : haxe.lang.Function
	{
		public static TroopTemplate_Dispatch_711__Fun __hx_current;
		
		public TroopTemplate_Dispatch_711__Fun() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)));
			return this.Delegate(v);
		}
		
		public SquadTemplate Delegate(object v)
		{
			return new lanvetor.rambo.gameData.SquadTemplate(v);
		}
		
	}
	
	
	/// <summary>
	/// Same string-to-int key conversion as the Dispatch variant, used by the TroopTemplate
	/// constructor and holding its own shared instance.
	/// </summary>
	public class TroopTemplate_new_711__Fun_0 : haxe.lang.Function
	{
		public static TroopTemplate_new_711__Fun_0 __hx_current;
		
		public TroopTemplate_new_711__Fun_0() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			string k = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((string) (haxe.lang.Runtime.toString(__fn_float1))) : ((string) (haxe.lang.Runtime.toString(__fn_dyn1))));
			return this.Delegate(k);
		}
		
		public int Delegate(string k)
		{
			return ((int) (haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k))) );
		}
		
	}
	
	
	/// <summary>
	/// Same SquadTemplate value conversion as the Dispatch variant, used by the TroopTemplate
	/// constructor and holding its own shared instance.
	/// </summary>
	public class TroopTemplate_new_711__Fun : haxe.lang.Function
	{
		public static TroopTemplate_new_711__Fun __hx_current;
		
		public TroopTemplate_new_711__Fun() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v = (object.ReferenceEquals(__fn_dyn1, haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)));
			return this.Delegate(v);
		}
		
		public SquadTemplate Delegate(object v)
		{
			return new lanvetor.rambo.gameData.SquadTemplate(v);
		}
		
	}
	
	
	/// <summary>
	/// Holds one map id string with the single-key pattern: a whole replacement goes through
	/// Runtime.toString, and a deeper path throws.
	/// </summary>
	public class UnlockMapServiceData : IDispatcher
	{
		protected string _mapId;
		
		public UnlockMapServiceData(object value)
		{
			// mapId is required and read without a presence check.
			this._mapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "mapId", 52439447, true));
		}
		
		public string mapId { get { return this._get_mapId(); } }
		
		
		public event System.Action<string> mapIdChanged;
		
		protected string _get_mapId()
		{
			return this._mapId;
		}
		
		
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			string key = ((string) (path.Pop()) );
			bool remainder = ((bool) (( path.Count > 0 )) );
			bool isMapId = key == "mapId";
			if (isMapId)
			{
				if (! ( remainder ))
				{
					this._mapId = haxe.lang.Runtime.toString(value);
					if (this.mapIdChanged != null)
					{
						this.mapIdChanged.Invoke(this._mapId);
					}
					
				}
				else
				{
					throw new System.Exception("Invalid change dispatch: mapId");
				}
				
			}
			else
			{
				// The key is not mapId, so it is restored and false is returned for the caller to
				// route elsewhere.
				path.Push(key);
				return false;
			}
			
			
			return true;
		}
		
	}
}
