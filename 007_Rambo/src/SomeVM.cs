/// <summary>
/// View model with no members beyond those of ViewModelBase.
/// </summary>
public class SomeVM : ViewModelBase
{
    public SomeVM(IViewModelFactory factory)
        : base(factory)
    {
    }
}
