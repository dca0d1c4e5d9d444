namespace Rambo.Gui.Controllers.NpcChain
{
    /// <summary>
    /// The state of an npc chain event in the player's data (self.npcChains[id].state, a plain
    /// int): not started, active (started or resumed), completed, locked (the player left it) or
    /// locked because another chain of its set was taken.
    /// </summary>
    public enum ChainEventState
    {
        NotStarted = 0,
        Active = 1,
        Completed = 2,
        Locked = 3,
        LockedSetElement = 4
    }
}
