/*
 * Shows a war-declare error whose text is formatted with the minimum member count read from the
 * shared defs when the dialog opens.
 */
using Elravan.Locale;
using Rambo.SharedLogic;

namespace Rambo.Models.ErrorHandlers
{
    public class MinMembersErrorHandler : ErrorHandlerWithDialog
    {
        protected override LocalizedString DialogContentText =>
            "clan_war_declare_error_minmembers".Localize(Container.Use<ISharedLogic>().Defs.clanWar.minMembersCount);
    }
}
