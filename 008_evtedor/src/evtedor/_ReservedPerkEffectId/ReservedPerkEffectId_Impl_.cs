/*
 * Returns its string argument unchanged, so the conversion to a perk effect id costs nothing.
 */
#pragma warning disable 109

namespace evtedor._ReservedPerkEffectId
{
	public sealed class ReservedPerkEffectId_Impl_
	{
		
		public ReservedPerkEffectId_Impl_()
		{
		}
		
		
		public static string toPerkEffectId(string this1)
		{
			return this1;
		}
		
		
	}
}


#pragma warning restore 109
