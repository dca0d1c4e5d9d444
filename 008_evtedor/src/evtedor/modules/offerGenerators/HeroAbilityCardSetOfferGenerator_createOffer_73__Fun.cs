/*
 * Weight function for the weighted random draw in HeroAbilityCardSetOfferGenerator.createOffer. It
 * reads a candidate's weight field, truncates it to int and returns it as a double. When the
 * argument arrives in the float slot, that number is boxed and used as the object.
 */
using haxe.root;

namespace evtedor.modules.offerGenerators
{
	public class HeroAbilityCardSetOfferGenerator_createOffer_73__Fun : global::haxe.lang.Function
	{
		public HeroAbilityCardSetOfferGenerator_createOffer_73__Fun() : base(1, 1)
		{
		}
		
		
		public   override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			object obj1 = ((__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : __fn_dyn1);
			return ((double) (((int) (global::haxe.lang.Runtime.getField_f(obj1, "weight", 27685240, true)) )) );
		}
		
		
		public static HeroAbilityCardSetOfferGenerator_createOffer_73__Fun __hx_current;
		
	}
}
