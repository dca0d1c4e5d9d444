/*
 * Leaderboard row for an NPC chain, mapped from JSON, with a level derived from experience through
 * a shared converter and an avatar URL built from the player's "FB" link.
 */
using System;

using JsonFx.Json;

namespace Rambo.Server
{
	public class NpcChainTopEntry : PlayerInfoBase
	{
		[JsonName("userId")]
		public string UserId{ get; set; }

		[JsonName("points")]
		public int Points{ get; set; }

		[JsonName("time")]
		public double Time{ get; set; }

		[JsonName("progress")]
		public int Progress{ get; set; }

		[JsonName("nightmareProgress")]
		public int NightmareProgress{ get; set; }

		private static Func<int, int> _expToLevelConverter;

		/// <summary>
		/// The converter is static and shared by every entry; reading Level fails until it has been
		/// set.
		/// </summary>
		public static void SetupLevelConverter(Func<int, int> expToLevelConverter)
		{
			_expToLevelConverter = expToLevelConverter;
		}

		public int Level
		{
			get{ return _expToLevelConverter(Experience); }
		}

		public string PictureUrl
		{
			get
			{
				return Links != null && Links.ContainsKey("FB")
					? String.Format("https://graph.facebook.com/{0}/picture?width=64&height=64", Links["FB"])
							: null;
			}
		}

		public int TopPlacementChange { get; set; }
		public bool NewInTop { get; set; }
	}
}
