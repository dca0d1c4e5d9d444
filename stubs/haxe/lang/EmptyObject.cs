// Stand-in for the Haxe runtime (C# target): the marker of the constructors that skip Haxe construction.
namespace haxe.lang
{
	public enum EmptyObject
	{
		EMPTY
	}
}
