/*
 * Inbox message with a localized title and description, plus an icon URL and an icon asset name.
 */
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Inbox
{
    public interface IInboxMessage
    {
        LocalizedString Title{get;}
        LocalizedString Description{get;}
        string IconUrl { get; }
        string IconAsset { get; }
    
    }
}
