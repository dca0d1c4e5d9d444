/*
 * Applies a self-battle result to the stored battle reports. When data.selfBattleReport has a
 * battleId, it is saved as self.lastBattleId. If it also has a battleReportId naming an existing
 * entry in self.battleReports, that report gets the battleId and loses its replay. If that report
 * is flagged needClanBroadcast, the updated report, passed through copyObjectDynamic, is queued as
 * a clanWarBroadcastBattleReport server command on context.serverCommands.changes. The reflective
 * members expose only useResult and context.
 */
using System;

namespace evtedor {
	namespace services {
		public class SelfBattleResultServiceHandler : haxe.lang.HxObject, evtedor.services.IServiceHandler {
			
			/// <summary>
			/// Leaves context unassigned, so useResult cannot run until context is set directly or
			/// through __hx_setField.
			/// </summary>
			public SelfBattleResultServiceHandler(haxe.lang.EmptyObject empty) {
			}
			
			
			public SelfBattleResultServiceHandler(global::evtedor.Context ctx) {
				global::evtedor.services.SelfBattleResultServiceHandler.__hx_ctor_rambo_services_SelfBattleResultServiceHandler(this, ctx);
			}
			
			
			public static void __hx_ctor_rambo_services_SelfBattleResultServiceHandler(global::evtedor.services.SelfBattleResultServiceHandler __hx_this, global::evtedor.Context ctx) {
				__hx_this.context = ctx;
			}
			
			
			public virtual void useResult(double time, object data) {
				global::evtedor.services.SelfBattleResultServiceHandler _gthis = this;
				bool _has = global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(data, "selfBattleReport", 1893018040, true), "battleId");
				// Without a battleId nothing is written at all, even when a battleReportId is
				// present.
				if (_has) {
					string battleId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "selfBattleReport", 1893018040, true), "battleId", 444777267, true));
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "lastBattleId"}), battleId);
					bool _has1 = global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(data, "selfBattleReport", 1893018040, true), "battleReportId");
					if (_has1) {
						// The id is converted to int and then to a string key, so 12 addresses
						// self.battleReports."12". An id with no stored report skips the rest.
						int battleReportId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "selfBattleReport", 1893018040, true), "battleReportId", 868125447, true));
						if ((_gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(((int) (battleReportId) ))}))) != null) {
							_gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(((int) (battleReportId) )), "battleId"}), battleId);
							_gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(((int) (battleReportId) )), "replay"}));
							// The flag counts only when it is present and truthy. A missing or
							// false flag leaves the report updated but not broadcast.
							object needClanBroadcast = _gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(((int) (battleReportId) )), "needClanBroadcast"}));
							if (needClanBroadcast != null && global::haxe.lang.Runtime.toBool(needClanBroadcast)) {
								// The report is read again only after the battleId set and the
								// replay delete above, so the queued command sees the new battleId
								// and no replay field.
								object report = _gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(((int) (battleReportId) ))}));
								if (report == null) {
									throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/SelfBattleResultServiceHandler.hx:20: characters 25-87)");
								}
								
								global::haxe.root.Array<object> commandArgs = new global::haxe.root.Array<object>(new object[]{global::evtedor.core.CopyObject.copyObjectDynamic(report)});
								// The command is only appended to serverCommands.changes here,
								// after any entries already in that list.
								_gthis.context.serverCommands.changes.push(global::evtedor.core.Change.ExecuteServerCommand("clanWarBroadcastBattleReport", commandArgs));
							}
							
						}
						
					}
					
				}
				
			}
			
			
			public override  object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
				unchecked {
					switch (hash) {
						case 1057945732:
						{
							return new haxe.lang.Closure(this, "useResult", 1057945732);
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
			}
			
			public override  object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
				unchecked {
					switch (hash) {
						case 1057945732:
						{
							// Converts the first dynamic argument to a double time and forwards
							// the second as data, then returns null.
							this.useResult(((double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ), ((object) (dynargs[1]) ));
							break;
						}
						
						
						default:
						{
							return base.__hx_invokeField(field, hash, dynargs);
						}
						
					}
					
				}
				
				return null;
			}
			
			public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
				baseArr.push("context");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
			
			public override  object __hx_setField(string field, int hash, object @value, bool handleProperties) {
				unchecked {
					switch (hash) {
						case 427267567:
						{
							this.context = ((global::evtedor.Context) (global::haxe.lang.Runtime.genericCast<object>(@value)) );
							return @value;
						}
						
						
						default:
						{
							return base.__hx_setField(field, hash, @value, handleProperties);
						}
						
					}
					
				}
			}
			
			
			public global::evtedor.Context context;
			
		}
	}
}
