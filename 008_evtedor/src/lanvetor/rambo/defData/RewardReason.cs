/*
 * Turns a loosely typed record into a RewardReason holding yes/no flags, string identifiers, one
 * integer and five nested sub-records. The constructor is the only place data enters: it probes
 * each key, converts the value found to the field's type and stores it in a protected backing
 * field. Each public property then reads its field through a matching protected _get_ method, so
 * what callers see is fixed once construction returns. The five sub-records are built by their own
 * constructors from the sub-object found under their key.
 */
namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Read-only view of a loosely typed reward-reason record. Every member is optional: a key
	/// absent from the source leaves its field null, so callers must test for null rather than for
	/// false, zero or an empty string.
	/// </summary>
	public class RewardReason
	{
		/// <summary>
		/// Nothing requires exactly one reason to be present. A record of {buy: true, free: true}
		/// sets both buy and free, and a record with none of these 25 keys yields an object whose
		/// every property returns null.
		/// </summary>
		public RewardReason(object value)
		{
			// Each key is probed with hasField before it is read, so only keys actually present
			// are converted; a present key whose value is null still goes through the toBool,
			// toInt or toString conversion.
			unchecked
			{
				// The number passed to getField is the runtime's hash for that field name and must
				// stay paired with the string; the trailing true lets a missing field yield null
				// instead of throwing.
				if (global::haxe.root.Reflect.hasField(value, "blackMarket"))
				{
					// The cast to bool? keeps "present and false" distinct from "absent", which
					// stays null.
					this._blackMarket = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "blackMarket", 1359485147, true)) ));
				}
				
				// Example: from {buy: false} this block stores false, so buy returns false, while
				// every flag whose key is absent, such as cheat, still returns null.
				if (global::haxe.root.Reflect.hasField(value, "buy"))
				{
					this._buy = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "buy", 4899654, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "cheat"))
				{
					this._cheat = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "cheat", 1169594131, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "chest"))
				{
					// Kept as a string identifier, not as a nested object.
					this._chest = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "chest", 1169598145, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "clanChest"))
				{
					// The only integer among the reasons; it is nullable so that absence can be
					// told apart from zero.
					this._clanChest = (int?) global::haxe.lang.Runtime.toInt(((object) (global::haxe.lang.Runtime.getField(value, "clanChest", 1248560907, true)) ));
				}
				
				// Each block reads and writes only its own key and field, so the order of the
				// checks does not change the result, and a new key can be added as its own block
				// anywhere in the run.
				if (global::haxe.root.Reflect.hasField(value, "clanDonate"))
				{
					this._clanDonate = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "clanDonate", 1203327461, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "clanHeadhuntingMilestone"))
				{
					// Nested reasons are built from the sub-object eagerly, so a malformed
					// sub-object fails here, during construction, not on first access.
					this._clanHeadhuntingMilestone = new global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestone(((object) (global::haxe.lang.Runtime.getField(value, "clanHeadhuntingMilestone", 648485719, true)) ));
				}
				
				// clanHeadhuntingMilestoneRewards is built as its own type, separate from
				// clanHeadhuntingMilestone, although both read groupId and milestoneId. A record
				// carrying both keys therefore fills both fields with distinct objects.
				if (global::haxe.root.Reflect.hasField(value, "clanHeadhuntingMilestoneRewards"))
				{
					this._clanHeadhuntingMilestoneRewards = new global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestoneRewards(((object) (global::haxe.lang.Runtime.getField(value, "clanHeadhuntingMilestoneRewards", 1198922637, true)) ));
				}
				
				// The competition sub-record reads position, reasonSubType and userScore with no
				// hasField guards, so inside it a missing number cannot be told from zero, unlike
				// the nullable members at this level.
				if (global::haxe.root.Reflect.hasField(value, "competition"))
				{
					this._competition = new global::lanvetor.rambo.defData.RewardReason_competition(((object) (global::haxe.lang.Runtime.getField(value, "competition", 412517055, true)) ));
				}
				
				// String reasons go through toString rather than a plain cast, so the stored field
				// is a string or null whatever type the source value had.
				if (global::haxe.root.Reflect.hasField(value, "contract"))
				{
					this._contract = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "contract", 934403858, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "dailyReward"))
				{
					this._dailyReward = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "dailyReward", 1085880360, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "free"))
				{
					this._free = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "free", 1136827564, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "heroPartsCellBattle"))
				{
					this._heroPartsCellBattle = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "heroPartsCellBattle", 1365530336, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "inbox"))
				{
					this._inbox = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "inbox", 1041440582, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "lottery"))
				{
					this._lottery = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "lottery", 69220489, true)) ));
				}
				
				// mission is one of six string reasons, along with chest, contract, inbox, offer
				// and returnReward, so a test for it is a null check on the string rather than a
				// truth test.
				if (global::haxe.root.Reflect.hasField(value, "mission"))
				{
					this._mission = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "mission", 864337996, true)) ));
				}
				
				// The npcChain sub-object must supply four strings, but its constructor reads them
				// with lenient getField calls, so a present npcChain key with an incomplete
				// sub-object is still accepted here.
				if (global::haxe.root.Reflect.hasField(value, "npcChain"))
				{
					this._npcChain = new global::lanvetor.rambo.defData.RewardReason_npcChain(((object) (global::haxe.lang.Runtime.getField(value, "npcChain", 860273504, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "offer"))
				{
					this._offer = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "offer", 758375836, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "rare"))
				{
					this._rare = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "rare", 1269059874, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "returnReward"))
				{
					this._returnReward = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "returnReward", 1064359999, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "subscription"))
				{
					this._subscription = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "subscription", 906034973, true)) ));
				}
				
				// Example: {tournament: {position: 2}} makes tournament non-null with
				// tournament.position equal to 2, while {} leaves tournament null.
				if (global::haxe.root.Reflect.hasField(value, "tournament"))
				{
					this._tournament = new global::lanvetor.rambo.defData.RewardReason_tournament(((object) (global::haxe.lang.Runtime.getField(value, "tournament", 1585520105, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "tutorial"))
				{
					this._tutorial = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "tutorial", 45453214, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "videoOffer"))
				{
					this._videoOffer = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "videoOffer", 151135009, true)) ));
				}
				
				// vipReward is the last key probed; once this block ends, every field whose key
				// was never found keeps its default of null.
				if (global::haxe.root.Reflect.hasField(value, "vipReward"))
				{
					this._vipReward = (bool?) global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(value, "vipReward", 571062572, true)) ));
				}
				
			}
		}
		
		/// <summary>
		/// Backing fields are protected and set only by the constructor, so after construction the
		/// object is read-only to outside callers.
		/// </summary>
		protected bool? _blackMarket;
		
		protected bool? _buy;
		
		protected bool? _cheat;
		
		protected string _chest;
		
		protected int? _clanChest;
		
		protected bool? _clanDonate;
		
		/// <summary>
		/// Holds the instance built in the constructor; every read of the property returns this
		/// same instance, not a fresh copy.
		/// </summary>
		protected global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestone _clanHeadhuntingMilestone;
		
		protected global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestoneRewards _clanHeadhuntingMilestoneRewards;
		
		protected global::lanvetor.rambo.defData.RewardReason_competition _competition;
		
		protected string _contract;
		
		protected bool? _dailyReward;
		
		protected bool? _free;
		
		protected bool? _heroPartsCellBattle;
		
		protected string _inbox;
		
		protected bool? _lottery;
		
		protected string _mission;
		
		protected global::lanvetor.rambo.defData.RewardReason_npcChain _npcChain;
		
		protected string _offer;
		
		protected bool? _rare;
		
		protected string _returnReward;
		
		protected bool? _subscription;
		
		protected global::lanvetor.rambo.defData.RewardReason_tournament _tournament;
		
		protected bool? _tutorial;
		
		protected bool? _videoOffer;
		
		protected bool? _vipReward;
		
		/// <summary>
		/// The public properties go through protected _get_ methods; a subclass can change what a
		/// property returns by overriding behaviour there.
		/// </summary>
		public bool? vipReward
		{
			get
			{
				// In C#, vipReward == true is false for both null and false, so that test alone
				// cannot tell an absent key from a false flag; check HasValue first when the
				// difference matters.
				return ((bool?) this._get_vipReward() );
			}
			
		}
		
		
		public bool? videoOffer
		{
			get
			{
				return ((bool?) this._get_videoOffer() );
			}
			
		}
		
		
		public bool? tutorial
		{
			get
			{
				return ((bool?) this._get_tutorial() );
			}
			
		}
		
		
		/// <summary>
		/// Null-check before reading tournament.position, because this field stays null when the
		/// source had no tournament key.
		/// </summary>
		public global::lanvetor.rambo.defData.RewardReason_tournament tournament
		{
			get
			{
				return ((global::lanvetor.rambo.defData.RewardReason_tournament) this._get_tournament() );
			}
			
		}
		
		
		public bool? subscription
		{
			get
			{
				return ((bool?) this._get_subscription() );
			}
			
		}
		
		
		public string returnReward
		{
			get
			{
				return ((string) this._get_returnReward() );
			}
			
		}
		
		
		public bool? rare
		{
			get
			{
				return ((bool?) this._get_rare() );
			}
			
		}
		
		
		public string offer
		{
			get
			{
				return ((string) this._get_offer() );
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.RewardReason_npcChain npcChain
		{
			get
			{
				return ((global::lanvetor.rambo.defData.RewardReason_npcChain) this._get_npcChain() );
			}
			
		}
		
		
		public string mission
		{
			get
			{
				return ((string) this._get_mission() );
			}
			
		}
		
		
		public bool? lottery
		{
			get
			{
				return ((bool?) this._get_lottery() );
			}
			
		}
		
		
		public string inbox
		{
			get
			{
				return ((string) this._get_inbox() );
			}
			
		}
		
		
		public bool? heroPartsCellBattle
		{
			get
			{
				return ((bool?) this._get_heroPartsCellBattle() );
			}
			
		}
		
		
		public bool? free
		{
			get
			{
				return ((bool?) this._get_free() );
			}
			
		}
		
		
		public bool? dailyReward
		{
			get
			{
				return ((bool?) this._get_dailyReward() );
			}
			
		}
		
		
		public string contract
		{
			get
			{
				return ((string) this._get_contract() );
			}
			
		}
		
		
		/// <summary>
		/// Read competition.position and userScore only after a null check: those inner ints are
		/// never null, but the competition object itself may be.
		/// </summary>
		public global::lanvetor.rambo.defData.RewardReason_competition competition
		{
			get
			{
				return ((global::lanvetor.rambo.defData.RewardReason_competition) this._get_competition() );
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestoneRewards clanHeadhuntingMilestoneRewards
		{
			get
			{
				return ((global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestoneRewards) this._get_clanHeadhuntingMilestoneRewards() );
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestone clanHeadhuntingMilestone
		{
			get
			{
				return ((global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestone) this._get_clanHeadhuntingMilestone() );
			}
			
		}
		
		
		public bool? clanDonate
		{
			get
			{
				return ((bool?) this._get_clanDonate() );
			}
			
		}
		
		
		/// <summary>
		/// Test clanChest.HasValue before using the number, because clanChest.Value throws
		/// InvalidOperationException when the key was absent.
		/// </summary>
		public int? clanChest
		{
			get
			{
				return ((int?) this._get_clanChest() );
			}
			
		}
		
		
		public string chest
		{
			get
			{
				return ((string) this._get_chest() );
			}
			
		}
		
		
		public bool? cheat
		{
			get
			{
				return ((bool?) this._get_cheat() );
			}
			
		}
		
		
		public bool? buy
		{
			get
			{
				return ((bool?) this._get_buy() );
			}
			
		}
		
		
		/// <summary>
		/// blackMarket.GetValueOrDefault() turns an absent key into false, so use it only where
		/// absent and false mean the same thing.
		/// </summary>
		public bool? blackMarket
		{
			get
			{
				return ((bool?) this._get_blackMarket() );
			}
			
		}
		
		
		protected bool? _get_blackMarket()
		{
			// Returns the field as the constructor stored it; no conversion or lookup happens on
			// read, so repeated reads give the same value.
			return ((bool?) this._blackMarket );
		}
		
		
		protected bool? _get_buy()
		{
			return ((bool?) this._buy );
		}
		
		
		protected bool? _get_cheat()
		{
			return ((bool?) this._cheat );
		}
		
		
		protected string _get_chest()
		{
			return ((string) this._chest );
		}
		
		
		protected int? _get_clanChest()
		{
			return ((int?) this._clanChest );
		}
		
		
		protected bool? _get_clanDonate()
		{
			return ((bool?) this._clanDonate );
		}
		
		
		protected global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestone _get_clanHeadhuntingMilestone()
		{
			return ((global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestone) this._clanHeadhuntingMilestone );
		}
		
		
		protected global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestoneRewards _get_clanHeadhuntingMilestoneRewards()
		{
			return ((global::lanvetor.rambo.defData.RewardReason_clanHeadhuntingMilestoneRewards) this._clanHeadhuntingMilestoneRewards );
		}
		
		
		protected global::lanvetor.rambo.defData.RewardReason_competition _get_competition()
		{
			return ((global::lanvetor.rambo.defData.RewardReason_competition) this._competition );
		}
		
		
		protected string _get_contract()
		{
			return ((string) this._contract );
		}
		
		
		protected bool? _get_dailyReward()
		{
			return ((bool?) this._dailyReward );
		}
		
		
		protected bool? _get_free()
		{
			return ((bool?) this._free );
		}
		
		
		protected bool? _get_heroPartsCellBattle()
		{
			return ((bool?) this._heroPartsCellBattle );
		}
		
		
		protected string _get_inbox()
		{
			return ((string) this._inbox );
		}
		
		
		protected bool? _get_lottery()
		{
			return ((bool?) this._lottery );
		}
		
		
		protected string _get_mission()
		{
			return ((string) this._mission );
		}
		
		
		protected global::lanvetor.rambo.defData.RewardReason_npcChain _get_npcChain()
		{
			return ((global::lanvetor.rambo.defData.RewardReason_npcChain) this._npcChain );
		}
		
		
		protected string _get_offer()
		{
			return ((string) this._offer );
		}
		
		
		protected bool? _get_rare()
		{
			return ((bool?) this._rare );
		}
		
		
		protected string _get_returnReward()
		{
			return ((string) this._returnReward );
		}
		
		
		protected bool? _get_subscription()
		{
			return ((bool?) this._subscription );
		}
		
		
		protected global::lanvetor.rambo.defData.RewardReason_tournament _get_tournament()
		{
			return ((global::lanvetor.rambo.defData.RewardReason_tournament) this._tournament );
		}
		
		
		protected bool? _get_tutorial()
		{
			return ((bool?) this._tutorial );
		}
		
		
		protected bool? _get_videoOffer()
		{
			return ((bool?) this._videoOffer );
		}
		
		
		protected bool? _get_vipReward()
		{
			// The class has 25 backing fields, 25 getters and 25 public properties, one of each
			// per key. Adding a reason needs a field, a constructor block, a getter and a
			// property, all under the same key name.
			return ((bool?) this._vipReward );
		}
		
	}
}
