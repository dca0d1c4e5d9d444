/*
 * Tracks whether a hero can be rented and counts down its unlock time locally. Only rentable
 * heroes subscribe to feature-activation events and run a timer. The remaining time comes from a
 * query when the timer starts. After that it is decremented by the measured time between periodic
 * ticks. When it reaches zero, or rent stops being available, the timer stops and OnChanged fires.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using evtedor;
using Rambo.Gui.Controllers;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using ActivatedFeaturesChanged = Rambo.Services.ModelServices.Events.ActivatedFeaturesChanged;

namespace Rambo.Models
{
  public class HeroRentModel : IDisposable, IEventSubscriber
  {
    private const double UNLOCK_TICK_PERIOD = 1000;

    private readonly Hero _data;
    private readonly bool _isOwn;
    private readonly ISharedLogic _logic;
    private readonly IDataCenter _dataCenter;
    private readonly IEventDispatcher _eventDispatcher;

    private ITickEvent _unlockTick;
    /// <summary>
    /// Time of the previous tick, so each tick subtracts the time actually elapsed rather than the
    /// nominal period.
    /// </summary>
    private long _unlockTickStartTime;
    
    public event Action OnChanged;
    public bool IsRentable { get { return _data.rent != null; } }
    public bool IsRentAvailable { get { return IsRentable && _data.rent.isAvailable; } }
    /// <summary>
    /// Null until a query returns a value, and reset to null once the countdown ends.
    /// </summary>
    public double? RemainingUnlockTime { get; private set; }

    public HeroRentModel( Hero data, bool isOwn, ISharedLogic logic, IDataCenter dataCenter, IEventDispatcher eventDispatcher )
    {
      _data = data;
      _isOwn = isOwn;
      _logic = logic;
      _dataCenter = dataCenter;
      _eventDispatcher = eventDispatcher;

      // Rentability is checked once here. Non-rentable heroes never subscribe or start a timer.
      if( IsRentable )
      {
        _eventDispatcher.Subscribe<ActivatedFeaturesChanged>( this, OnActivatedFeaturesChanged );
        if( IsRentAvailable )
          StartUnlockTimer();
      }
    }

    public void Dispose()
    {
      if( IsRentable )
      {
        StopUnlockTimer();
        _eventDispatcher.Release( this );
      }
    }

    public LocalizedString GetRequirementDescription()
    {
      SubscriptionTierDef tierDef = _dataCenter.SubscriptionModel.FindTierByHero( ReservedDefId.NarcosClubSubscription, _data.defId );
      // Returns null when no subscription tier includes this hero's def.
      return tierDef == null ? null : RentableHeroesLocales.LocalizeRequirement( tierDef.name.Localize() );
    }

    private void StartUnlockTimer()
    {
      long currentTime = _logic.TimeProvider.GetTime();
      
      // Owned and non-owned heroes use different queries. The remaining time is refreshed on every
      // call.
      double? remainingTime = GetRemainingUnlockTime( currentTime );
      if( remainingTime != null )
      {
        RemainingUnlockTime = remainingTime;
        // A timer is created only for positive time and when none exists, so repeated feature
        // changes resync the value without stacking timers.
        if( RemainingUnlockTime > 0 && _unlockTick == null )
        {
          _unlockTick = _logic.GlobalTicks.AddPeriodical( UNLOCK_TICK_PERIOD, false, OnUnlockTimerTick );
          _unlockTickStartTime = currentTime;
        }
      }
    }
    
    private double? GetRemainingUnlockTime( long currentTime )
    {
      return _isOwn
          ? _logic.Queries.GetRentableHeroRemainingUnlockTime( _data.heroId, currentTime )
          : _logic.Queries.GetOwnerRentableHeroRemainingUnlockTime( _data.heroId, currentTime );
    }

    private void StopUnlockTimer()
    {
      if( _unlockTick != null )
      {
        _unlockTick.Dispose();
        _unlockTick = null;
      }
    }

    private void OnUnlockTimerTick()
    {
      // Rent became unavailable: the timer stops and listeners are told, with RemainingUnlockTime
      // left at its last value.
      if( !IsRentAvailable )
      {
        StopUnlockTimer();
        if( OnChanged != null )
          OnChanged();
        
        return;
      }
      
      long now = _logic.TimeProvider.GetTime();
      long elapsedTime = now - _unlockTickStartTime;
      _unlockTickStartTime = now;
      
      // Example: 5000 remaining and a tick 1020 later leaves 3980. Once the value is 0 or less, it
      // becomes null and the timer ends.
      RemainingUnlockTime = RemainingUnlockTime - elapsedTime;
      if( RemainingUnlockTime <= 0 )
      {
        RemainingUnlockTime = null;
        StopUnlockTimer();
        if( OnChanged != null )
          OnChanged();
      }
    }

    private void OnActivatedFeaturesChanged( ActivatedFeaturesChanged eventData )
    {
      // Re-checks availability after features change, then always notifies listeners, even if
      // nothing differs.
      if( IsRentAvailable )
        StartUnlockTimer();
      else
        StopUnlockTimer();
      
      if( OnChanged != null )
        OnChanged();
    }
  }
}
