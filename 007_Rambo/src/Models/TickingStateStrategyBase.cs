/*
 * Base class for a map item's timed state. It schedules a one-shot tick at the state's end time,
 * lets subclasses react in Tick, and exposes remaining time, elapsed time and speed-up cost. The
 * tick is scheduled only in the constructor, through Reinit. SpeedUp, SpeedUpClanMapItem, Dispose
 * and the tick itself each cancel it.
 */
using System;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Elravan.Common;

namespace Rambo.Models
{
	public abstract class TickingStateStrategyBase : ITickingStateStrategy, ITickingStateInfo
	{
		public abstract DialogLocaleKeys SpeedUpLocaleKeys { get;}
		public abstract DialogLocaleKeys AbortLocaleKeys { get; }
		public abstract void Abort();

		protected readonly IMapItemModel _model;
		protected readonly ISharedLogic _logic;
		protected readonly Services.ModelServices.IDataCenter _dataCenter;
		protected readonly ITickScheduler _scheduler;
		
		protected ITickEvent _tickEvent;
		protected long _duration;

		protected TickingStateStrategyBase(IMapItemModel model, ISharedLogic logic, Services.ModelServices.IDataCenter dataCenter, ITickScheduler scheduler, long duration)
		{
			_duration = duration;
			_model = model;
			_logic = logic;
			_dataCenter = dataCenter;
			_scheduler = scheduler;

			// Because Reinit calls the virtual GetEndTime, an override runs before the subclass
			// constructor body has set its own fields.
			Reinit();
		}

		protected virtual string SpeedUpType
		{
			get { return "default"; }
		}

		public virtual long GetEndTime()
		{
			return (long)_model.State.endTime;
		}

		protected abstract void Tick();

		/// <summary>
		/// The tick is scheduled only when the viewer owns the shown map. On a clan map the
		/// player's clan map must have that clan id; on a personal map the map owner must be the
		/// player. Otherwise no timer exists and Tick never fires.
		/// </summary>
		private void Reinit()
		{
			StopTimer();
			bool isClanMap = _dataCenter.MapModel.ClanMapId != null;
			bool b1 = _logic.Clan != null && _logic.Clan.map != null &&
					  _logic.Clan.map.clanId == _dataCenter.MapModel.ClanMapId;
			bool b2 = _logic.Data.map.owner == _logic.Data.self.userId;
			if (isClanMap && b1 || !isClanMap && b2)
			{
				_tickEvent = _scheduler.AddAt(GetEndTime(), OnTick);
			}
		}

		public bool Ticking
		{
			get { return true; }
		}

		public void SetDuration(long duration)
		{
			_duration = duration;
		}

		public virtual PlayerResources GetSpeedUpCost()
		{
			return GetSpeedUpCostByTime(GetRemainingTime());
		}

		public virtual PlayerResources GetSpeedUpCostByTime(long speedupTime)
		{
			var resultData = _logic.Queries.GetSpeedUpCost(speedupTime, GetTotalStateDuration(), SpeedUpType);

			return PlayerResources.Create(resultData);
		}

		/// <summary>
		/// Uses the stored duration: a duration of 100 with 30 remaining gives 70. After
		/// SetDuration, the result follows the new value.
		/// </summary>
		public long GetElapsedTime()
		{
			return _duration - GetRemainingTime();
		}

		public long GetRemainingTime()
		{
			return GetEndTime() - _logic.TimeProvider.GetTime();
		}

		public long GetDuration()
		{
			return _duration;
		}

		public virtual void SpeedUp()
		{
			StopTimer();
		}

		public virtual void SpeedUpClanMapItem(long time, bool freeSpeedup)
		{
			StopTimer();
		}

		private void StopTimer()
		{
			if (_tickEvent != null)
			{
				_tickEvent.Dispose();
				_tickEvent = null;
			}
		}

		public void Dispose()
		{
			StopTimer();
		}

		/// <summary>
		/// The timer is cleared before Tick runs, so the subclass sees no pending event.
		/// </summary>
		private void OnTick()
		{
			StopTimer();
			Tick();
		}

		/// <summary>
		/// Speed-up cost is priced against this total, and subclasses may override it to differ
		/// from the stored duration.
		/// </summary>
		protected virtual long GetTotalStateDuration()
		{
			return GetDuration();
		}
	}
}
