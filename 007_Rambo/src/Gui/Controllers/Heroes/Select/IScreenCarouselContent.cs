/*
 * Carousel content on a select screen: it is cleared, initialized, shows an element with an
 * optional highlight and callback, and locks scrolling.
 */
namespace Rambo.Gui.Controllers.Heroes.Select;

internal interface IScreenCarouselContent 
{
    void Clear();
    void Init();
    void ShowItem(string element,bool highlight = true, System.Action cb = null);
    void TryAnimate(bool isDialogOpened);
    void LockScroll(bool value);
}
