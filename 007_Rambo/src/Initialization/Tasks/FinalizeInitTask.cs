/*
 * Runs the last step of start-up once the loading queue is done: it starts ticking, lifts the auth
 * auto-send block, sets up statistics and crash reporting, initialises the gift, tutorial and buff
 * models, opens the main, local and message screens, closes the loading screen and wires up
 * notifications, authorization and idle reload. Every service comes from the shared container and
 * is resolved again on each property access rather than cached. The steps run in one fixed
 * synchronous order, so models are initialised before the screens are shown and the session-start
 * event goes out after the UI is up.
 */
using Elravan.Auth;
using Elravan.Common;
using Elravan.Log;
using Elravan.Notifications;
using Rambo.Auth;
using Rambo.Clan;
using Rambo.Common;
using Rambo.Configuration;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers;
using Rambo.Initialization.Abstract;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Tutorial;
using lanvetor.rambo.defData;
using System;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
  internal class FinalizeInitTask : LoadingNode
  {
    private IServiceContainer _container;
    private AuthTaskAsync _authTaskAsync;

    public FinalizeInitTask(IServiceContainer container, AuthTaskAsync authTaskAsync)
    {
      _container = container;
      _authTaskAsync = authTaskAsync;
    }


    public IDataCenter DataCenter
    {
      get { return _container.Use<IDataCenter>(); }
    }

    public IGuiManager GuiManager
    {
      get { return _container.Use<IGuiManager>(); }
    }
    public ISharedLogic SharedLogic
    {
      get { return _container.Use<ISharedLogic>(); }
    }

    protected override void OnExecute()
    {
      Tracer.Log("Initializing queue complete", TagType.Assets);
      _container.Use<ITickingService>().StartTicking();

      // single blocking token unlocked
      _authTaskAsync.AutoSendBlockingToken.Dispose();

      // The second argument is true only when the stored session number equals 1, which marks the
      // player's first session.
      StatisticSystem.InitAuth(_container.Use<IAuthManager>(), _container.Use<IDataCenter>().Data.self.sessionNumber == 1);

      UncaughtExceptionManager.TryLogCrashReport();

      // Runs only when the config asks for a crash at this point, and only after any pending crash
      // report from an earlier run has been logged.
      if (Config.Instance.ForceCrash == Config.CrashType.AfterInit)
      {
        UncaughtExceptionManager.ForceCrash();
      }

      InitWatchers();

      DataCenter.GiftModel.Init(GuiManager);
      DataCenter.Tutorial.Init(_container);
      DataCenter.BuffModel.Init();

      GuiManager.ShowPersistent<ScreenMain>().Init();
      GuiManager.ShowScreen<ScreenLocal>().Init();

      GuiManager.ShowPersistent<ScreenMessage>(parent: GuiManager.TopCanvas.transform);

      GuiManager.TryGet<ScreenLoading>(screen => screen.Close());

      UiLockController.Init(ButtonsController.Instance, GuiManager);

      // A missing notification manager is logged as an error and skipped, so start-up continues
      // without local notifications.
      if (LocalNotificationManager.Instance != null)
      {
        LocalNotificationManager.Instance.Init(SharedLogic, DataCenter, GuiManager);
      }
      else
      {
        Tracer.LogError("LocalNotificationManager does not exists", TagType.Assets);
      }

      SendSessionStartEvent();

      AuthorizationCoroutine.Create(_container.Use<IAuthManager>());

      ClanMemberRole.InitializeColors(SharedLogic.Defs);

      // The configured timeout is multiplied by 1000 as a double, so a value of 30 is passed as
      // 30000.0.
      _container.Use<Server.IIdleReLoader>().Init(Config.Instance.OnlineTimeout * 1000d);
    }

    private void InitWatchers()
    {
      _container.Use<IInformersWatcher>().Init();
    }

    /// <summary>
    /// Builds one of two events: the first-session event carries only the loading time, while the
    /// regular one also gets hero, troop template and session data. If TryCreateEvent returns
    /// false, nothing is sent.
    /// </summary>
    private void SendSessionStartEvent()
    {
      if (StatisticSystem.IsFirstSession)
      {
        SessionFirstStartEvent sessionStartFlatBufferEvent;
        if (StatisticSystem.TryCreateEvent(out sessionStartFlatBufferEvent))
        {
          // Loading time is whole seconds since session start, truncated by the int cast, so 12.8
          // seconds becomes 12.
          sessionStartFlatBufferEvent.LoadingTime = (int)(DateTime.UtcNow - StatisticSystem.SessionStarTime).TotalSeconds;
          StatisticSystem.SendEvent(sessionStartFlatBufferEvent);
        }
      }
      else
      {
        SessionStartEvent sessionStartFlatBufferEvent;
        if (StatisticSystem.TryCreateEvent(out sessionStartFlatBufferEvent))
        {
          sessionStartFlatBufferEvent.LoadingTime = (int)(DateTime.UtcNow - StatisticSystem.SessionStarTime).TotalSeconds;

          HeroDataFiller.SetHeroesData(sessionStartFlatBufferEvent, SharedLogic);
          sessionStartFlatBufferEvent.SetTroopsTemplatesData(DataCenter);
          StatisticSystem.SetSessionData(sessionStartFlatBufferEvent);

          StatisticSystem.SendEvent(sessionStartFlatBufferEvent);
        }
      }
    }
  }
}
