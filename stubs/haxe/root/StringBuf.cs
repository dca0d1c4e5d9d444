// Stand-in for the Haxe runtime (C# target): Haxe's StringBuf over a StringBuilder.
using System.Text;

namespace haxe.root
{
	public class StringBuf
	{
		public StringBuilder b = new StringBuilder();

		public override string ToString()
		{
			return this.b.ToString();
		}
	}
}
