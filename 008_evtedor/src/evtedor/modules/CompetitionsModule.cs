/*
 * Keeps one CompetitionModule per competition id and runs them all each tick. processCompetitions
 * walks the ids under competitions in defs and hands the time to each module. getCompetition
 * creates each module on first use from the shared context and condition processor and keeps it in
 * a string map.
 */
using System;
using haxe.root;

namespace evtedor.modules {
	public class CompetitionsModule : haxe.lang.HxObject {
		
        /// <summary>
        /// Leaves the map, context and processor unset.
        /// </summary>
        public CompetitionsModule(haxe.lang.EmptyObject empty){
        }


        public CompetitionsModule(Context context, ConditionProcessor conditionProcessor){
            evtedor.modules.CompetitionsModule.__hx_ctor_rambo_modules_CompetitionsModule(this, context, conditionProcessor);
        }
        
        
        /// <summary>
        /// Starts with an empty cache; modules are added only by getCompetition.
        /// </summary>
        protected static void __hx_ctor_rambo_modules_CompetitionsModule(evtedor.modules.CompetitionsModule __hx_this, evtedor.Context context, evtedor.modules.ConditionProcessor conditionProcessor){
            __hx_this.competitions = new haxe.ds.StringMap();
            __hx_this.context = context;
            __hx_this.conditionProcessor = conditionProcessor;
        }
        
        
        /// <summary>
        /// Cache from competition id to its CompetitionModule; no method here removes entries.
        /// </summary>
        public haxe.ds.StringMap competitions;
        
        /// <summary>
        /// Source of the storage, defs and sibling modules passed to each competition.
        /// </summary>
        public evtedor.Context context;
        
        public evtedor.modules.ConditionProcessor conditionProcessor;
        
        /// <summary>
        /// Processes every competition defined in defs, in the order orderedKeys gives, creating
        /// modules as needed. An exception from one competition ends the loop, so the competitions
        /// after it are not processed on that tick.
        /// </summary>
        public virtual void processCompetitions(double time){
            int i = 0;
            haxe.root.Array competitions = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.context.defs._get(new haxe.root.Array<object>(new object[]{"competitions"})));
            while (( i < competitions.length )) {
                // Each id is a key of defs competitions, so getCompetition's undefined-id check
                // passes here.
                string competitionId = haxe.lang.Runtime.toString(competitions.__get(i++));
                this.getCompetition(competitionId).processCompetition(time);
            }
        }
        
        
        /// <summary>
        /// The competition of that id, created on first use and cached; an id that defs do not
        /// hold throws.
        /// </summary>
        public virtual evtedor.modules.CompetitionModule getCompetition(string competitionId){
            evtedor.modules.CompetitionModule competition = null;
            if (((haxe.ds.StringMap) (((haxe.ds.StringMap) (this.competitions) ))).exists(competitionId)) {
                competition = ((evtedor.modules.CompetitionModule) (((haxe.ds.StringMap) (((haxe.ds.StringMap) (this.competitions) ))).get(competitionId)) );
            }
            else {
                haxe.IMap _g = this.competitions;
                // The commands name a competition by the id the client sends, so an id that
                // defs do not hold fails here.
                if (!haxe.root.Reflect.hasField(this.context.defs._get(new haxe.root.Array<object>(new object[]{"competitions"})), competitionId)) {
                    throw haxe.lang.HaxeException.wrap(( ( "Can\'t create competition: Undefined competition id \"" + haxe.lang.Runtime.toString(competitionId) ) + "\"" ));
                }
                // Every module shares the context's storage, defs and sibling modules and this
                // module's condition processor; only the id differs.
                evtedor.modules.CompetitionModule created = new evtedor.modules.CompetitionModule(competitionId, this.context.storage, this.context.defs, this.conditionProcessor, this.context.modules.player, this.context.modules.statuesModule, this.context.modules.events, this.context.modules.miniGames, this.context.modules.chests);
                ((haxe.ds.StringMap) (((object) (_g) ))).set(competitionId, created);
                competition = created;
            }
            // Later calls with the same id return this same instance.
            return competition;
        }

        
        /// <summary>
        /// Dynamic write by hash to the three fields; any other hash goes to the base class.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties){
            switch (hash) {
                case 243017783:
                {
                    this.conditionProcessor = ((evtedor.modules.ConditionProcessor) (value) );
                    return value;
                }
                
                
                case 427267567:
                {
                    this.context = ((evtedor.Context) (value) );
                    return value;
                }
                
                
                case 1796990164:
                {
                    this.competitions = ((haxe.ds.StringMap) (value) );
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Dynamic read by hash; processCompetitions is returned as a Closure bound to this
        /// instance.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
            switch (hash) {
                case 243017783:
                {
                    return this.conditionProcessor;
                }
                
                
                case 427267567:
                {
                    return this.context;
                }
                
                
                case 2035957219:
                {
                    return new haxe.lang.Closure(this, "processCompetitions", 2035957219);
                }
                
                
                case 1796990164:
                {
                    return this.competitions;
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Dynamic call: only processCompetitions is handled here, with the time converted from
        /// dynargs[0], and the call returns null.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs){
            switch (hash) {
                case 2035957219:
                {
                    this.processCompetitions(haxe.lang.Runtime.toDouble(dynargs[0]));
                    break;
                }
                
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            
            return null;
        }
        
        
        /// <summary>
        /// Adds the three field names, then those of the base class.
        /// </summary>
        public override void __hx_getFields(haxe.root.Array<object> baseArr){
            baseArr.push("conditionProcessor");
            baseArr.push("context");
            baseArr.push("competitions");
            {
                base.__hx_getFields(baseArr);
            }
            
        }
        
    }
}
