/*
 * Same idle wait as IdlePendingHandler, but only while GameStateTools reports a location state.
 */
namespace Rambo.Services.PendingManager
{
    public class LocationIdlePendingHandler : IdlePendingHandler 
    {
        protected override bool SuitableForGameState(GameState gameState)
        {
            return GameStateTools.IsLocation(gameState);
        }
    }
}
