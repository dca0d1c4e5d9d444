/*
 * Downloads the terms manifest from the configured URL with a 2-second timeout, then turns the
 * bytes into the TermsVersion for this build and raises TermsLoaded.
 */
using System;
using Elravan.Log;
using Rambo.Configuration;
using UnityEngine;

namespace Rambo.Gui.Controllers.TermsOfUse
{
	public class TermsIdRequest : UnityRequest
	{
		private const float LoadingTimeout = 2f;
		
		public event Action<TermsVersion> TermsLoaded;

		public TermsIdRequest() : base(Config.Instance.TermsManifestUrl, LoadingTimeout) { }

		protected override void OnSuccess(byte[] result)
		{
			try
			{
				// With no subscriber, parsing is skipped entirely.
				if (TermsLoaded == null)
				{
					return;
				}

				var version = TermsVersion.FromByteArray(result);
				TermsLoaded(version);
			}
			catch (Exception ex)
			{
				Tracer.LogError(ex);
				ErrorHandler("Terms of use version parsing error!");
			}
		}
	}
}
