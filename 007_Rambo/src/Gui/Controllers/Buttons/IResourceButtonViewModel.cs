/*
 * Button view model that also shows localized text, a list of resources and a named sprite.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements.Resource;
using System.Collections.Generic;

namespace Rambo.Gui.Controllers.Buttons;

public interface IResourceButtonViewModel : IButtonViewModel
{
    LocalizedString Text { get; }
    List<ResourceViewModel> Resources { get; }
    string ButtonSpriteName { get; }
}
