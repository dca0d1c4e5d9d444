/*
 * JSON model of the terms manifest, a list of per-build entries, each holding terms and privacy
 * ids. FromByteArray decodes the bytes as UTF-8. It returns the entry whose version equals the
 * configured build version, otherwise the first entry whose version contains "default". Equality
 * and hashing compare only the two ids.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using Rambo.Configuration;

namespace Rambo.Gui.Controllers.TermsOfUse
{
	public class GameVersions
	{
		[JsonName("versions")]
		public List<TermsVersion> Versions { get; set; }
	}

	public class TermsVersion
	{
		public TermsVersion()
		{
		}

		public TermsVersion(int termsId, int privacyId)
		{
			TermsId = termsId;
			PrivacyId = privacyId;
		}

		[JsonName("version")]
		public string Version { get; set; }

		[JsonName("terms")]
		public int TermsId { get; set; }

		[JsonName("privacy")]
		public int PrivacyId { get; set; }

		/// <summary>
		/// 0/0 means nothing has been accepted; -1/-1 marks a failed download.
		/// </summary>
		public bool IsEmpty => TermsId == 0 && PrivacyId == 0;

		public bool IsFailedLoading => TermsId == -1 && PrivacyId == -1;

		public static TermsVersion FromFailedLoading()
		{
			return new TermsVersion(-1, -1);
		}

		public static TermsVersion FromByteArray(byte[] arr)
		{
			var json = Encoding.UTF8.GetString(arr);
			var gameVersions = JsonReader.Deserialize<GameVersions>(json);
			foreach (var termsVersion in gameVersions.Versions)
			{
				if (termsVersion.Version == Config.Instance.Version)
				{
					return termsVersion;
				}
			}

			// Find returns null when no entry contains "default".
			return gameVersions.Versions.Find(x => x.Version.Contains("default"));
		}

		public override bool Equals(object obj)
		{
			var other = obj as TermsVersion;
			if (other == null)
			{
				return false;
			}

			return TermsId == other.TermsId && PrivacyId == other.PrivacyId;
		}

		public override int GetHashCode()
		{
			// The hash combines only the ids, matching Equals, and ignores Version.
			return TermsId * 31 + PrivacyId;
		}
	}
}
