namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The offers shown after a battle; the names are the ones the logic sends.
    /// </summary>
    public enum BattleOfferId
    {
        StorageUpgrade,
        DockUpgrade
    }
}
