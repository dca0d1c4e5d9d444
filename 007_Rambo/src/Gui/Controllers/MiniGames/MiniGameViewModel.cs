/*
 * Base view model for everything tied to one mini game. Initialize binds it to a game id exactly
 * once, runs OnInitialized and then announces every property. Until then, CanRefreshBindings is
 * false and the typed Model getter throws. Event subscriptions go through a filter that drops
 * other games' events, and a MiniGameDestroyed event for this game disposes the view model.
 */
using System;
using Elravan.Common;
using Rambo.Models;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.MiniGames
{
    public abstract class MiniGameViewModel : ViewModelBase
    {
        protected MiniGameViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public string GameId { get; private set; }

        public override bool CanRefreshBindings
        {
            get { return GameId != null; }
        }

        private void OnMiniGameDestroyed(MiniGameDestroyed parameters)
        {
            Dispose();
        }

        /// <summary>
        /// Reads GameId when each event arrives, so subscriptions made in OnContainerSet, before
        /// Initialize, still match once the id is set.
        /// </summary>
        private bool FilterEvent(MiniGameEvent miniGameEvent)
        {
            return miniGameEvent.GameId == GameId;
        }

        protected virtual void OnInitialized()
        {
        }

        protected void Subscribe<TEvent>(Action<TEvent> handler) where TEvent : MiniGameEvent
        {
            this.Use<IEventDispatcher>().Subscribe<TEvent>(this, FilterEvent, handler);
        }

        /// <summary>
        /// Children share this game id and are initialized at once, so their OnInitialized runs
        /// before this method returns.
        /// </summary>
        protected T CreateMiniGameViewModel<T>() where T : MiniGameViewModel
        {
            var result = CreateChildViewModel<T>();
            result.Initialize(GameId);
            return result;
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Subscribe<MiniGameDestroyed>(OnMiniGameDestroyed);
        }

        public void Initialize(string gameId)
        {
            if (GameId != null)
            {
                var message = string.Format("{0} already initialized!", GetType().Name);
                throw new InvalidOperationException(message);
            }
            GameId = gameId;
            OnInitialized();
            AllPropertiesChanged();
        }
    }

    public abstract class MiniGameViewModel<TModel> : MiniGameViewModel where TModel : MiniGameModel
    {
        protected MiniGameViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// Looks the model up through GetModel on every access rather than keeping a reference.
        /// </summary>
        protected TModel Model
        {
            get
            {
                if (GameId != null)
                {
                    return GetModel(GameId);
                }
                var message = string.Format("{0} was not initialized!", GetType().Name);
                throw new InvalidOperationException(message);
            }
        }

        protected abstract TModel GetModel(string gameId);
    }
}
