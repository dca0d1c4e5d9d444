/*
 * Sends the init request that loads the player's world and session, and exposes the parsed parts
 * (services, session id, world state, personal messages, clan data and groups) through an
 * InitResponseHandler. While the request is pending, automatic batch sending in the shared logic
 * is turned off by a token, which is disposed when the request completes, fails or is stopped. On
 * success the task sets the session id on the queue and in crash reports, syncs the logic clock to
 * server time and passes on any notifications before completing. Server errors are stored in
 * ServerError and in most cases fail the node.
 */
using System;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Rambo.Configuration;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using Rambo.Server;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using haxe.root;
using JsonFx.Json;
using System.Diagnostics;
using System.Collections.Generic;

namespace Rambo.Initialization.Tasks
{
  public class GetWorldTaskAsync : LoadingNodeAsync, IServerErrorProvider
  {
    private readonly InitSharedLogicTask _logicTask;
    private readonly IProcessingProvider _processingTask;
    private readonly IAuthMangerTask _authTask;
    private readonly IGuiManager _guiManager;

    private IDisposable _autoBatchDisableToken;
    private SendInitTask _initTask;
    /// <summary>
    /// Shared by all instances. It is created unstarted, so the first LogTime call reports 0 and
    /// later calls report the span since the previous call.
    /// </summary>
    private static Stopwatch _sw = new Stopwatch();
    private ServerError _serverError;

    private InitResponseHandler _initResponseHandler;
    public GetWorldTaskAsync(InitSharedLogicTask logicTask, IProcessingProvider processingTask
      , IAuthMangerTask authTask, IGuiManager guiManager)
    {
      _logicTask = logicTask;
      _processingTask = processingTask;
      _authTask = authTask;
      _guiManager = guiManager;
    }

    public override string ErrorCode
    {
      get
      {
        return "GW";
      }
    }

    protected override float GetTotalVolume()
    {
      return 600.0f;
    }

    public ServerError ServerError
    {
      get
      {
        return _serverError;
      }
    }

    public IProcessingTask ServicesTask
    {
      get
      {
        return _initTask;
      }
    }

    /// <summary>
    /// These pass-through properties read the handler created in LoadRemoteState; before that, the
    /// field is null and reading them throws NullReferenceException.
    /// </summary>
    public haxe.root.Array Services
    {
      get
      {
        return _initResponseHandler.Services;
      }
    }

    public string SessionId
    {
      get
      {
        return _initResponseHandler.SessionId;
      }
    }

    public haxe.lang.HxObject WorldState
    {
      get
      {
        return _initResponseHandler.WorldState;
      }
    }

    public Dictionary<string, string> PersonalMessages
    {
      get
      {
        return _initResponseHandler.PersonalMessages;
      }
    }

    public haxe.lang.HxObject ClanData
    {
      get
      {
        return _initResponseHandler.ClanData;
      }
    }

    public string[] AbGroup
    {
      get
      {
        return _initResponseHandler.AbGroup;
      }
    }

    public static void LogTime()
    {
      _sw.Stop();
      // Each call logs the elapsed time together with the current stack trace, then restarts the
      // stopwatch from zero.
      Tracer.Log("Time passed " + _sw.ElapsedMilliseconds + " from " + Environment.NewLine + Environment.StackTrace, TagType.Auth);
      _sw.Reset();
      _sw.Start();
    }

    protected override void OnExecute()
    {
      LoadRemoteState();
    }

    public void Stop()
    {
      if (_initTask != null)
      {
        _initTask.Stop();
      }
      if (_autoBatchDisableToken != null)
      {
        _autoBatchDisableToken.Dispose();
      }
    }

    private void LoadRemoteState()
    {
      _initResponseHandler = new InitResponseHandler(_guiManager);
      // Batch auto-sending stays disabled until this token is disposed in UnscribeTask or Stop.
      _autoBatchDisableToken = _logicTask.Logic.DisableBatchAutoSending("initialization");
      _initTask = _processingTask.ProcessingQueue.SendInit(true, _logicTask.Logic.GetBuildId(), _initResponseHandler);
      _initTask.Complete += OnInitComplete;
      _initTask.Error += OnInitError;
    }

    private void OnInitComplete(IProcessingTask task)
    {
      UnscribeTask();

      // A completed request still counts as failed when the handler has no result or the result
      // carries a server error.
      if(_initResponseHandler.Result == null || _initResponseHandler.Result.Error != ServerError.NoError)
      {
        OnInitError(_initResponseHandler.Result);
      }
      else
      {
        _processingTask.ProcessingQueue.SetSessionId(SessionId);
        _logicTask.Logic.TimeProvider.Sync(_initResponseHandler.Time);
        UncaughtExceptionManager.CurrentSessionInfo.SessionId = SessionId;
        UncaughtExceptionManager.SaveSessionInfo();

        if (_initResponseHandler.Notifications != null)
        {
          // The Haxe notification data is written out as JSON text and read back as an array of
          // dictionaries; if the parsed value is not such an array, null is passed on.
          var notifications = JsonReader.Deserialize(haxe.Json.stringify(_initResponseHandler.Notifications)) as Dictionary<string, object>[];
          GameStateManager.UseNotifications(notifications);
        }


        OnComplete();
      }
    }

    /// <summary>
    /// Unsubscribes and disposes the token, then clears both fields, so a second call finds nothing
    /// to do.
    /// </summary>
    private void UnscribeTask()
    {
      if (_initTask != null)
      {
        _initTask.Complete -= OnInitComplete;
        _initTask.Error -= OnInitError;
      }
      if (_autoBatchDisableToken != null)
      {
        _autoBatchDisableToken.Dispose();
      }
      _initTask = null;
      _autoBatchDisableToken = null;
    }

    private void OnInitError(IProcessingTask task)
    {
      UnscribeTask();
      OnInitError(task.Result);
    }

    /// <summary>
    /// AccountRemoved and WrongSessionId clear the stored auth data before failing. UnderAttack
    /// shows a message and leaves the node neither failed nor completed. Any other error, or a null
    /// result, fails the node with the stored ServerError as the message.
    /// </summary>
    private void OnInitError(Elravan.Server.Result.RequestResult result)
    {
      bool handledError = true;
      if (result != null)
      {
        switch (result.Error)
        {
          case ServerError.AccountRemoved:
          case ServerError.WrongSessionId:
            _authTask.AuthManager.Clear();
            break;
          case ServerError.UnderAttack:
            GameStateManager.ShowUnderAttackMessage(result);
            handledError = false;
            break;
        }
        _serverError = result.Error;
      }

      if (handledError)
      {
        OnError(new LoadingNodeFailedException(this, ServerError.ToString()));
      }
    }
  }
}
