/*
 * Decides whether a chain definition uses the explicit start type. It takes the first field name
 * of the chain's startType object and returns true for "explicit" and false for "regular". Any
 * other name throws "invalid choice".
 */
using haxe.lang;
using haxe.root;

namespace evtedor.modules.npcChains
{
    public class NpcChainQueries_getNextChainStartTime_583__Fun : haxe.lang.Function
    {
        public NpcChainQueries_getNextChainStartTime_583__Fun() : 
                base(1, 0)
        {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
        {
            // A numeric argument arrives in __fn_float1 with __fn_dyn1 left undefined, so the
            // chain comes from whichever slot holds it.
            object chain = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)));
            // startType is expected to carry one field. If it carries several, only the first in
            // Reflect.fields order decides.
            string s = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(chain, "startType", 100428860, true)).__get(0));
            
            switch (s)
            {
                case "explicit":
                {
                    return true;
                }
                
                case "regular":
                {
                    return false;
                }
                
                default:
                {
                    throw global::haxe.lang.HaxeException.wrap("invalid choice");
                }
                
            }
        }
        
        
        public static NpcChainQueries_getNextChainStartTime_583__Fun __hx_current;
    }
}
