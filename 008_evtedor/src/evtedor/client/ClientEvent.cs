/*
 * Defines a closed set of client-side event kinds as tagged values, each case a sealed subclass of
 * the shared haxe.lang.Enum base. Callers build events through the static factory methods on
 * ClientEvent, or use the single shared ClanRequestRejected instance, which has no payload. Every
 * case passes a fixed index to the base constructor, and that index must equal the case's position
 * in __hx_constructs. Each case with a payload stores its arguments in readonly fields and exposes
 * them the same way through getParams, GetHashCode, Equals and toString. That keeps tag, index,
 * parameters, hash and equality consistent across all fourteen cases.
 */
using haxe.root;

namespace evtedor.client {
	/// <summary>
	/// Base of all event cases. The protected constructor means instances come only from the
	/// subclasses below, reached through the static members of this class.
	/// </summary>
	public class ClientEvent : global::haxe.lang.Enum {
		
		/// <summary>
		/// The index picks the case. Its value is the position of the case's name in
		/// __hx_constructs, for example 4 for ClanRequestRejected.
		/// </summary>
		protected ClientEvent(int index) : base(index) {
			
		}
		
		
		/// <summary>
		/// The parameterless case is held as one shared static instance instead of a factory
		/// method, so every use of ClanRequestRejected refers to the same object.
		/// </summary>
		public static readonly ClientEvent ClanRequestRejected = new evtedor.client.ClientEvent_ClanRequestRejected();
		/// <summary>
		/// The order here is the index order used by the subclasses, 0 for OfferGenerated through
		/// 13 for SubscriptionRenewed. Inserting or reordering a name means updating the matching
		/// base(n) call and the index passed to paramsGetHashCode in that case.
		/// </summary>
		protected static readonly string[] __hx_constructs = new string[]{"OfferGenerated", "ClanCreated", "ClanRemoved", "ClanCreateError", "ClanRequestRejected", "ClanDonateLevelReached", "NameChanged", "NpcChainSpawned", "GlobalMapCellLost", "HeroAbilitiesChanged", "OfferwallAwardReceived", "VideoRewardReceived", "DefenceHeroesRemoved", "SubscriptionRenewed"};
		
		/// <summary>
		/// Each factory returns a new instance on every call, so two events built from the same
		/// arguments are different objects. They compare equal only through the field-by-field
		/// Equals overrides.
		/// </summary>
		public static ClientEvent OfferGenerated(string tier, string slot) { return new evtedor.client.ClientEvent_OfferGenerated(tier, slot); }
		public static ClientEvent ClanCreated(object clan, bool join) { return new evtedor.client.ClientEvent_ClanCreated(clan, join); }
		public static ClientEvent ClanRemoved(bool kicked) { return new evtedor.client.ClientEvent_ClanRemoved(kicked); }
		public static ClientEvent ClanCreateError(string error) { return new evtedor.client.ClientEvent_ClanCreateError(error); }
		public static ClientEvent ClanDonateLevelReached(int level) { return new evtedor.client.ClientEvent_ClanDonateLevelReached(level); }
		public static ClientEvent NameChanged(string oldName, string newName, int renameCount, int cost) { return new evtedor.client.ClientEvent_NameChanged(oldName, newName, renameCount, cost); }
		public static ClientEvent NpcChainSpawned(object @event) { return new evtedor.client.ClientEvent_NpcChainSpawned(@event); }
		public static ClientEvent GlobalMapCellLost(string cellId) { return new evtedor.client.ClientEvent_GlobalMapCellLost(cellId); }
		public static ClientEvent HeroAbilitiesChanged(int heroId) { return new evtedor.client.ClientEvent_HeroAbilitiesChanged(heroId); }
		public static ClientEvent OfferwallAwardReceived(int amount, string currency) { return new evtedor.client.ClientEvent_OfferwallAwardReceived(amount, currency); }
		public static ClientEvent VideoRewardReceived(object videoRewardReceivedData) { return new evtedor.client.ClientEvent_VideoRewardReceived(videoRewardReceivedData); }
		public static ClientEvent DefenceHeroesRemoved(global::haxe.root.Array removedHeroes, string reasonText) { return new evtedor.client.ClientEvent_DefenceHeroesRemoved(removedHeroes, reasonText); }
		public static ClientEvent SubscriptionRenewed(string productId) { return new evtedor.client.ClientEvent_SubscriptionRenewed(productId); }
	}
	/// <summary>
	/// Case index 0, carrying two strings. This class sets the pattern every payload-carrying case
	/// below follows.
	/// </summary>
	public sealed class ClientEvent_OfferGenerated : evtedor.client.ClientEvent {
		
		/// <summary>
		/// base(0) ties this case to the first entry of __hx_constructs.
		/// </summary>
		public ClientEvent_OfferGenerated(string tier, string slot) 
		: base(0) {
			this.tier = tier;
			this.slot = slot;
		}
		
		
		public readonly string tier;
		
		public readonly string slot;
		
		/// <summary>
		/// Returns the payload in constructor argument order. A fresh array is built on each call,
		/// so changing it does not change the event.
		/// </summary>
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.tier, this.slot});
		}
		
		
		/// <summary>
		/// Matches the name at index 0 of __hx_constructs and the name passed to paramsToString
		/// below.
		/// </summary>
		public override string getTag() {
			return "OfferGenerated";
		}
		
		
		/// <summary>
		/// The hash mixes the case index with the same fields Equals compares, in the same order. A
		/// field added to one of these must be added to both, or equal events could hash
		/// differently.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(0, new object[]{this.tier, this.slot});
		}
		
		
		/// <summary>
		/// Equality runs in three steps: same reference, then same case, then each field in
		/// declaration order through Type.enumEq.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			// The class is sealed, so a successful cast means the other object is exactly this
			// case. Any other case, or null, yields a null cast and returns false.
			evtedor.client.ClientEvent_OfferGenerated a = other as evtedor.client.ClientEvent_OfferGenerated;
			if ((a == null)) {
				return false;
			}
			
			// Fields are compared one at a time with an early exit, so later fields are skipped
			// once one differs.
			if ((!global::haxe.root.Type.enumEq(this.tier, a.tier))) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.slot, a.slot))) {
				return false;
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Formats the tag followed by the payload, in the same field order as getParams.
		/// </summary>
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("OfferGenerated", new object[]{this.tier, this.slot});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 1. The clan payload is an untyped object, so its equality rests entirely on what
	/// Type.enumEq does with whatever is passed in.
	/// </summary>
	public sealed class ClientEvent_ClanCreated : evtedor.client.ClientEvent {
		
		public ClientEvent_ClanCreated(object clan, bool join) 
		: base(1) {
			this.clan = clan;
			this.join = join;
		}
		
		
		public readonly object clan;
		
		public readonly bool join;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.clan, this.join});
		}
		
		
		public override string getTag() {
			return "ClanCreated";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(1, new object[]{this.clan, this.join});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_ClanCreated a = other as evtedor.client.ClientEvent_ClanCreated;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.clan, a.clan))) {
				return false;
			}
			
			// The bool is boxed so it can go through the same object-based comparison as the
			// reference fields.
			if ((!global::haxe.root.Type.enumEq(((object) (this.join) ), ((object) (a.join) )))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ClanCreated", new object[]{this.clan, this.join});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 2, with a single flag as its payload.
	/// </summary>
	public sealed class ClientEvent_ClanRemoved : evtedor.client.ClientEvent {
		
		public ClientEvent_ClanRemoved(bool kicked) 
		: base(2) {
			this.kicked = kicked;
		}
		
		
		public readonly bool kicked;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.kicked});
		}
		
		
		public override string getTag() {
			return "ClanRemoved";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(2, new object[]{this.kicked});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_ClanRemoved a = other as evtedor.client.ClientEvent_ClanRemoved;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(((object) (this.kicked) ), ((object) (a.kicked) )))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ClanRemoved", new object[]{this.kicked});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 3, carrying an error string.
	/// </summary>
	public sealed class ClientEvent_ClanCreateError : evtedor.client.ClientEvent {
		
		public ClientEvent_ClanCreateError(string error) 
		: base(3) {
			this.error = error;
		}
		
		
		public readonly string error;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.error});
		}
		
		
		public override string getTag() {
			return "ClanCreateError";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(3, new object[]{this.error});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_ClanCreateError a = other as evtedor.client.ClientEvent_ClanCreateError;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.error, a.error))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ClanCreateError", new object[]{this.error});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 4, the only case with no payload. It overrides only getTag and leaves getParams,
	/// hashing, equality and string formatting to the base class.
	/// </summary>
	public sealed class ClientEvent_ClanRequestRejected : evtedor.client.ClientEvent {
		
		/// <summary>
		/// Reached only through the static ClanRequestRejected field, and it passes index 4 to
		/// match the position of its name.
		/// </summary>
		public ClientEvent_ClanRequestRejected() 
		: base(4) {
		}
		
		
		public override string getTag() {
			return "ClanRequestRejected";
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 5, carrying one integer level, boxed for comparison like the other value-type
	/// fields.
	/// </summary>
	public sealed class ClientEvent_ClanDonateLevelReached : evtedor.client.ClientEvent {
		
		public ClientEvent_ClanDonateLevelReached(int level) 
		: base(5) {
			this.level = level;
		}
		
		
		public readonly int level;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.level});
		}
		
		
		public override string getTag() {
			return "ClanDonateLevelReached";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(5, new object[]{this.level});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_ClanDonateLevelReached a = other as evtedor.client.ClientEvent_ClanDonateLevelReached;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(((object) (this.level) ), ((object) (a.level) )))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ClanDonateLevelReached", new object[]{this.level});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 6 and the widest payload: two strings followed by two integers.
	/// </summary>
	public sealed class ClientEvent_NameChanged : evtedor.client.ClientEvent {
		
		public ClientEvent_NameChanged(string oldName, string newName, int renameCount, int cost) 
		: base(6) {
			this.oldName = oldName;
			this.newName = newName;
			this.renameCount = renameCount;
			this.cost = cost;
		}
		
		
		public readonly string oldName;
		
		public readonly string newName;
		
		public readonly int renameCount;
		
		public readonly int cost;
		
		public override global::haxe.root.Array getParams() {
			// The order here is old name, new name, count, cost. Anything that reads getParams by
			// position depends on this order, as do toString and the hash.
			return new global::haxe.root.Array(new object[]{this.oldName, this.newName, this.renameCount, this.cost});
		}
		
		
		public override string getTag() {
			return "NameChanged";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(6, new object[]{this.oldName, this.newName, this.renameCount, this.cost});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_NameChanged a = other as evtedor.client.ClientEvent_NameChanged;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.oldName, a.oldName))) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.newName, a.newName))) {
				return false;
			}
			
			// The two integer fields are boxed before comparison. An event that differs only in
			// cost, for example 100 against 0, is still unequal.
			if ((!global::haxe.root.Type.enumEq(((object) (this.renameCount) ), ((object) (a.renameCount) )))) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(((object) (this.cost) ), ((object) (a.cost) )))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("NameChanged", new object[]{this.oldName, this.newName, this.renameCount, this.cost});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 7, wrapping a single untyped object.
	/// </summary>
	public sealed class ClientEvent_NpcChainSpawned : evtedor.client.ClientEvent {
		
		public ClientEvent_NpcChainSpawned(object @event) 
		: base(7) {
			this.@event = @event;
		}
		
		
		/// <summary>
		/// The @ prefix is needed because event is a C# keyword, and the field keeps that spelling
		/// wherever it is read.
		/// </summary>
		public readonly object @event;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.@event});
		}
		
		
		public override string getTag() {
			return "NpcChainSpawned";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(7, new object[]{this.@event});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_NpcChainSpawned a = other as evtedor.client.ClientEvent_NpcChainSpawned;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.@event, a.@event))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("NpcChainSpawned", new object[]{this.@event});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 8, carrying a cell identifier string.
	/// </summary>
	public sealed class ClientEvent_GlobalMapCellLost : evtedor.client.ClientEvent {
		
		public ClientEvent_GlobalMapCellLost(string cellId) 
		: base(8) {
			this.cellId = cellId;
		}
		
		
		public readonly string cellId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.cellId});
		}
		
		
		public override string getTag() {
			return "GlobalMapCellLost";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(8, new object[]{this.cellId});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_GlobalMapCellLost a = other as evtedor.client.ClientEvent_GlobalMapCellLost;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.cellId, a.cellId))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("GlobalMapCellLost", new object[]{this.cellId});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 9, carrying one integer identifier.
	/// </summary>
	public sealed class ClientEvent_HeroAbilitiesChanged : evtedor.client.ClientEvent {
		
		public ClientEvent_HeroAbilitiesChanged(int heroId) 
		: base(9) {
			this.heroId = heroId;
		}
		
		
		public readonly int heroId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.heroId});
		}
		
		
		public override string getTag() {
			return "HeroAbilitiesChanged";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(9, new object[]{this.heroId});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_HeroAbilitiesChanged a = other as evtedor.client.ClientEvent_HeroAbilitiesChanged;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(((object) (this.heroId) ), ((object) (a.heroId) )))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("HeroAbilitiesChanged", new object[]{this.heroId});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 10, with an integer amount first and a currency string second. That order is kept
	/// in getParams, the hash and toString.
	/// </summary>
	public sealed class ClientEvent_OfferwallAwardReceived : evtedor.client.ClientEvent {
		
		public ClientEvent_OfferwallAwardReceived(int amount, string currency) 
		: base(10) {
			this.amount = amount;
			this.currency = currency;
		}
		
		
		public readonly int amount;
		
		public readonly string currency;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.amount, this.currency});
		}
		
		
		public override string getTag() {
			return "OfferwallAwardReceived";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(10, new object[]{this.amount, this.currency});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_OfferwallAwardReceived a = other as evtedor.client.ClientEvent_OfferwallAwardReceived;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(((object) (this.amount) ), ((object) (a.amount) )))) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.currency, a.currency))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("OfferwallAwardReceived", new object[]{this.amount, this.currency});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 11, wrapping an untyped data object that is compared through Type.enumEq like the
	/// other object payloads.
	/// </summary>
	public sealed class ClientEvent_VideoRewardReceived : evtedor.client.ClientEvent {
		
		public ClientEvent_VideoRewardReceived(object videoRewardReceivedData) 
		: base(11) {
			this.videoRewardReceivedData = videoRewardReceivedData;
		}
		
		
		public readonly object videoRewardReceivedData;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.videoRewardReceivedData});
		}
		
		
		public override string getTag() {
			return "VideoRewardReceived";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(11, new object[]{this.videoRewardReceivedData});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_VideoRewardReceived a = other as evtedor.client.ClientEvent_VideoRewardReceived;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.videoRewardReceivedData, a.videoRewardReceivedData))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("VideoRewardReceived", new object[]{this.videoRewardReceivedData});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 12, carrying an array plus a text string.
	/// </summary>
	public sealed class ClientEvent_DefenceHeroesRemoved : evtedor.client.ClientEvent {
		
		public ClientEvent_DefenceHeroesRemoved(global::haxe.root.Array removedHeroes, string reasonText) 
		: base(12) {
			this.removedHeroes = removedHeroes;
			this.reasonText = reasonText;
		}
		
		
		/// <summary>
		/// The array reference is stored as passed, without a copy, so any later change to that
		/// array shows through this field.
		/// </summary>
		public readonly global::haxe.root.Array removedHeroes;
		
		public readonly string reasonText;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.removedHeroes, this.reasonText});
		}
		
		
		public override string getTag() {
			return "DefenceHeroesRemoved";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(12, new object[]{this.removedHeroes, this.reasonText});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_DefenceHeroesRemoved a = other as evtedor.client.ClientEvent_DefenceHeroesRemoved;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.removedHeroes, a.removedHeroes))) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.reasonText, a.reasonText))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("DefenceHeroesRemoved", new object[]{this.removedHeroes, this.reasonText});
		}
		
		
	}
	
	
	/// <summary>
	/// Case index 13, the last entry of __hx_constructs, carrying a product identifier string.
	/// </summary>
	public sealed class ClientEvent_SubscriptionRenewed : evtedor.client.ClientEvent {
		
		public ClientEvent_SubscriptionRenewed(string productId) 
		: base(13) {
			this.productId = productId;
		}
		
		
		public readonly string productId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.productId});
		}
		
		
		/// <summary>
		/// Must stay identical to the last name in __hx_constructs and the name passed to
		/// paramsToString below.
		/// </summary>
		public override string getTag() {
			return "SubscriptionRenewed";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(13, new object[]{this.productId});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			evtedor.client.ClientEvent_SubscriptionRenewed a = other as evtedor.client.ClientEvent_SubscriptionRenewed;
			if ((a == null)) {
				return false;
			}
			
			if ((!global::haxe.root.Type.enumEq(this.productId, a.productId))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("SubscriptionRenewed", new object[]{this.productId});
		}
		
		
	}
}
