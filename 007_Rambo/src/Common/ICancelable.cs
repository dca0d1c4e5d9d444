/*
 * Object that can be cancelled through Cancel and reports that state through Canceled.
 */
namespace Rambo.Common
{
    public interface ICancelable
    {
        bool Canceled { get; }

        void Cancel();
    }
}
