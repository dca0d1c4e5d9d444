/*
 * Shows the player's free chest and tells listeners when it changes or becomes available. After
 * data init it subscribes to changes of the regular chest data and, if the chest is not yet
 * available, schedules a global tick at its available time. Each change reschedules that tick and
 * dispatches FreeChestChanged, and the tick dispatches it again once the time arrives.
 */
using System;
using Elravan.Common;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
  public class FreeChestModel: ModelBase
  {
    private ITickEvent availableTick;
      
    public FreeChestModel()
    {
    }
      
    public string ChestId
    {
      get { return Logic.Queries.GetFreeChestId(); }
    }

    public double ChestAvailableTime
    {
      get { return Logic.Queries.GetFreeChestTime(); }
    }
      
    public bool IsChestAvailable
    {
      get { return Logic.Queries.IsFreeChestAvailable(Logic.TimeProvider.GetTime());}
    }
      
    protected override void OnDataInited(GameData gameData)
    {
      base.OnDataInited(gameData);
      Subscribe(gameData.self.freeChest);
      UpdateAvailableTick();
    }

    private void OnFreeChestChanged(FreeChestData_regular freeChestData)
    {
      UpdateAvailableTick();
      OnChestAvailableChanged();
    }

    private void OnChestAvailableChanged()
    {
      Use<IEventDispatcher>().Dispatch(new FreeChestChanged());
    }

    private void Subscribe(FreeChestData freeChestData)
    {
      freeChestData.regularChanged += OnFreeChestChanged;
    }
      
    private void Unsubscribe(FreeChestData freeChestData)
    {
      freeChestData.regularChanged -= OnFreeChestChanged;
    }

    private void UpdateAvailableTick()
    {
      DisposeAvailableTick();
      // An available chest needs no tick. Example: available time 500, now 300 gives a tick firing
      // at 500.
      if(IsChestAvailable)
        return;
      
      availableTick = Use<ITickingService>().Global.AddAt(ChestAvailableTime, OnChestAvailableChanged);
    }
      
    private void DisposeAvailableTick()
    {
      if(availableTick != null)
        availableTick.Dispose();
      availableTick = null;
    }
      
    protected override void OnDispose()
    {
      DisposeAvailableTick();
      if (Logic.Data != null)
        Unsubscribe(Logic.Data.self.freeChest);
      base.OnDispose();
    }
      
    public void ClaimChest()
    {
      // No completion callback is passed, so changes to the chest data reach listeners only
      // through the regularChanged subscription.
      Logic.Commands.ClaimFreeChest(ChestId, null);
    }
  }
}
