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

		public static implicit operator Null<T>(T value)
		{
			return new Null<T>(value, true);
		}

		public object toDynamic()
		{
			return this.hasValue ? (object) this.value : null;
		}
	}
}
