/*
 * State of a base in an NPC chain: default or passed.
 */
namespace Rambo.GlobalMap
{
    public enum NpcChainBaseState
    {
        Default,
        Passed
    }
}
