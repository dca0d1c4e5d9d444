/*
 * Shows native OK, yes/no and rate-us dialogs with captions the caller gives. Each reports the
 * choice through its callback: with no argument, with a bool, or with a RateUsResult.
 */
using System;

namespace Elravan.Native.Dialogs {

	public interface INativeDialogManager : IDisposable
	{
		void ShowOk(
			string title,
			string message,
			string buttonCaption,
			Action callback);

		void ShowYesNo(
			string title,
			string message,
			string yesCaption,
			string noCaption,
			Action<bool> callback);

		void ShowRateUs(
			string title,
			string message,
			string nowCaption,
			string laterCaption,
			string neverCaption,
			Action<RateUsResult> callback);
	}
	
}
