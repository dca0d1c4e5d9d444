/*
 * JSON-mapped version check reply holding the server's status string and an accompanying link.
 */
using System;
using JsonFx.Json;
using Object = System.Object;

namespace Rambo.Server
{
	public class CheckVersionResult
	{
		public CheckVersionResult()
		{
		}

		[JsonName("status")]
		public string Status { get; set; }

		[JsonName("link")]
		public string Link { get; set; }
	}
}
