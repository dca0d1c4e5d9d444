/*
 * Base classes for mini-game models, each keyed by a game id. The non-generic base allows one
 * initialization only and then calls OnInitialized. The generic base reads its entry from
 * Logic.Data.self.miniGames through GetFromGameData, finds its owning event through the common
 * data's eventId, and passes that event's opponents-refresh and period-change notifications,
 * filtered by event id, to subclass hooks. Opponents come from the provider made by
 * CreateOpponentsDataRefresher; setting OpponentsData dispatches MiniGameOpponentsRefreshed.
 * Subclasses supply data extraction, subscription, update and provider creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Models.Competition;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices.Events;
using lanvetor;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
  public abstract class MiniGameModel: ModelBase, IChildModel
  {
    void IChildModel.Initialize(string gameId)
    {
      if (GameId != null)
      {
        var message = string.Format("{0} already initialized!", GetType().Name);
        throw new InvalidOperationException(message);
      }
      GameId = gameId;
      OnInitialized();
    }
    
    protected string GameId { get; private set; }
    
    protected abstract void OnInitialized();
  }
  
  public abstract class MiniGameModel<TData, TOpponentData>: MiniGameModel
    where TData: class
  {
    private IOpponentsDataProvider<TOpponentData> _opponentsDataProvider;
    /// <summary>
    /// Starts empty rather than null, so readers can enumerate before the first refresh.
    /// </summary>
    private IEnumerable<TOpponentData> _opponentsData = Enumerable.Empty<TOpponentData>();
    
    protected abstract TData ExtractData(MiniGameData data);
    protected abstract void Subscribe(TData data);
    protected abstract void Unscribe(TData data);
    protected abstract void Update();
    protected abstract IOpponentsDataProvider<TOpponentData> CreateOpponentsDataRefresher();
    
    private CommonMiniGameData CommonData
    {
      get { return GetFromGameData(gameData => gameData.common); }
    }
    
    protected EventModel Event
    {
      // Looked up again on each access, using the event id from the current game data.
      get { return DataCenter.EventsModel[EventId]; }
    }

    private string EventId
    {
      get { return CommonData.eventId; }
    }

    protected TData Data
    {
      get { return GetFromGameData(ExtractData); }
    }
    
    public virtual bool IsOver
    {
      // Over once the owning event leaves Active, Calculating and Rewarding.
      get { return !Event.Period.IsActive();}
    }

    public int Place
    {
      get { return Event.Place; }
    }

    public IEnumerable<TOpponentData> OpponentsData
    {
      get { return _opponentsData;}
      private set
      {
        _opponentsData = value;
        Dispatcher.Dispatch(new MiniGameOpponentsRefreshed(GameId));
      }
    }
    
    private T GetFromGameData<T>(Func<MiniGameData, T> callback)
    {
      // Any read through Data, Event or the common data before Initialize throws.
      if (GameId == null)
      {
        var message = string.Format("{0} was not initialized!", GetType().Name);
        throw new InvalidOperationException(message);
      }
      
      if (Logic.Data == null)
        return default(T);
      
      var dictionary = Logic.Data.self.miniGames;
      // Gives the type default (null for reference types) when there is no game data or the game's
      // entry is missing.
      return dictionary.ContainsKey(GameId) ? callback(dictionary[GameId]) : default (T);
    }

    private void OnEventOpponentsRefreshed(EventOpponentsRefreshed parameters)
    {
      // Only starts a provider request; the result comes back through DataIsReady into
      // OpponentsData.
      _opponentsDataProvider.RequestData();
    }
    
    private void OnEventPeriodChanged(EventPeriodChanged parameters)
    {
      // Period changes that end the activity cause no update and no MiniGameStageChanged.
      if(!Event.Period.IsActive())
        return;
      Update();
      Use<IEventDispatcher>().Dispatch(new MiniGameStageChanged(GameId));
    }

    
    private bool FilterEvent(EventChanged @event)
    {
      // Keeps only notifications for this game's own event.
      return @event.EventId == EventId;
    }
      
    private void Subscribe<TEvent>(Action<TEvent> callback) where TEvent : EventChanged
    {
      Dispatcher.Subscribe<TEvent>(this, FilterEvent, callback);
    }
    
    protected override void OnInitialized()
    {
      Update();
      Subscribe(Data);
      // The player's data comes anew (self) with each switch back to his own map: the game's data
      // is subscribed again from it.
      Logic.Data.selfChanged -= OnSelfChanged;
      Logic.Data.selfChanged += OnSelfChanged;

      Subscribe<EventOpponentsRefreshed>(OnEventOpponentsRefreshed);
      Subscribe<EventPeriodChanged>(OnEventPeriodChanged);

      _opponentsDataProvider = CreateOpponentsDataRefresher();
      _opponentsDataProvider.DataIsReady += OnOpponentsRefreshCompleted; 
    }

    private void OnSelfChanged(PlayerData self)
    {
      // Data is null when the new player data has no entry for this game.
      if (Data != null)
        Subscribe(Data);
    }

    private void OnOpponentsRefreshCompleted(IEnumerable<TOpponentData> opponents)
    {
      OpponentsData = opponents;
    }

    protected override void OnDispose()
    {
      base.OnDispose();
      if (Logic.Data != null)
        Logic.Data.selfChanged -= OnSelfChanged;
      if(Data != null)
        Unscribe(Data);
    }
  }
}
