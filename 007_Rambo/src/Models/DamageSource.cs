/*
 * Damage source kinds, where None means no source.
 */
namespace Rambo.Models
{

    public enum DamageSource
    {
        None,
        ItemState,
        NpcChain,
        EnemyClanBase,
        InformersBase
    }
}
