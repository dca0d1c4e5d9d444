/*
 * Registers the named service handlers for the game and exposes its context field to Haxe
 * reflection. The context constructor stores the context and then runs the core Services
 * initializer with the context's storage, while the EmptyObject constructor leaves all fields
 * unset. initHandlers builds a string map from service names to handler objects, and most handlers
 * receive the same context. The __hx_ overrides answer field reads, writes and listings by hash
 * for context and initHandlers and pass every other field to the base class.
 */
using System;
using haxe.lang;
using global::haxe.root;

namespace evtedor
{
	public class Services : global::evtedor.core.Services
	{
		/// <summary>
		/// Creates the object without running the initializer, so context stays null until it is
		/// set.
		/// </summary>
		public Services(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}


		public Services(global::evtedor.Context context) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			evtedor.Services.__hx_ctor_rambo_Services(this, context);
		}


		/// <summary>
		/// context is assigned before the core initializer runs, so the object already holds it
		/// when that initializer receives context.storage.
		/// </summary>
		public static void __hx_ctor_rambo_Services(evtedor.Services __hx_this, global::evtedor.Context context)
		{
			__hx_this.context = context;
			global::evtedor.core.Services.__hx_ctor_elravan_core_Services(__hx_this, context.storage);
		}


		/// <summary>
		/// Each call builds a new map with new handler instances. Service names are the map keys,
		/// and lockMap, unlockMap and clanLocked are the only handlers built without the context.
		/// </summary>
		public override global::haxe.ds.StringMap initHandlers()
		{
			global::haxe.ds.StringMap result = new global::haxe.ds.StringMap();
			result.@set("payment", new global::evtedor.services.PaymentServiceHandler(this.context));
			result.@set("inviters", new global::evtedor.services.InvitersServiceHandler(this.context));
			result.@set("inviteRegisterReward", new global::evtedor.services.InviteRegisterRewardServiceHandler(this.context));
			result.@set("inviteLevelReward", new global::evtedor.services.InviteLevelRewardServiceHandler(this.context));
			result.@set("matchmaking", new global::evtedor.services.MatchmakingServiceHandler(this.context));
			result.@set("battleResult", new global::evtedor.services.BattleResultServiceHandler(this.context));
			result.@set("selfBattleResult", new global::evtedor.services.SelfBattleResultServiceHandler(this.context));
			result.@set("clearHero", new global::evtedor.services.ClearHeroServiceHandler(this.context));
			result.@set("mineLost", new global::evtedor.services.MineLostServiceHandler(this.context));
			result.@set("lockMap", new global::evtedor.services.LockMapServiceHandler());
			result.@set("unlockMap", new global::evtedor.services.UnlockMapServiceHandler());
			result.@set("inbox", new global::evtedor.services.InboxHandler(this.context));
			result.@set("mineExpire", new global::evtedor.services.MineExpireServideHandler(this.context));
			result.@set("tournamentStart", new global::evtedor.services.TournamentStartServiceHandler(this.context));
			result.@set("tournamentEnd", new global::evtedor.services.TournamentEndServiceHandler(this.context));
			result.@set("getClan", new global::evtedor.services.GetClanServiceHandler(this.context));
			result.@set("createClan", new global::evtedor.services.CreateClanServiceHandler(this.context));
			result.@set("joinClanSuccess", new global::evtedor.services.JoinClanSuccessServiceHandler(this.context));
			result.@set("clanRequestReject", new global::evtedor.services.ClanRequestRejectServiceHandler(this.context));
			result.@set("leaveClan", new global::evtedor.services.LeaveClanServiceHandler(this.context));
			result.@set("clanLocked", new global::evtedor.services.ClanLockedServiceHandler());
			result.@set("clanRoleChanged", new global::evtedor.services.ClanRoleChangedServiceHandler(this.context));
			result.@set("addClanPerk", new global::evtedor.services.AddClanPerkServiceHandler(this.context));
			result.@set("removeHeroFromCarrier", new global::evtedor.services.RemoveHeroFromCarrierServiceHandler(this.context));
			result.@set("addBattleReport", new global::evtedor.services.AddBattleReportServiceHandler(this.context));
			result.@set("clanWarStarted", new global::evtedor.services.ClanWarStartedServiceHandler(this.context));
			return result;
		}


		/// <summary>
		/// A write to the context field's hash casts the value to Context and stores it. Every
		/// other hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			int fieldHash = hash;
			if (fieldHash == 427267567)
			{
				this.context = ((global::evtedor.Context)(value));
				return value;
			}
			else
			{
				return base.__hx_setField(@field, hash, value, handleProperties);
			}
		}


		/// <summary>
		/// Reading initHandlers by hash returns a Closure bound to this object, and reading context
		/// returns the field. Other hashes go to the base class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 2044373145:
				{
					return new global::haxe.lang.Closure(this, "initHandlers", 2044373145);
				}
				
				case 427267567:
				{
					return this.context;
				}
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}


		/// <summary>
		/// Lists context ahead of the base class's field names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			{
				baseArr.push("context");
			}
			base.__hx_getFields(baseArr);
		}


		public global::evtedor.Context context;
	}
}
