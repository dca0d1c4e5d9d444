/*
 * Holds tutorial enums for button order, name matching and arrow side. In ArrowTarget, None is
 * declared last, so the default value is Top.
 */
namespace Rambo.Tutorial
{
    public enum TutorialButtonOrderPriority
    {
        AlphabeticalLast,
        LastAdded
    }

    public enum TutorialButtonNameMatching
    {
        Exact,
        Contains
    }

    public enum ArrowTarget
    {
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        BottomLeft,
        Left,
        TopLeft,
        None
    }
}
