/*
 * Dialog shown while a gem sale is active, with a countdown that closes the dialog automatically
 * at the sale's end time.
 */
using Elravan.Common;
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/GemReceivedDialog")]
	public class GemReceivedDialog : GuiController
	{
		[UnityEngine.SerializeField] private TimeProgressBar _timer;

		private ITickEvent _tick;

		public void Init()
		{
			double currentTime = _logic.TimeProvider.GetTime();
			SaleData gemSale = _dataCenter.SalesModel.GetActiveGemSale();
			// The end time is truncated to whole units. The duration is the remaining time from
			// now: an end of 1000 read at 940 runs a 60 tick countdown.
			double gemSaleEndTime = (long)gemSale.type.gem.gemEndTime.GetValueOrDefault();
			double timerDuration = gemSaleEndTime - currentTime;

			_tick = _logic.GlobalTicks.AddAt(gemSaleEndTime, Close);
			_timer.StartTick((long) timerDuration);
		}

		public void GoToMarket()
		{
			Close();
			ScreenPlayerMarket.GoToGemSale(_guiManager);
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			// Cancels the scheduled close so it cannot fire on a disposed dialog.
			if (_tick != null) _tick.Dispose();
			_tick = null;
		}
	}
}
