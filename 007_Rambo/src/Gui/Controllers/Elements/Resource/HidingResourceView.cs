/*
 * Resource view that hides its game object whenever the amount is zero and shows it otherwise.
 */
namespace Rambo.Gui.Controllers.Elements.Resource
{
    [Resource("Gui/SmallResourceView")]
    public class HidingResourceView : ResourceViewBase<ResourceViewModel>
    {
        protected override void SetAmount(int value)
        {
            base.SetAmount(value);

            gameObject.SetActive(value != 0);
        }
    }
}
