/*
 * Builds the conflict dialogs for primary and secondary platforms, each in selector and relink
 * forms, plus a loading indicator.
 */
namespace Elravan.Auth
{
    public interface ILinkConflictResolverFactory
    {
        ILinkConflictResolver CreatePrimarySelector();
        ILinkConflictResolver CreatePrimaryRelink();
        ILinkConflictResolver CreateSecondarySelector();
        ILinkConflictResolver CreateSecondaryRelink();
        ILoadingUiPresenter CreateLoadingUi();
    }
}
