/*
 * Names the animation states a battle visual can play, such as idle, walking, firing in several
 * directions, death, arrival and departure.
 */
namespace Rambo.Battle.Visualization
{
    public enum AnimationType
    {
        Idle,
        Walk,
        Fire,
        FirePrepare,
        FireLeft,
        FireRight,
        FireBack,
        Death,
        Arrival,
        Work,
        AfterBurstIdle,
        Stop,
        Departure,
        Open,
        Close,
        Start,
        FunIdle,
        Leaving,
        Healing,
        Hide,
        Popup,
        ArrivalIdle,
    }
}
