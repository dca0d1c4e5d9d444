// Stand-in for the Haxe runtime (C# target): haxe.Int64 over long.
namespace haxe._Int64
{
	public static class Int64_Impl_
	{
		/// <summary>
		/// The whole part of a float, toward zero.
		/// </summary>
		public static long fromFloat(double f)
		{
			return (long) f;
		}
	}
}
