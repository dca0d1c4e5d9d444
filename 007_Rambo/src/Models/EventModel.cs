/*
 * Tracks one game event, named by an id that IChildModel.Initialize sets once, and turns changes
 * in the player's event data, executed commands, activity periods and a timed tick into dispatched
 * notifications. Most properties are read live from Logic.Queries at the current time; only the
 * fallback place, the loaded opponents and the restriction flag are kept in fields. Initialize
 * must come first: it stores the id, schedules the matchmaking tick, records the restriction flag
 * and hooks the player data on three levels (player, events dictionary, this event's entry).
 * RefreshOpponents either loads the event top directly or first runs matchmaking on the server,
 * and OnDispose undoes the tick, any pending refresh and the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Rambo.Common;
using Rambo.ServcieContainer;
using Rambo.Server;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.Social;
using evtedor.modules;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
  public class EventModel: ModelBase, IEventModel, IChildModel, IEventTimeProvider
  {
    private ITickEvent _matchmakingTick;
    private int _userPlace;
    private IEnumerable<PlayerGameData> _opponentsData;
    private ICancelable _opponentsRefresher;
    private bool _restricted;
      
    public EventModel()
    {
    }

    void IChildModel.Initialize(string eventId)
    {
      // A second call throws instead of moving the subscriptions to another event.
      if (Id != null)
        throw new InvalidOperationException("Event model was initialized!");
      Id = eventId;
      UpdateMatchmakingTick();
      // OnCommandExecuted compares against this value, so EventRestrictionStateChanged goes out
      // only when the state really flips.
      _restricted = IsRestricted;
      Logic.CommandExecuted += OnCommandExecuted;
      // The chain goes player data, then events dictionary, then this event's entry, so handlers
      // attach even if the entry only appears later.
      Subscribe(Logic.Data.self);
    }
        
    private lanvetor.rambo.defData.EventParameters Defs
    {
      get { return Logic.Defs.events[Id]; }
    }

    private string ActivityId
    {
      get { return Logic.Queries.GetEventActivityId(Id); }
    }
        
    public string Id { get; private set; }

    public int? OpponentsRequestTimeout
    {
      get { return Defs.opponentsRequestTimeout; }
    }
      
    public RestrictionsDef Restrictions
    {
      get { return Logic.Queries.GetEventRestrictions(Id); }
    }

    public bool IsRestricted
    {
      get { return Logic.Queries.IsEventRestricted(Id); }
    }

    public double StartTime            
    {
      get { return Logic.Queries.GetEventStartTime(Id); }
    }

    public double FinishTime
    {
      get { return Logic.Queries.GetEventFinishTime(Id); }
    }

    public double EndTime
    {
      get { return Logic.Queries.GetEventEndTime(Id); }
    }

    public double RemainingTime
    {
      get
      {
        var time = Logic.TimeProvider.GetTime();
        return Logic.Queries.GetEventRemainingTime(Id, time);
      }
    }

    public int? StageIndex
    {
      get
      {
        var time = Logic.TimeProvider.GetTime();
        return Logic.Queries.GetEventStageIndex(Id, time);
      }
    }

    public int ActiveStagesCount
    {
      get
      {
        return Logic.Queries.GetEventActiveStagesCount(Id);
      }
    }

    public EventPeriod Period
    {
      get
      {
        var str = Logic.Queries.GetEventPeriod(Id, Logic.TimeProvider.GetTime());
        // Enum.Parse throws ArgumentException if the query returns a name that EventPeriod lacks.
        return (EventPeriod)Enum.Parse(typeof(EventPeriod), str);
      }
    }

    public int Score
    {
      get { return Logic.Queries.GetEventScore(Id); }
    }

    public int Place
    {
      // The place stored in the event data wins. Until it exists, the place from the last
      // opponents refresh is used, which is 0 if no refresh has completed.
      get { return Logic.Queries.GetEventPlace(Id) ?? _userPlace; }
    }

    public bool CanCalculateResult
    {
      // A result can be asked for only once, only after opponents were assigned, and only during
      // Rewarding.
      get { return !IsResultCalculated && HasOpponents && Period == EventPeriod.Rewarding; }
    }

    public bool IsResultCalculated
    {
      get { return Logic.Queries.GetEventPlace(Id).HasValue; }
    }

    public bool IsMatchmaking
    {
      get { return Logic.Queries.IsEventMatchmaking(Id, Logic.TimeProvider.GetTime());}
    }

    public string[] Opponents
    {
      get { return Logic.Queries.GetEventOpponents(Id); }
    }

    public bool HasOpponents
    {
      // Only null counts as no opponents; an empty array still counts as having them.
      get { return Opponents != null;}
    }

    public IEnumerable<PlayerGameData> OpponentsData
    {
      // Never null: empty until a refresh completes, and empty again after the event leaves the
      // active periods.
      get { return _opponentsData ?? Enumerable.Empty<PlayerGameData>();}
    }
        
    private void OnScoreChanged(int score)
    {
      Use<IEventDispatcher>().Dispatch(new EventScoreChanged(Id, score));
    }
      
    private void OnPlaceChanged(int? place)
    {
      // A cleared place dispatches nothing; only a real place becomes EventResultCalculated.
      if (place == null)
        return;
      Use<IEventDispatcher>().Dispatch(new EventResultCalculated(Id, place.Value));
    }
      
    private void OnOpponentsChanged(string[] opponents)
    {
      if (opponents == null)
        return;
      Use<IEventDispatcher>().Dispatch(new EventMachmakingChanged(Id));
    }
      
    private void Subscribe(string eventId, EventData eventData)
    {
      // Runs for every item change in the events dictionary; other events' entries and removed
      // entries (null data) are ignored.
      if (Id != eventId || eventData == null)
        return;
      eventData.scoreChanged += OnScoreChanged;
      eventData.placeChanged += OnPlaceChanged;
      eventData.opponentsChanged += OnOpponentsChanged;
      // The matchmaking start time is queried again for the new data and the tick is rescheduled.
      UpdateMatchmakingTick();
    }

    private void Subscribe(DispatchingDictionary<string, EventData, EventData> events)
    {
      if (events == null)
        return;
      // ItemChanged feeds the per-entry overload above, so an entry for Id added later is still
      // hooked when it arrives.
      events.ItemChanged += Subscribe;
      Subscribe(Id, events.ContainsKey(Id) ? events[Id] : null);
    }

    private void Subscribe(PlayerData playerData)
    {
      // When the whole events dictionary is replaced, this handler hooks the new one.
      playerData.eventsChanged += Subscribe;
      Subscribe(playerData.events);
    }
      
    private void Unscribe(PlayerData playerData)
    {
      // Only the current dictionary and the current entry are detached here.
      playerData.eventsChanged -= Subscribe;
      if (playerData.events == null)
        return;
      playerData.events.ItemChanged -= Subscribe;
      if (!playerData.events.ContainsKey(Id))
        return;
      var eventData = playerData.events[Id];
      eventData.scoreChanged -= OnScoreChanged;
      eventData.placeChanged -= OnPlaceChanged;
      eventData.opponentsChanged -= OnOpponentsChanged;
    }
      
    private void OnCommandExecuted()
    {
      // Checked after every executed command, because any command can change the data the
      // restriction depends on.
      var restricted = IsRestricted;
      if (_restricted == restricted)
        return;
      _restricted = restricted;
      Dispatcher.Dispatch(new EventRestrictionStateChanged(Id));
    }
      
    private void OnActivityPeriodChanged(ActivityPeriodChanged parameters)
    {
      if (parameters.ActivityId != ActivityId)
        return;
      // Leaving the active periods drops the loaded opponents, so OpponentsData returns empty.
      if (!Period.IsActive())
        _opponentsData = null;
      Use<IEventDispatcher>().Dispatch(new EventPeriodChanged(Id));
    }
      
    private void OnMatchmakingStarted()
    {
      Use<IEventDispatcher>().Dispatch(new EventMachmakingChanged(Id));
    }
      
    private void UpdateMatchmakingTick()
    {
      DisposeMatchmakingTick();
      var startTime = Logic.Queries.GetEventMatchmakingStartTime(Id);
      // No tick is set if matchmaking has already begun. Example: start 100, now 120 gives no
      // tick; start 150, now 120 gives a tick at 150.
      if (startTime <= Logic.TimeProvider.GetTime())
        return;
      _matchmakingTick = Use<ITickingService>().Global.AddAt(startTime, OnMatchmakingStarted);
    }
    
    
    private void LoadOpponentsData()
    {
      // An earlier pending refresh is cancelled, so only the latest callback writes the opponents
      // data.
      DisposeOpponentsRefresher();
      Use<IEventDispatcher>().Dispatch(new EventOpponentsRefreshing(Id));
      var eventTop = Use<IPlayersTopService>().GetEventTop(Id);
      // When the top finishes refreshing, it becomes the opponents data itself, and our place in
      // it is stored as the fallback for Place.
      _opponentsRefresher = eventTop.Refresh(() =>
      {
        DisposeOpponentsRefresher();
        _opponentsData = eventTop;
        _userPlace = eventTop.GetOurPlace();
        Use<IEventDispatcher>().Dispatch(new EventOpponentsRefreshed(Id));
      });
    }
    
    private void DisposeOpponentsRefresher()
    {
      if (_opponentsRefresher == null)
        return;
      _opponentsRefresher.Cancel();
      _opponentsRefresher = null;
    }
      
    private void DisposeMatchmakingTick()
    {
      if (_matchmakingTick != null)
        _matchmakingTick.Dispose();
      _matchmakingTick = null;
    }
      
    protected override void OnDispose()
    {
      base.OnDispose();
      DisposeMatchmakingTick();
      DisposeOpponentsRefresher();
      Logic.CommandExecuted -= OnCommandExecuted;
      if (Logic.Data != null)
        Unscribe(Logic.Data.self);
    }

    public override void OnContainerSet()
    {
      base.OnContainerSet();
      // Activity period changes arrive here for every activity; the handler keeps only this
      // event's activity id.
      Dispatcher.Subscribe<ActivityPeriodChanged>(this, OnActivityPeriodChanged);
    }

    public void RefreshOpponents()
    {
      // Opponents that already exist only need their data loaded again.
      if (HasOpponents)
      {
        LoadOpponentsData();
        return;
      }
      // Without opponents, a matchmaking request is sent only while the event is in matchmaking.
      if(!IsMatchmaking)
        return;
      
      var request = new EventMatchmakingRequest(Logic.SessionId, Id);
      request.Complete += r =>
      {
        var request1 = (EventMatchmakingRequest)r;
        // Nothing happens if the request did not finish or opponents showed up in the meantime;
        // otherwise a server command creates them and then loads their data.
        if(!request1.Finished || HasOpponents)
          return;
        Logic.ServerCommands.CreateEventOpponents(Id, LoadOpponentsData);
      };
      request.Error += r =>
      {
        // A failed request is only logged, with no retry and no notification.
        Tracer.LogError("Error on event matchmaking request!", TagType.Server);
      };
      request.Start();
    }

    public void TryCalculateResult()
    {
      if(!CanCalculateResult)
        return;
      Logic.ServerCommands.CalculateEventResult(Id, null);
    }
  }
}
