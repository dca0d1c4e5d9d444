// Stand-in for the Haxe runtime (C# target): haxe.crypto.Md5, the lowercase hex MD5 of a string's UTF-8 bytes.
using System.Text;

namespace haxe.crypto
{
	public static class Md5
	{
		public static string encode(string s)
		{
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(s));
				StringBuilder b = new StringBuilder(32);
				foreach (byte x in hash)
				{
					b.Append(x.ToString("x2"));
				}
				return b.ToString();
			}
		}
	}
}
