/*
 * Keeps one child model for each mini-game entry that CanProcess accepts and follows changes to
 * the player's mini-games dictionary. The first children come from ChildModelIdentifiers when data
 * initializes; after that, each item change destroys any model with that id, recreates it if the
 * new data is still accepted, and dispatches ModelsChanged.
 */
using System.Collections.Generic;
using Elravan.Common;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using lanvetor;
using lanvetor.rambo.gameData;
using System.Linq;

namespace Rambo.Models
{
  public abstract class MiniGamesModel<TChildModel>: ModelsContainer<TChildModel>
    where TChildModel: ModelBase, IChildModel, new()
  {
    protected abstract bool CanProcess(MiniGameData gameData);
      
    protected MiniGamesModel()
    {
    }

    private void OnMiniGamesChanged(string gameId, MiniGameData gameData)
    {
      // A changed entry is always rebuilt: MiniGameDestroyed goes out first, then a fresh model is
      // created. A removed entry (null data) is only destroyed.
      if (TryDestroyModel(gameId))
        Use<IEventDispatcher>().Dispatch(new MiniGameDestroyed(gameId));
      
      if(gameData != null && CanProcess(gameData))
        CreateModel(gameId);
      
      Use<IEventDispatcher>().Dispatch(new ModelsChanged());
    }

    private void Subscribe(DispatchingDictionary<string, MiniGameData, MiniGameData> miniGames)
    {
      if (miniGames == null)
        return;
      miniGames.ItemChanged += OnMiniGamesChanged;
    }
      
    private void Subscribe(PlayerData playerData)
    {
      // A replaced mini-games dictionary is hooked through the dictionary overload.
      playerData.miniGamesChanged += Subscribe;
      Subscribe(playerData.miniGames);
    }

    private bool CanProcess(KeyValuePair<string, MiniGameData> data)
    {
      return CanProcess(data.Value);
    }
    
    protected override IEnumerable<string> ChildModelIdentifiers
    {
      get
      {
        var dictionary = Logic.Data.self.miniGames;
        // With no dictionary, no children are created.
        if (dictionary == null)
          return Enumerable.Empty<string>();
        return dictionary.Where(CanProcess).Select(data => data.Key.ToString());
      }
    }
      
    protected override void OnDataInited(GameData gameData)
    {
      base.OnDataInited(gameData);
      // The base call has already created the first children, so only later item changes reach
      // OnMiniGamesChanged.
      Subscribe(Logic.Data.self);
    }
  }
}
