/*
 * Drives an offer indicator from one OfferData. Setup stores the offer, copies its end time,
 * optionally overrides the icon, sets the weight, and schedules a tick at the offer's end. When
 * the tick fires, UpdateOffer schedules a new tick and raises IconName and Visible, and Visible is
 * false once the current time reaches endTime. Visible reads _offerData, so Setup must run before
 * it is queried.
 */
using Elravan.Common;
using Elravan.SharedLogic;

using UnityEngine;

using Rambo.Data;
using Rambo.Gui;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using System.Linq.Expressions;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;
namespace Rambo.Gui.Controllers.Indicators
{
	public class OfferIndicatorViewModel : PrimaryLocationOnlyIconViewModel
	{
		public OfferIndicatorViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		private OfferData _offerData;
		private string _iconName = "sale_icon";

		private int _weight;
		public void Setup(OfferData offerData, string iconName, int weight)
		{
			_offerData = offerData;
			EndTime = offerData.endTime;

			// A null or empty icon name keeps the "sale_icon" default.
			if (!string.IsNullOrEmpty(iconName))
			{
				_iconName = iconName;
			}

			_weight = weight;

            UpdateOffer();
            
		}

		public override string IconName
		{
			get
			{
				return _iconName;
			}
		}

		public override bool Visible 
		{
			get 
			{ 
				// A strict comparison hides the indicator at exactly endTime as well as after it.
				return base.Visible && _offerData.endTime > Logic.TimeProvider.GetTime();
			}
		}

		public override int Weight
		{
			get
			{
				return _weight;
			}
		}

        private ITickEvent offerTick;

        private void UpdateTick()
        {
            // The previous tick is released so that each Setup or tick callback leaves only one
            // pending.
            DisposeTick(ref offerTick);
            offerTick = Logic.GlobalTicks.AddAt(_offerData.endTime, UpdateOffer);
        }

        private void UpdateOffer()
        {
            UpdateTick();
            PropertyChanged(() => IconName);
            PropertyChanged(() => Visible);
        }

        protected override void OnDispose()
        {
            // Releases the pending tick so it cannot call UpdateOffer after disposal.
            DisposeTick(ref offerTick);
            base.OnDispose();
        }
	}
}
