/*
 * View model holding an icon name. It raises a property-changed notification on every assignment,
 * even when the value is unchanged.
 */
namespace Rambo.Gui.Tabs {
	public class IconTabViewModel : ViewModelBase
	{
		string _iconName;

		public IconTabViewModel(IViewModelFactory factory) : base(factory)
		{

		}

		public string IconName
		{
			get { return _iconName; }
			set
			{
				_iconName = value;
				PropertyChanged(() => this.IconName);
			}
		}
	}
}
