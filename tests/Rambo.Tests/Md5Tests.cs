/*
 * Checks that Md5.GetHash returns a lowercase hex digest for a plain text and for empty text.
 */
using Elravan.Utils;
using Xunit;

namespace Rambo.Tests
{
	public class Md5Tests
	{
		[Fact]
		public void GetHashGivesLowerCaseHexOfUtf8Text()
		{
			Assert.Equal("5eb63bbbe01eeed093cb22bb8f5acdc3", Md5.GetHash("hello world"));
			Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", Md5.GetHash(""));
		}
	}
}
