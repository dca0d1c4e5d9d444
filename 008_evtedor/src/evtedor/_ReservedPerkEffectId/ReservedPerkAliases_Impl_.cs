/*
 * Returns its string argument unchanged, so the conversion to a perk effect alias costs nothing.
 */
#pragma warning disable 109

namespace evtedor._ReservedPerkEffectId
{
	public sealed class ReservedPerkAliases_Impl_
	{
		
		public ReservedPerkAliases_Impl_()
		{
		}
		
		
		public static string toPerkEffectAlias(string this1)
		{
			return this1;
		}
		
		
	}
}


#pragma warning restore 109
