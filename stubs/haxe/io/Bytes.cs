// Stand-in for the Haxe runtime (C# target): haxe.io.Bytes, a byte buffer (the battle classes import haxe.io).
namespace haxe.io
{
	public class Bytes
	{
		public readonly int length;

		readonly byte[] b;

		Bytes(byte[] b)
		{
			this.b = b;
			this.length = b.Length;
		}

		public static Bytes ofData(byte[] b)
		{
			return new Bytes(b);
		}

		public byte[] getData()
		{
			return this.b;
		}
	}
}
