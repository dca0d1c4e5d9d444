/*
 * Next-batch continuation: it resumes the drop routine in spawn[0] at index1[0], which already
 * points past the ids dropped in the previous batch.
 */
using haxe.lang;
namespace evtedor.battle.entities.units{
    public class ArmoredCar_spawnExtraUnits_96__Fun : global::haxe.lang.Function {
    	
    	public ArmoredCar_spawnExtraUnits_96__Fun(global::haxe.lang.Function[] spawn, int[] index1) : base(0, 0) {
    		this.spawn = spawn;
    		this.index1 = index1;
    	}
    	
    	
    	public global::haxe.lang.Function[] spawn;
    	
    	public int[] index1;
    	
    	public override object __hx_invoke0_o() {
    		this.spawn[0].__hx_invoke1_o(((double) (this.index1[0]) ), global::haxe.lang.Runtime.undefined);
    		return null;
    	}
    	
    	
    }
    
}
