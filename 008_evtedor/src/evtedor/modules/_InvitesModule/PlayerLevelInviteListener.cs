/*
 * Listens for player level changes. When the new level equals invites.rewardLevel in the defs, it
 * queues one inviteLevelReward service change for each stored inviter, carrying this player's
 * userId. The inviters list is then emptied, so a later call at the same level finds nothing to
 * send.
 */
using System;
namespace evtedor.modules._InvitesModule {

public class PlayerLevelInviteListener : global::haxe.lang.HxObject, IPlayerChangeListener {
	
	
	public PlayerLevelInviteListener(global::haxe.lang.EmptyObject empty) {
	}
	
	
	public PlayerLevelInviteListener(global::evtedor.Context ctx) {
		global::evtedor.modules._InvitesModule.PlayerLevelInviteListener.__hx_ctor_rambo_modules__InvitesModule_PlayerLevelInviteListener(this, ctx);
	}
	
	
	public static  void __hx_ctor_rambo_modules__InvitesModule_PlayerLevelInviteListener(global::evtedor.modules._InvitesModule.PlayerLevelInviteListener __hx_this, global::evtedor.Context ctx) {
		__hx_this.context = ctx;
	}
	
	
	public  global::evtedor.Context context;
	
	public virtual  void levelChanged(int level) {
		// Any other level returns before storage is read, so a missing userId or inviters list
		// only throws on the reward level.
		if (( level != global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{((object) ("invites") ), ((object) ("rewardLevel") )}))) )) {
			return;
		}
		
		string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("userId") )})));
		if (string.Equals(userId, default(string))) {
			throw new global::haxe.lang.HaxeException(global::haxe.lang.Runtime.concat("Value is null! (at ", "src/rambo/modules/InvitesModule.hx:87: characters 21-60)"));
		}
		
		global::haxe.root.Array<object> inviters = ((global::haxe.root.Array<object>) (this.context.storage._get(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("invites") ), ((object) ("inviters") )}))) );
		if (( inviters == default(object) )) {
			throw new global::haxe.lang.HaxeException(global::haxe.lang.Runtime.concat("Value is null! (at ", "src/rambo/modules/InvitesModule.hx:88: characters 20-69)"));
		}
		
		// An empty list returns early and is left as it is.
		if (( inviters.length == 0 )) {
			return;
		}
		
		{
			int _g = 0;
			int _g1 = inviters.length;
			while (( _g < _g1 )) {
				int i = _g++;
				// Each change targets a "user" service addressed by the inviter's id and carries a
				// one-field object holding userId; the changes are only pushed onto
				// storage.changes here.
				this.context.storage.changes.push(evtedor.core.Change.CreateService("inviteLevelReward", "user", global::haxe.lang.Runtime.toString(inviters[i]), new global::haxe.lang.DynamicObject(new int[]{1106197254}, new object[]{userId}, new int[]{}, new double[]{})));
			}
			
		}
		
		// The list is cleared after the loop: with two inviters, two changes are queued and the
		// list becomes empty.
		this.context.storage._set(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("invites") ), ((object) ("inviters") )}), new global::haxe.root.Array<object>(new object[]{}));
	}
	
	
	/// <summary>
	/// context is the only field that can be set or read by name here.
	/// </summary>
	public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
		switch (hash) {
			case 427267567:
			{
				this.context = ((global::evtedor.Context) (@value) );
				return @value;
			}
			
			
			default:
			{
				return base.__hx_setField(field, hash, @value, handleProperties);
			}
			
		}
		
	}
	
	
	public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
		switch (hash) {
			case 729430992:
			{
				return new global::haxe.lang.Closure(this, "levelChanged", 729430992);
			}
			
			
			case 427267567:
			{
				return this.context;
			}
			
			
			default:
			{
				return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
			}
			
		}
		
	}
	
	
	public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
		switch (hash) {
			case 729430992:
			{
				this.levelChanged(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
				break;
			}
			
			
			default:
			{
				return base.__hx_invokeField(field, hash, dynargs);
			}
			
		}
		
		return default(object);
	}
	
	
	public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
		baseArr.push("context");
		{
			base.__hx_getFields(baseArr);
		}
		
	}
	
}


} // end namespace evtedor.modules._InvitesModule
