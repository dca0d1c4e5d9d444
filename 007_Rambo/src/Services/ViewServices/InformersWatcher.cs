/*
 * Shows the informers event window the first time the global map opens. Whenever informer data
 * changes, it also leaves the informers' map preview for the global map. Init or the DataInited
 * event connects the game-state and informers handlers and checks the current state at once. An
 * active tutorial postpones the window until a tutorial stage ends, and Reset detaches all three
 * handlers.
 */
namespace Rambo.Services.ViewServices
{
    using Elravan.Common;
    using Rambo.Gui;
    using Rambo.Services.ModelServices;
    using Rambo.SharedLogic;
    using lanvetor.rambo.gameData;

    public class InformersWatcher : ServiceBase, IInformersWatcher
    {
        private ISharedLogic SharedLogic
        {
            get { return Use<ISharedLogic>(); }
        }
        
        private IDataCenter DataCenter
        {
            get
            {
                return Use<IDataCenter>();
            }
        }

        public override void OnContainerSet()
        {
            DataCenter.DataInited += InitWithData;
        }
        
        public void Init()
        {
            InitWithData(SharedLogic.Data);
        }

        public void InitWithData(GameData data)
        {
            // Removing each handler before adding it keeps exactly one subscription, however many
            // times data is initialised.
            GameStateManager.GameStateChanged -= GameStateManagerOnGameStateChanged;
            GameStateManager.GameStateChanged += GameStateManagerOnGameStateChanged;
            GameStateManagerOnGameStateChanged(GameStateManager.GameState);

            DataCenter.InformersModel.InformersChanged -= InformersModelOnInformersChanged;
            DataCenter.InformersModel.InformersChanged += InformersModelOnInformersChanged;
        }

        private void InformersModelOnInformersChanged()
        {
            if (GameStateManager.GameState == GameState.MapPreview && IsInformersMap())
            {
                GameStateManager.OpenGlobalMap();
            }
        }

        private bool IsInformersMap()
        {
            // The value is null when there are no informers, which makes the method return false
            // before the openCells lookup.
            string informersCellId = Use<ISharedLogic>().Data.self.informers?.baseCellId;
            GameData data = Use<ISharedLogic>().Data;

            return informersCellId != null && data.map.npcId == data.self.globalMap.openCells[data.self.informers.baseCellId].npcMapId;
        }

        private void GameStateManagerOnGameStateChanged(GameState gameState)
        {
            // Acts only on the global map, and only until eventFirstShown is set.
            if (GameStateManager.GameState == GameState.GlobalMap)
            {
                if (SharedLogic.Data.self.informers == null)
                {
                    return;
                }
                
                if (!SharedLogic.Data.self.informers.eventFirstShown)
                {
                    ShowEventStart();
                }
            }
        }
        
        private void ShowEventStart()
        {
            var tutorial = DataCenter.Tutorial;

            // Unsubscribing first keeps at most one deferred subscription while a tutorial is
            // active. The window is tried again after each finished tutorial stage.
            tutorial.TutorStageDone -= ShowEventStart;
            // Показываем окошко только если нет активных туториалов
            if (tutorial.IsTutorActive)
            {
                tutorial.TutorStageDone += ShowEventStart;
                return;
            }

            // The flag is set before the activity check, so it is recorded even when the event is
            // not active and no window opens.
            SharedLogic.Commands.SetInformersEventFirstShown();

            if (SharedLogic.Queries.IsInformersEventActive(SharedLogic.TimeProvider.GetTime()))
            {
                Use<IGuiManager>().ShowDialog<InformersView>();
            }
        }

        public void Reset()
        {
            GameStateManager.GameStateChanged -= GameStateManagerOnGameStateChanged;
            DataCenter.InformersModel.InformersChanged -= InformersModelOnInformersChanged;
            DataCenter.Tutorial.TutorStageDone -= ShowEventStart;
        }
    }
}
