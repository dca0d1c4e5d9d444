namespace Elravan.Log
{
    /// <summary>
    /// One property binding of a view: Execute copies the view model's property into the view's.
    /// </summary>
    public class BindingRecord<T> where T : class
    {
        private readonly Setter _viewSetter;
        private readonly Getter _viewModelGetter;

        public BindingRecord(Setter viewSetter, Getter viewModelGetter)
        {
            _viewSetter = viewSetter;
            _viewModelGetter = viewModelGetter;
        }

        public void Execute(object view, T viewModel)
        {
            _viewSetter(view, _viewModelGetter(viewModel));
        }
    }
}
