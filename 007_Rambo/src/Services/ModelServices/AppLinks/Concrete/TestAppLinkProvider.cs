/*
 * Only inside the Unity editor, and only when the "EditorDeepLink" PlayerPrefs key exists, reads
 * the saved link and raises GotAppLink with it during Init; otherwise it does nothing.
 */
namespace Rambo.Services.ModelServices.AppLinks.Concrete
{
    using System;
    using Elravan.Log;
    using UnityEngine;

    internal class TestAppLinkProvider : IAppLinkProvider
	{
		private const string SavedLinkKey = "EditorDeepLink";
		
		public event Action<string> GotAppLink;

		public void Init()
		{
			if (!Application.isEditor)
				return;

			if (!PlayerPrefs.HasKey(SavedLinkKey))
				return;

			string link = PlayerPrefs.GetString(SavedLinkKey);
			Tracer.Log("Test link : " + link, Elravan.Log.TagType.FB);
			GotAppLink(link);
		}

		public void Dispose()
		{
		}
	}
}
