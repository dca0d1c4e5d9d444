/*
 * Holds the event handlers that condition tracking builds, one class per condition kind. Each is a
 * one-argument function object that keeps the condition's parameters from construction and is
 * called with an Event. It tests the event's case by _hx_index, casts the event to the matching
 * Event_ class, and returns ConditionResult.None when the event does not count. Otherwise it
 * returns Delta with an amount for counts and sums, or Absolute with a value for conditions that
 * report a current state. Handlers holding _gthis read ConditionProcessor's context defs or
 * storage at call time. Sums pass only positive amounts, so no handler here returns a Delta of
 * zero or less.
 */
namespace evtedor.modules {
	/// <summary>
	/// Counts finished tournaments; a condition with a place counts only a straight win of the top league.
	/// </summary>
	public class ConditionProcessor_processCondition_43__Fun : haxe.lang.Function {
		/// <summary>
		/// The condition's parameters; only their place field is read.
		/// </summary>
		public object value;
		public ConditionProcessor_processCondition_43__Fun(object value) : base(1, 0) {
			this.value = value;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// The event arrives in the object slot, or in the number slot when the object slot is
			// undefined; every handler below unpacks it the same way.
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			if (ev._hx_index == 24) {
				// Only the presence of place matters, not its value: place 1 and place 3 both
				// require winTopLeagueStraight.
				if (haxe.lang.Runtime.getField(this.value, "place", 1150153927, false) != null && !((Event_FinishTournament) ev).winTopLeagueStraight) {
					return ConditionResult.None;
				}
				return ConditionResult.Delta(1);
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Counts finished clan wars; a condition with win set counts only won wars.
	/// </summary>
	public class ConditionProcessor_processCondition_60__Fun : haxe.lang.Function {
		public object value;
		public ConditionProcessor_processCondition_60__Fun(object value) : base(1, 0) {
			this.value = value;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			if (ev._hx_index == 23) {
				object win = haxe.lang.Runtime.getField(this.value, "win", 5941276, false);
				// Counting is restricted only when win is present and true; a win of false, or no
				// win field, counts lost wars too.
				if (win != null && haxe.lang.Runtime.toBool(win) && !((Event_FinishClanWar) ev).victory) {
					return ConditionResult.None;
				}
				return ConditionResult.Delta(1);
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Sums hero boost consumables gained of the named type.
	/// </summary>
	public class ConditionProcessor_processCondition_74__Fun : haxe.lang.Function {
		public string data;
		public ConditionProcessor_processCondition_74__Fun(string data) : base(1, 0) {
			this.data = data;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			// The consumable type must equal data as a string, and each matching event adds its
			// own count.
			if (ev._hx_index == 21 && ((Event_GainHeroBoostConsumables) ev).type == this.data) {
				int amount = ((Event_GainHeroBoostConsumables) ev).count;
				return (amount > 0) ? ConditionResult.Delta(amount) : ConditionResult.None;
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Sums reputation gained of the named type.
	/// </summary>
	public class ConditionProcessor_processCondition_85__Fun : haxe.lang.Function {
		public string data;
		public ConditionProcessor_processCondition_85__Fun(string data) : base(1, 0) {
			this.data = data;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			// Two matching gains of 30 and 20 return Delta(30) and then Delta(20); other
			// reputation types give None.
			if (ev._hx_index == 20 && ((Event_GainReputation) ev).type == this.data) {
				int amount = ((Event_GainReputation) ev).amount;
				return (amount > 0) ? ConditionResult.Delta(amount) : ConditionResult.None;
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Sums clan donations of the named resource.
	/// </summary>
	public class ConditionProcessor_processCondition_107__Fun : haxe.lang.Function {
		public string data;
		public ConditionProcessor_processCondition_107__Fun(string data) : base(1, 0) {
			this.data = data;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			// Only donations whose type equals data count, each with the amount it carries.
			if (ev._hx_index == 18 && ((Event_DonateClanResource) ev).type == this.data) {
				int amount = ((Event_DonateClanResource) ev).amount;
				return (amount > 0) ? ConditionResult.Delta(amount) : ConditionResult.None;
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Counts captured cells: any cell, or the named cell id or cell type (read from the global map defs).
	/// </summary>
	public class ConditionProcessor_processCondition_134__Fun : haxe.lang.Function {
		public object value;
		/// <summary>
		/// The ConditionProcessor whose context.defs is read when the event arrives.
		/// </summary>
		public ConditionProcessor _gthis;
		public ConditionProcessor_processCondition_134__Fun(object value, ConditionProcessor _gthis) : base(1, 0) {
			this.value = value;
			this._gthis = _gthis;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			if (ev._hx_index == 6) {
				// cellId can name either one cell or a cell type.
				string cellId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(this.value, "cellId", 75664925, false));
				string captured = ((Event_CaptureCell) ev).cellId;
				// A null cellId counts every capture; otherwise an exact match of the captured
				// cell id counts at once.
				if (cellId == null || cellId == captured) {
					return ConditionResult.Delta(1);
				}
				// If the id does not match, the captured cell's def in globalMap.cells is read and
				// its type compared with cellId; a cell with no def there never counts by type.
				object cellDef = this._gthis.context.defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", captured}));
				if (cellDef != null && haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == cellId) {
					return ConditionResult.Delta(1);
				}
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Counts won battles; battleType \"player\" or \"npc\" keeps only battles against that kind of map.
	/// </summary>
	public class ConditionProcessor_processCondition_199__Fun : haxe.lang.Function {
		public object value;
		public ConditionProcessor_processCondition_199__Fun(object value) : base(1, 0) {
			this.value = value;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			if (ev._hx_index == 11 && ((Event_BattleEnd) ev).result.victory) {
				string battleType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(this.value, "battleType", 1517674514, false));
				bool player = ((Event_BattleEnd) ev).player;
				// Any battleType other than "player" or "npc", including none, counts every
				// victory. "player" keeps only events with the player flag set, and "npc" only
				// those with it clear; && binds before ||.
				if (battleType == "player" && !player || battleType == "npc" && player) {
					return ConditionResult.None;
				}
				return ConditionResult.Delta(1);
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// On a capture or loss of the named cell, reports whether the player holds it now (1) or not (0).
	/// </summary>
	public class ConditionProcessor_processCondition_234__Fun : haxe.lang.Function {
		public string value;
		public ConditionProcessor _gthis;
		public ConditionProcessor_processCondition_234__Fun(string value, ConditionProcessor _gthis) : base(1, 0) {
			this.value = value;
			this._gthis = _gthis;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			// Matches a capture or a loss of the named cell; && binds before ||, so the cell check
			// applies to both event kinds.
			if (ev._hx_index == 6 && ((Event_CaptureCell) ev).cellId == this.value || ev._hx_index == 7 && ((Event_LoseCell) ev).cellId == this.value) {
				// The answer comes from stored state rather than the event kind: the cell counts
				// as held only if self.globalMap.openCells has it with a playerId equal to
				// self.userId.
				object self = haxe.lang.Runtime.getField(this._gthis.context.storage.data, "self", 1280347020, true);
				object globalMap = haxe.lang.Runtime.getField(self, "globalMap", 1487753465, true);
				// A missing globalMap, openCells or cell entry gives 0.
				object openCells = (globalMap != null) ? haxe.lang.Runtime.getField(globalMap, "openCells", 921025639, true) : null;
				object cell = (openCells != null) ? haxe.root.Reflect.field(openCells, this.value) : null;
				bool held = cell != null && haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cell, "playerId", 1213433244, true)) == haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(self, "userId", 1106197254, true));
				return ConditionResult.Absolute(held ? 1 : 0);
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Sums the named resource taken in won battles.
	/// </summary>
	public class ConditionProcessor_processCondition_260__Fun : haxe.lang.Function {
		public string data;
		public ConditionProcessor_processCondition_260__Fun(string data) : base(1, 0) {
			this.data = data;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			// Besides the resource name, the gain's source must be the case with index 40; the
			// same resource from any other source gives None.
			if (ev._hx_index == 3 && ((Event_GainResource) ev).source._hx_index == 40 && ((Event_GainResource) ev).name == this.data) {
				int amount = ((Event_GainResource) ev).amount;
				return (amount > 0) ? ConditionResult.Delta(amount) : ConditionResult.None;
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Sums the named resource spent.
	/// </summary>
	public class ConditionProcessor_processCondition_269__Fun : haxe.lang.Function {
		public string value;
		public ConditionProcessor_processCondition_269__Fun(string value) : base(1, 0) {
			this.value = value;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			// Only spends of the resource named by value count, each with its own amount.
			if (ev._hx_index == 2 && ((Event_SpendResource) ev).name == this.value) {
				int amount = ((Event_SpendResource) ev).amount;
				return (amount > 0) ? ConditionResult.Delta(amount) : ConditionResult.None;
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// On an upgrade of the named map item, reports the highest level any such item on the map has.
	/// </summary>
	public class ConditionProcessor_processCondition_300__Fun : haxe.lang.Function {
		public string id;
		public ConditionProcessor _gthis;
		public ConditionProcessor_processCondition_300__Fun(string id, ConditionProcessor _gthis) : base(1, 0) {
			this.id = id;
			this._gthis = _gthis;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			if (ev._hx_index == 8 && ((Event_UpgradeMapItem) ev).defId == this.id) {
				// The event's level is the starting maximum, so the result is never below the
				// upgraded level.
				int best = ((Event_UpgradeMapItem) ev).level;
				// Reads storage.data.map.items at call time, and any item with the same defId can
				// raise the result: an upgrade to level 3 while another such item stands at level
				// 5 returns Absolute(5).
				object items = haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(this._gthis.context.storage.data, "map", 5442204, true), "items", 1108126720, true);
				haxe.root.Array keys = haxe.root.Reflect.fields(items);
				int i = 0;
				while (i < keys.length) {
					object item = haxe.root.Reflect.field(items, haxe.lang.Runtime.toString(keys.__get(i++)));
					if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true)) == this.id && (int) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) > best) {
						best = (int) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true));
					}
				}
				return ConditionResult.Absolute(best);
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Counts collected hero tombs; a condition with fuse counts only tombs of at least that fuse.
	/// </summary>
	public class ConditionProcessor_processCondition_374__Fun : haxe.lang.Function {
		public object value;
		public ConditionProcessor_processCondition_374__Fun(object value) : base(1, 0) {
			this.value = value;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			if (ev._hx_index == 15) {
				object fuse = haxe.lang.Runtime.getField(this.value, "fuse", 1136979873, false);
				// With fuse 3, tombs of fuse 2 give None and tombs of fuse 3 or 4 count; with no
				// fuse field, every tomb counts.
				if (fuse != null && ((Event_CollectHeroTomb) ev).fuse < haxe.lang.Runtime.toInt(fuse)) {
					return ConditionResult.None;
				}
				return ConditionResult.Delta(1);
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Counts completed missions of the named queue, or of the queue the named mission belongs to.
	/// </summary>
	public class ConditionProcessor_processCondition_389__Fun : haxe.lang.Function {
		public string value;
		public ConditionProcessor _gthis;
		public ConditionProcessor_processCondition_389__Fun(string value, ConditionProcessor _gthis) : base(1, 0) {
			this.value = value;
			this._gthis = _gthis;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			if (ev._hx_index == 16) {
				string queueDefId = ((Event_CompleteMission) ev).queueDefId;
				// value is first compared as a queue id.
				if (queueDefId == this.value) {
					return ConditionResult.Delta(1);
				}
				// Failing that, value is taken as a mission id, and a completed mission from that
				// mission's queue counts; naming one mission therefore counts completions of every
				// mission sharing its queue.
				object mission = this._gthis.context.defs._get(new haxe.root.Array(new object[]{"missions", this.value}));
				if (mission != null && haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mission, "queue", 1575652753, false)) == queueDefId) {
					return ConditionResult.Delta(1);
				}
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Sums the experience heroes gained by boosts.
	/// </summary>
	public class ConditionProcessor_processCondition_403__Fun : haxe.lang.Function {
		public static ConditionProcessor_processCondition_403__Fun __hx_current;
		public ConditionProcessor_processCondition_403__Fun() : base(1, 0) {
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			// No further filter applies: every hero boost with a positive expAmount counts.
			if (ev._hx_index == 1 && true) {
				int amount = ((Event_BoostHero) ev).expAmount;
				return (amount > 0) ? ConditionResult.Delta(amount) : ConditionResult.None;
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Sums the total value of completed contracts.
	/// </summary>
	public class ConditionProcessor_processCondition_414__Fun : haxe.lang.Function {
		public static ConditionProcessor_processCondition_414__Fun __hx_current;
		public ConditionProcessor_processCondition_414__Fun() : base(1, 0) {
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			// Every completed contract counts by its total value when that value is positive.
			if (ev._hx_index == 29 && true) {
				int amount = ((Event_CompleteContract) ev).contractTotalValue;
				return (amount > 0) ? ConditionResult.Delta(amount) : ConditionResult.None;
			}
			return ConditionResult.None;
		}
	}
	/// <summary>
	/// Sums the duel score won in the competition's current duel club game.
	/// </summary>
	public class ConditionProcessor_processCondition_430__Fun : haxe.lang.Function {
		public string gameId;
		public ConditionProcessor_processCondition_430__Fun(string gameId) : base(1, 0) {
			this.gameId = gameId;
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
			// Only duels of the game id fixed at construction count; a zero or negative
			// deltaDuelScore gives None rather than lowering the sum.
			if (ev._hx_index == 30 && ((Event_Duel) ev).gameId == this.gameId) {
				int amount = ((Event_Duel) ev).deltaDuelScore;
				return (amount > 0) ? ConditionResult.Delta(amount) : ConditionResult.None;
			}
			return ConditionResult.None;
		}
	}
}
