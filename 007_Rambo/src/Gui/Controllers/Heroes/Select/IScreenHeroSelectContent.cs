/*
 * Hero select carousel content with a closing flag, return-home and refresh events, and updates
 * for single elements.
 */
using System;

namespace Rambo.Gui.Controllers.Heroes.Select;
internal interface IScreenHeroSelectContent : IScreenCarouselContent
{
    bool IsClosing { get; set; }

    event Action ReturnHome;
    event Action Refresh;

    void UpdateElement(string element);
}
