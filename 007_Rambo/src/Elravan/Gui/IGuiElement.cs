/*
 * Disposable GUI element: set up with a DisplayMode, animated open and closed with a done
 * callback, hidden, and sorted by order.
 */
using System;

namespace Elravan.Gui
{

	public interface IGuiElement : IDisposable {
		bool IsModal { get; }
		bool IsHidden { get; }
		void Setup(DisplayMode displayMode);
		void AnimateOpen();
		void AnimateClose(Action done);
		void Hide(bool hidden);
		bool OnAndroidBackButton();
		bool IsCanvasRequired();
		int SortingOrder { get;}

		void DisableAnimation();
	}

}
