/*
 * Carries the player to game features from elsewhere in the GUI. Most entry points first return to
 * the home location, then move or point the camera at a map item, select or highlight it, and open
 * the matching screen or dialog. Services are resolved through Use on each access. ReturnHome is
 * the shared step: it runs its callback once the home location is active and dialogs are closed.
 * Squad strengthening is allowed only when every training ground is idle, and otherwise one alert
 * is shown per distinct busy state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Extension;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Views;
using Rambo.Common;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.gameData;
using Elravan.Gui;

namespace Rambo.Gui {
    public class TransitionService : ServiceBase, ITransitionService {
        /// <summary>
        /// Duration passed to the animated camera moves of the airport and workshop transitions.
        /// </summary>
        private const float CameraMoveDuration = 0.12f;

        private ISharedLogic Logic {
            get { return Use<ISharedLogic>(); }
        }

        private IDataCenter DataCenter {
            get { return Use<IDataCenter>(); }
        }

        private IGuiManager GuiManager {
            get { return Use<IGuiManager>(); }
        }

        private void ReturnHome(Action cb) {
            // Outside a location, the callback waits for GameStateManager.ReturnHome to call back,
            // and dialogs are then closed immediately. At a location, dialogs close normally and
            // the callback runs at once.
            if (!GameStateTools.IsLocation(GameStateManager.GameState)) {
                GameStateManager.ReturnHome(() => {
                    GuiManager.CloseAllDialogsImmediately();
                    cb();
                });
            } else {
                GuiManager.CloseAllDialogs();
                cb();
            }
        }

        public void GoToTrainingGround() {
            ReturnHome(() => {
                var trainingGrounds = DataCenter.MapModel.GetMapItems<TrainingGroundModel>();

                // With no training ground, only a warning is logged and nothing is selected.
                if (trainingGrounds.Count <= 0) {
                    Tracer.LogWarning("There is no training grounds! o_O !", TagType.Gui);
                    return;
                }

                // Only the first training ground is shown when there are several.
                var tg = trainingGrounds[0];

                var tgPos = DataCenter.LocationView.LevelLocation.GetSlotPosition(tg.SlotId).position;
                CameraManager.Instance.SetLookPoint(tgPos);

                var tgView = DataCenter.MapView.GetMapItemView(tg.ItemId);
                tgView.SetSelected();
            });
        }

        public void GoToAirport()
        {
            ReturnHome(() => {
                AirportModel model = DataCenter.MapModel.AirportModel;

                var pos = DataCenter.LocationView.LevelLocation.GetSlotPosition(model.SlotId).position;
                CameraManager.Instance.MoveCameraAnimated(pos, CameraMoveDuration);

                var screen = GuiManager.ShowScreen<ScreenContracts>();
                screen.Init(model);
            });
        }

        public void GoToCraft() {
            ReturnHome(() => {
                WorkshopModel model = DataCenter.MapModel.WorkshopModel;

                // Without a workshop model, the Support market screen opens in its place.
                if (model == null) {
                    GuiManager
                        .TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen)
                        .Init(MarketType.Support, "workshop");				
                    return;
                }

                var mapItemView = DataCenter.MapView.GetMapItemView(model.ItemId);
                var pos = mapItemView.Coords;
                CameraManager.Instance.MoveCameraAnimated(((UnityEngine.Vector2) pos).Vector2ToVector3(), CameraMoveDuration);

                GuiManager.ShowDialog<WorkshopDialog>()
                    .Init(model, null, WorkshopDialog.WorkshopTabs.Craft);

            });
        }

        public void GotoBoostHero(BoostHeroDialog.DialogTab tab) {
            ReturnHome(() => {
                var dialog = BoostHeroDialog.TryCreate(DataCenter, GuiManager);
                if (dialog != null) {
                    dialog.Init(null, tab);
                }
            });
        }

        public void GotoCollect(string resourceId) {
            ReturnHome(() => {
                // The generator type is named from the resource id, so resource gold matches items
                // of type goldGenerator; only the first match is focused.
                string generatorType = resourceId + "Generator";
                foreach (var itemPair in Logic.Data.map.items) {
                    var mapItemDef = Logic.Defs.mapItems[itemPair.Value.defId];
                    if (mapItemDef.type == generatorType) {
                        var itemView = DataCenter.MapView.GetMapItemView(itemPair.Key);
                        // Map x becomes world x and map y becomes world z, with height 0.
                        CameraManager.Instance.SetLookPoint(new UnityEngine.Vector3(itemPair.Value.coords.x, 0f, itemPair.Value.coords.y));
                        itemView.SetSelected();
                        break;
                    }
                }
            });
        }

        /// <summary>
        /// Unlike most transitions, this does not return home first; it opens the Premium market
        /// for the given chest id.
        /// </summary>
        public void GotoChest(string chestId) {
            GuiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen).Init(MarketType.Premium, chestId);
        }

        public bool TryGoToNightmareNpcChainGlobalMap() {
            string nightmareEventId = Logic.Queries.NpcChain.GetFirstNightmareEvent();

            // A null event id means no nightmare chain was found; the error is logged and false is
            // returned to the caller.
            if (nightmareEventId == null) {
                Tracer.LogError("Nightmare npc chain not found!", TagType.Gui);
                return false;
            }

            GameStateManager.OpenNpcChainGlobalMap(nightmareEventId);
            return true;
        }

        public void GoToDock(Action callback = null) {
            ReturnHome(() => {
                var dockPos = DataCenter.LocationView.LevelLocation.GetSlotPosition("dock").position;
                // Moves with a duration of 0.4 rather than CameraMoveDuration, highlights every
                // dock item, then invokes the optional callback.
                CameraManager.Instance.MoveCameraAnimated(dockPos, 0.4f, true);
                DataCenter.MapView.SetHighlightOfAllItemsWithCertainDef<DockView>("dock", 5);
                callback?.Invoke();
            });
        }

        public void GoToClanGlobalMap() {
            // The clan map is not opened from carrier or preview states; the call does nothing
            // there.
            if (!GameStateTools.IsCarrier(GameStateManager.GameState) &&
                !GameStateTools.IsPreview(GameStateManager.GameState)) {
                GameStateManager.OpenClanGlobalMap();
            }
        }

        public void GoToWorkshop(string consumableId) {
            ReturnHome(() => {
                TransitHandler.GoToWorkshop<ClanWarTroopDialog>(DataCenter, GuiManager, consumableId, WorkshopDialog.WorkshopTabs.Craft);
            });
        }

        public void GoToSquadStrengthen() {
            ReturnHome(TryShowStrengthenSquadsDialog);
        }

        private void TryShowStrengthenSquadsDialog() {
            var unavailableTrainingGrounds = DataCenter.MapModel.GetMapItems<TrainingGroundModel>()
                .Where(trainingGround => !trainingGround.State.IsIdle()).ToList();
            if (unavailableTrainingGrounds.Any()) {
                ShowUnavailableAlert(unavailableTrainingGrounds);
                return;
            }
            ShowStrengthenSquadsDialog();
        }

        private void ShowUnavailableAlert(List<TrainingGroundModel> unavailableTrainingGrounds) {
            var stateToAlert = new Dictionary<string, string>() {
                {"training", "training_grounds_are_training_alert"},
                {"upgrade", "training_grounds_are_upgrading_alert"}
            };
            // Distinct states give one alert each, so two training grounds and one upgrading
            // ground show two alerts. A state id other than training or upgrade has no entry, and
            // the lookup throws.
            var uniqueStates = unavailableTrainingGrounds.Select(trainingGround => trainingGround.State.stateId).Distinct();
            foreach (string uniqueState in uniqueStates) {
                GuiManager.ShowAlert(stateToAlert[uniqueState].Localize());
            }
        }

        private void ShowStrengthenSquadsDialog() {
            IViewModelFactory factory = new ViewModelFactory();
            // The container is shared before the view model is created from this factory.
            GuiManager.ShareContainer(factory);
            var viewModel = factory.CreateViewModel<StrengthenSquadsDialogViewModel>();
            GuiManager.ShowDialog<StrengthenSquadsDialogView>(true, false, viewModel);
        }
    }
}
