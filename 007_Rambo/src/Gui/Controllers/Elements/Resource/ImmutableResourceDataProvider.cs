/*
 * Resource data whose amount and icon name are set once in the constructor, with no other way
 * provided to change them.
 */
namespace Rambo.Gui.Controllers.Elements.Resource
{
    public class ImmutableResourceDataProvider : ResourceDataProvider
    {
        public ImmutableResourceDataProvider(int amount, string iconName)
        {
            Amount = amount;
            IconName = iconName;
        }
    }
}
