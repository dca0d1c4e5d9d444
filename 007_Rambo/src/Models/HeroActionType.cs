/*
 * Hero action kinds with explicit integer values, from 0 (Free) to 6 (NpcChain).
 */
namespace Rambo.Models {
    public enum HeroActionType {
        Free     =    0,
        Base     =    1,
        Squad    =    2,
        Mine     =    3,
        Select   =    4,
        Carrier   =   5,
        NpcChain   =  6
    }
}
