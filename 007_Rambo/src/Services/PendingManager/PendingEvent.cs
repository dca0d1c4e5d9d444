/*
 * Events that IPendingManager can await: idle or location idle.
 */
namespace Rambo.Services.PendingManager {
    public enum PendingEvent {
        Idle,
        LocationIdle
    }
}
