namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Where a friend the player invited stands (self.invites.users, a plain int): registered in
    /// the game, reached the reward level (its reward waits), or its reward taken.
    /// </summary>
    public enum InvitedObjectState
    {
        Registered = 0,
        Level = 1,
        Taken = 2
    }
}
