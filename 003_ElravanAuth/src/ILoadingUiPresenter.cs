/*
 * A loading indicator that can be shown and then closed.
 */
namespace Elravan.Auth
{
    public interface ILoadingUiPresenter
    {
        void Show();
        void Close();
    }
}
