/// <summary>
/// View model with no members beyond its constructor, which takes a factory.
/// </summary>
public class HelpTooltipViewModel : ViewModelBase
{
    public HelpTooltipViewModel(IViewModelFactory factory) : base(factory)
    {
    }
}
