using Elravan.Common;

/// <summary>
/// One property binding: reads the view model's property and writes it to the view's one.
/// </summary>
public class BindingRecord<T> where T : class, IViewModel
{
    private readonly Setter _viewSetter;
    private readonly Getter _vmGetter;

    public BindingRecord(Setter viewSetter, Getter vmGetter)
    {
        _viewSetter = viewSetter;
        _vmGetter = vmGetter;
    }

    public void Execute(object view, T vm)
    {
        _viewSetter(view, _vmGetter(vm));
    }
}
