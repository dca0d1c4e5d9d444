// Stand-in for the Haxe runtime (C# target): a nullable basic value (Null<Int> and the like).
namespace haxe.lang
{
	public struct Null<T>
	{
		public readonly T value;

		public readonly bool hasValue;

		public Null(T value, bool hasValue)
		{
			this.value = value;
			this.hasValue = hasValue;
		}
	}
}
