/*
 * A reward shown in the NPC chain view that exposes localized tooltip text.
 */
using Elravan.Locale;

namespace Rambo.Gui.Controllers.NpcChain
{
    public interface IAdapteeReward {
        LocalizedString TooltipText { get; }
    }
}
