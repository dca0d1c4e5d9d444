/*
 * A progress source that gives total volume, current progress and loading text.
 */
namespace Rambo.Initialization {
    public interface IProgressProvider {
        float TotalVolume { get; }
        float CurrentProgress { get; }
        string LoadingText { get; }
    }
}
