/*
 * A default tab view model holding only a localized name; setting Name raises a notification that
 * TextTab binds to its title.
 */
using Elravan.Locale;

namespace Rambo.Gui.Tabs
{
    /// <summary>
    /// Default implementation
    /// </summary>
    public class TextTabViewModel : ViewModelBase
    {
        LocalizedString _name;

        public TextTabViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public LocalizedString Name
        {
            get { return _name; }
            set
            {
                _name = value;
                PropertyChanged(() => Name);
            }
        }
    }
}
