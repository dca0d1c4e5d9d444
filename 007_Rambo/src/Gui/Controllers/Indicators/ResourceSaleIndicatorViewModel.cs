/*
 * Drives the resource sale indicator from the sale data and icon name given to Setup. SalesUpdated
 * sets EndTime from the sale, or to -1 when there is none, and raises Visible and IconName.
 * Visibility needs a positive EndTime, so a missing sale hides the indicator.
 */
using Rambo;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Elravan.Resources;

using lanvetor.rambo.gameData;

using UnityEngine;

using System.Linq.Expressions;

namespace Rambo.Gui.Controllers.Indicators
{
	public class ResourceSaleIndicatorViewModel : PrimaryLocationOnlyIconViewModel
    {
		private ResourceSaleData _saleData;

		private string _saleIcon;

		private int _weight;


        public ResourceSaleIndicatorViewModel(IViewModelFactory factory) : base(factory)
        {
        }
		
		public void Setup(ResourceSaleData saleData, string saleIcon)
		{
			_saleData = saleData;
			_saleIcon = saleIcon;

            SalesUpdated();
		}
		
	    public sealed override string IconName
	    {
	        get
	        {
	            return _saleIcon;
	        }
	    }
		
		public override bool Visible 
		{
			get 
			{ 
				// The -1 from a missing sale, or an end time of 0, both hide the indicator.
				return base.Visible && EndTime > 0;
			}
		}
		
		public override int Weight
		{
			get
			{
				return WeightConstants.RESOURCE_SALE;
			}
        }

		private void SetEndTime()
        {
			if (_saleData == null)
			{
				// -1 marks "no sale" and fails the EndTime > 0 test in Visible.
				EndTime = -1;
			} 
			else 
			{
				EndTime = _saleData.endTime;
			}
		}
		
		private void SalesUpdated()
		{
			SetEndTime();

			PropertyChanged(() => Visible);
			PropertyChanged(() => IconName);
		}
    }
}
