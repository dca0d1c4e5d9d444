/*
 * Handles fatal errors by freezing the game, showing an error dialog above all other UI and
 * restarting the scene once the dialog closes. ReloadAppDialog pauses ticks and batch sending,
 * stops loading, rearranges cameras and canvases so the dialog is visible, and connects the
 * dialog's close callback to ReloadApp. ReloadApp shuts down the static and singleton services,
 * sets GameStateManager.LevelReloading to block repeat calls and reloads the active scene by build
 * index.
 */
namespace Rambo.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Scripts.Rambo.Statistic.Events;
    using Elravan.Audio;
    using Elravan.Common;
    using Elravan.Gui;
    using Elravan.Locale;
    using Elravan.Log;
    using Elravan.Resources;
    using Elravan.Server;
    using Elravan.Social;
    using Rambo.Common;
    using Rambo.Gui;
    using Rambo.Gui.Canvases;
    using Rambo.Gui.Controllers;
    using Rambo.Services.ModelServices.Events;
    using Rambo.Services.ViewServices;
    using Rambo.SharedLogic;
    using Rambo.Statistic;
    using Rambo.Statistic.Events;
    using Rambo.Utils;
    using Rambo.Views.Common;
    using Server;
    using lanvetor.rambo.gameData;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class Reloader : ServiceBase, IReloader
    {
        private IGuiManager GuiManager
        {
            get { return Use<IGuiManager>(); }
        }

        private ISharedLogic SharedLogic
        {
            get { return Use<ISharedLogic>(); }
        }

        /// <summary>
        /// Uses the localization key error_title for the dialog title.
        /// </summary>
        public SimpleDialog ReloadAppDialog(ComplexErrorCode errorCode, bool withSendLog = true)
        {
            return ReloadAppDialog(errorCode, "error_title", withSendLog);
        }

        public SimpleDialog ReloadAppDialog(ComplexErrorCode errorCode, string title, bool withSendLog = true)
        {
            Tracer.Log("Error occured. Error code : " + errorCode.ErrorCode, TagType.App);
            // Batch sending stays disabled from here until ReloadApp switches it back on just
            // before the scene reloads.
            GameStateManager.SendBatchDisabled = true;
            // The SharedLogic and tick null checks let the dialog path run even when those
            // services or tick lists are not set.
            if (SharedLogic != null)
            {
                if (SharedLogic.GlobalTicks != null)
                {
                    SharedLogic.GlobalTicks.Pause();
                }
                
                if (SharedLogic.MapTicks != null)
                {
                    SharedLogic.MapTicks.Pause();
                }
                
                SharedLogic.DisableBatchAutoSending("reload app");
            }

            GameStateManager.StopGameLoading();
            // Without a GUI manager no dialog is shown, so the method logs an error and returns
            // null. In that case no reload is started.
            if (GuiManager != null)
            {
                Use<IEventDispatcher>().Dispatch(new BeforeReloadEvent());

                var dlg = GuiManager.ShowDialog<SimpleDialog>();
                dlg.IsModal = false;
                
                List<NpcCanvas> activeNpcCanvases = NpcCanvas.GetActiveInstances();
                foreach (NpcCanvas activeNpcCanvas in activeNpcCanvases)
                {
                    activeNpcCanvas.CanvasObject.gameObject.SetActive(false);
                }

                // Falls back to a camera named UiCamera when no CameraManager exists. If neither
                // gives a camera, no camera is disabled.
                Camera uiCamera = null;

                if (CameraManager.Instance != null)
                {
                    uiCamera = CameraManager.Instance.UiCamera;
                }
                else
                {
                    uiCamera = Camera.allCameras.FirstOrDefault(cam => cam.name == "UiCamera");
                }

                if (uiCamera != null)
                {
                    // Выключаем все камеры вверху иерархии, т.к.
                    // CameraManager.FixZOrderedTree не работает после уничтожения UI камеры
                    foreach (var camera in Camera.allCameras)
                    {
                        if (camera.depth > uiCamera.depth)
                        {
                            camera.enabled = false;
                        }
                    }
                }

                // Existing TopCanvas children are deactivated before the dialog is moved there, so
                // the dialog itself stays active.
                foreach (Transform trans in GuiManager.TopCanvas.transform)
                {
                    trans.gameObject.SetActive(false);
                }

                // кто-то вылезает поверх этой штуки, ищем самый последний в текущей иерархии
                Modal lastModalInCurrentHierarchy = null;
                // переносим в TopCanvas
                for (int i = dlg.transform.parent.childCount - 1; i >= 0; i--)
                {
                    lastModalInCurrentHierarchy = dlg.transform.parent.GetChild(i).gameObject.GetComponent<Modal>();
                    if (lastModalInCurrentHierarchy != null)
                    {
                        break;
                    }
                }

                // The scan goes from the last sibling back and stops at the first one with a Modal
                // component; if none has one, the variable ends null. The Modal is reparented
                // before the dialog, so the dialog becomes the last TopCanvas child.
                if (lastModalInCurrentHierarchy != null)
                {
                    lastModalInCurrentHierarchy.transform.SetParent(GuiManager.TopCanvas.transform, false);
                }
                dlg.transform.SetParent(GuiManager.TopCanvas.transform, false);

                SessionEndEvent endEvent;
                // On a game timeout the session is closed in statistics with end code timeout. Its
                // length is counted in whole seconds since the session start, so 90.7 seconds
                // becomes 90.
                if (errorCode.GameErrorCode == GameErrorCode.GameTimeout
                    && StatisticSystem.TryCreateEvent(out endEvent, false))
                {
                    endEvent.SessionDuration = (int) (DateTime.UtcNow - StatisticSystem.SessionStarTime).TotalSeconds;
                    endEvent.EndCode = "timeout";
                    StatisticSystem.SetSessionData(endEvent);
                    StatisticSystem.SendEvent(endEvent);
                }
                
                // For this server error, the serialized state from before the last batch is
                // written to the log.
                if (errorCode.ServerErrorCode == Elravan.Server.ServerError.HttpError_RangeExceed) 
                {
                    Tracer.Log("SerializedState:: " + SharedLogic.SerializedStateBeforeLastBatch, TagType.App);
                }
                
                dlg.InitOkDialog(title.Localize(), errorCode.Message, "ok_button".Localize(), withSendLog);
                // Closing the dialog disables its animation and then starts the reload with the
                // same error code.
                dlg.OnCloseCallback += () =>
                {
                    dlg.DisableAnimation();
                    ReloadApp(errorCode);
                };

                BlockingOverlay.Hide(GuiManager);
                return dlg;
            }

            Tracer.LogError("cant create dialog. gui manager doesnot exists", TagType.App);
            return null;
        }

        private void ReloadApp(ComplexErrorCode errorCode)
        {
            // Builds the reason text from the game error code's name and ErrorCode.
            ReloadApp("Error " + errorCode.GameErrorCode + ". Code: " + errorCode.ErrorCode);
        }

        /// <summary>
        /// A repeat call while LevelReloading is set only logs a warning, though the map selection
        /// is still cleared first. The reload statistics event is sent while StatisticSystem is
        /// still initialised, before its Uninit below.
        /// </summary>
        public void ReloadApp(string reason)
        {
            MapItemBase.ClearSelection();
            if (GameStateManager.LevelReloading)
            {
                Tracer.LogWarning("ReloadApp was called twice in a row with reason " + reason, TagType.App);
                return;
            }
            GameReloadEvent gameReloadEvent;
            if(StatisticSystem.TryCreateEvent(out gameReloadEvent, true))
            {
                gameReloadEvent.ReasonType = reason;
                StatisticSystem.SendEvent(gameReloadEvent);
            }
            Tracer.Log("ReloadApp, reason " + reason, TagType.App);
            UncaughtExceptionManager.PausedBeforeExit = true;

            if (ResourceStorage.Instance != null)
            {
                ResourceStorage.Instance.Uninit();
            }

            // Tick lists are cleared, not just paused, so no scheduled callback from the current
            // session is kept.
            if (SharedLogic.GlobalTicks != null)
            {
                SharedLogic.GlobalTicks.Clear();
            }
            
            if (SharedLogic.MapTicks != null)
            {
                SharedLogic.MapTicks.Clear();
            }

            SocialManager.Instance.Uninit();
            HttpRequest.SetCommonHandler(null);
            GuiManager.ShowScreen<ScreenLoading>();
            Locale.Uninit();
            UncaughtExceptionManager.Uninit();
            StatisticSystem.Uninit();
            RamboAudioBundleLoader.Instance.Reset();
            GameStateManager.Uninit();
            // LevelReloading is set after GameStateManager.Uninit and serves the repeat-call guard
            // above. SendBatchDisabled is reset here because ReloadAppDialog set it.
            GameStateManager.LevelReloading = true;
            GameStateManager.SendBatchDisabled = false;
            BlockingOverlay.Uninit();
            UiLockController.Uninit();

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
