/*
 * Base view model that gives daily gift scenarios the DailyGiftModel from DataCenter and tells
 * them whether its feature is available.
 */
using Rambo.Models;

namespace Rambo.Gui.Controllers
{
    public abstract class DailyGiftsScenarioViewModel : ViewModelBase
    {
        protected DailyGiftsScenarioViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        protected DailyGiftModel DailyGiftModel
        {
            get { return DataCenter.DailyGiftModel; }
        }
        
        public bool IsFeatureAvailable
        {
            get { return DailyGiftModel.IsFeatureAvailable; }
        }
    }
}
