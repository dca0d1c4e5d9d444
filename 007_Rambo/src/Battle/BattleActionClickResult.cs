/*
 * Result codes of a battle action click: success or a failure reason.
 */
namespace Rambo.Battle
{
    public enum BattleActionClickResult
    {
        Success,
        InvalidContour,
        InvalidDeploy,
        NotEnoughEnergy,
        Unknown,
    }
}
