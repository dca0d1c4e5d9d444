/*
 * Captures the battle's outcome values and its State. When invoked with no arguments, it builds a
 * ProcessResult from those values plus the State's squads, map objects, defender heroes, actions
 * and energy. The result is stored on the State before the event handler is called, so the handler
 * can read it.
 */
namespace evtedor.battle {
	/// <summary>
	/// Sets the result of the battle when its end time comes and tells the viewer. Squads go in
	/// by their external id; squads made during the battle (militia) have none and are left out.
	/// </summary>
	public class State_endBattle_815__Fun : global::haxe.lang.Function {
		public State_endBattle_815__Fun(bool victory, global::haxe.ds.IntMap healthes, double damageDone, int battleTime, global::evtedor.battle.State gthis) : base(0, 0) {
			this.victory = victory;
			this.healthes = healthes;
			this.damageDone = damageDone;
			this.battleTime = battleTime;
			this.gthis = gthis;
		}
		
		
		public override object __hx_invoke0_o() {
			global::evtedor.battle.ProcessResult result = new global::evtedor.battle.ProcessResult(this.victory, this.healthes, this.damageDone, this.battleTime);
			int i = 0;
			while (( i < this.gthis.squads.length )) {
				global::evtedor.battle.Squad squad = ((global::evtedor.battle.Squad) (this.gthis.squads.__get(i++)) );
				// IntMap.set replaces an existing key, so a later squad with the same extId
				// overwrites the earlier entry.
				if (( squad.extId >= 0 )) {
					result.squads.@set(squad.extId, new global::evtedor.battle.SquadResult(squad));
				}
				
			}
			
			global::evtedor.battle.entities.MapObject[] objects = this.gthis.objects.objects;
			i = 0;
			while (( i < objects.Length )) {
				// The as cast gives null for every object that is not a Mine, so only triggered
				// mines are listed, by their extId.
				global::evtedor.battle.entities.objects.Mine mine = ( objects[i++] as global::evtedor.battle.entities.objects.Mine );
				if (( ( mine != null ) && mine.triggered )) {
					result.triggeredMines.push(mine.extId);
				}
				
			}
			
			object heroIds = new global::haxe.ds._StringMap.StringMapKeyIterator(this.gthis.defenderHeroes);
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(heroIds, "hasNext", 407283053, null))) {
				string heroId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(heroIds, "next", 1224901875, null));
				global::evtedor.battle.entities.Unit hero = ((global::evtedor.battle.entities.Unit) (this.gthis.defenderHeroes.@get(heroId)) );
				// Health is clamped at zero, then scaled to parts per ten thousand of the hero's
				// stat health. The math is done in long so that health times 10000 cannot
				// overflow. For example, 450 of 1200 gives 3750, and -20 gives 0.
				result.defenderHeroHealth.@set(heroId, ((int) (( ( ((long) (( (( hero.health < 0 )) ? (0) : (hero.health) )) ) * 10000 ) / hero.stats.health )) ));
			}
			
			object actionNames = new global::haxe.ds._StringMap.StringMapKeyIterator(this.gthis.actions);
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(actionNames, "hasNext", 407283053, null))) {
				string name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(actionNames, "next", 1224901875, null));
				// Each action is recorded under its map key with its stats' castCount.
				result.actionCastCount.@set(name, ((global::evtedor.battle.actions.Action) (this.gthis.actions.@get(name)) ).stats.castCount);
			}
			
			// Energy is read through the runtime by field name and truncated to int.
			result.remainingEnergy = ((int) (global::haxe.lang.Runtime.getField_f(this.gthis, "energy", 2067310792, true)) );
			this.gthis.result = result;
			if (( this.gthis.eventHandler != null )) {
				this.gthis.eventHandler.BattleEnd();
			}
			
			// There is no value to return, so null answers the zero-argument invoke.
			return null;
		}
		
		
		public bool victory;
		
		public global::haxe.ds.IntMap healthes;
		
		public double damageDone;
		
		public int battleTime;
		
		public global::evtedor.battle.State gthis;
		
	}
}
