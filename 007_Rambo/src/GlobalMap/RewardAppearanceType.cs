/*
 * How rewards are laid out: in a row or in a box.
 */
namespace Rambo.GlobalMap
{
    public enum RewardAppearanceType
    {
        Row,
        Box,
    }
}
