/*
 * Fetches the server status before login and applies it to the global config: server version,
 * extra params and routes, localized strings and locales, then the override config and the defs
 * URL and version. A failed request is retried once through the reserve connection.
 * ServerConnectionState goes from None to TryUseReserve on the first failure and to ReserveFailed
 * on the second, which fails the node, while a success after the retry records ReserveSuccess. A
 * malformed body or a missing defs URL takes the same error path as a failed request, and the
 * region is read from the response headers.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Elravan.Auth;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Network;
using Elravan.Server;

using Rambo.Configuration;
using Rambo.Common;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Server;
using Rambo.SharedLogic;
using JsonFx.Json;

namespace Rambo.Initialization.Tasks
{
  public class GetStatusTaskAsync : LoadingNodeAsync
  {
    private readonly AuthDataStorage _authStorage = new AuthDataStorage();

    private StatusRequest _request;
    private IServiceContainer _container;

    /// <summary>
    /// Set only when the response body fails to parse; it becomes the message of the failure
    /// exception.
    /// </summary>
    private string _errMessage;

    public GetStatusTaskAsync(IServiceContainer conainer)
    {
      _container = conainer;
    }

    public override string ErrorCode
    {
      get
      {
        return "GS";
      }
    }

    protected override float GetTotalVolume()
    {
      return 350.0f;
    }

    public string Region
    {
      get;
      private set;
    }

    protected override void OnExecute()
    {
      // A run that ended in ReserveFailed is reset to None, so a new attempt again gets one main
      // try and one reserve try.
      if (Config.Instance.ServerConnectionState == ReserveConnectionState.ReserveFailed)
      {
        Config.Instance.ServerConnectionState = ReserveConnectionState.None;
      }
      Tracer.Log("Try to get server status " + Config.Instance.GetUrl(UrlType.Status), TagType.Auth);
      var authData = _authStorage.GetLastSession();
      // With no stored session, the request is built with an empty user id.
      _request = new StatusRequest(authData != null ? authData.UserId : string.Empty);
      _request.Complete += RequestOnComplete;
      _request.Error += RequestOnError;
      _request.Start();
    }

    private void RequestOnError(HttpRequest task)
    {
      task.Complete -= RequestOnComplete;
      task.Error -= RequestOnError;
      // Example: starting from None, the first failure sets TryUseReserve and restarts, and a
      // second failure fails the node. Starting from ReserveSuccess, a single failure already
      // fails it.
      if (Config.Instance.ServerConnectionState == ReserveConnectionState.None)
      {
        Config.Instance.ServerConnectionState = ReserveConnectionState.TryUseReserve;
        Tracer.LogWarning(string.Format("base url get status failed:{0}", task.ErrorCode), TagType.Auth);
        OnExecute();

        return;
      }
      Config.Instance.ServerConnectionState = ReserveConnectionState.ReserveFailed;

      OnError(new LoadingNodeFailedException(this, _errMessage));
    }

    private void RequestOnComplete(HttpRequest task)
    {
      Dictionary<string, object> status = null;

      try
      {
        status = JsonReader.Deserialize(_request.ResponseBody) as Dictionary<string, object>;
      }
      catch (Exception e)
      {
        _errMessage = "status has wrong format. " + e.Message;
        // A malformed body is treated like a failed request, so it can also trigger the reserve
        // retry.
        RequestOnError(_request);
        return;
      }

      if (status != null)
      {
        if (status.ContainsKey("version"))
        {
          Config.Instance.ServerVersion = (string)status["version"];
          UncaughtExceptionManager.CurrentSessionInfo.ServerVersion = (string)status["version"];
        }
        else
        {
          Config.Instance.ServerVersion = "undefined";
        }

        if (status.ContainsKey("params"))
        {
          // Params and routes are both merged into the same config; an entry that is not an object
          // is passed on as null.
          Config.Instance.AppendConfig(status["params"] as Dictionary<string, object>);
        }

        if (status.ContainsKey("routes"))
        {
          Config.Instance.AppendConfig(status["routes"] as Dictionary<string, object>);
        }

        if (status.ContainsKey("strings"))
        {
          Dictionary<string, string> loadedStrings = new Dictionary<string, string>();
          var strings = status["strings"] as Dictionary<string, object>;
          if (strings != null)
          {
            foreach (var pair in strings)
            {
              // Values that are not strings are stored as null.
              loadedStrings.Add(pair.Key, pair.Value as string);
            }
          }

          Locale.AddStrings(loadedStrings);
        }

        string[] locales = null;
        if (status.ContainsKey("locales"))
        {
          // If the locales entry is not a string array, the locale task gets null instead of a
          // list.
          locales = status["locales"] as string[];
        }

        InitLocalesTask initLocalizationTask = new InitLocalesTask(_container, locales != null ? locales.ToList() : null, initialLoad: false);
        initLocalizationTask.Execute();

        LoadLocaleTask loadLocaleTask = new LoadLocaleTask();
        loadLocaleTask.Start();
      }

      ParseRegion();

      ConfigLoader.LoadOverrideConfig();
      // The defs URL is checked only after the override config is loaded; if it is still missing,
      // the request is handled as a failure.
      if (Config.Instance.DefsUrl == null)
      {
        RequestOnError(_request);
        return;
      }
      // Any dot counts, so only the last two pieces matter: for "defs.v42.json" the version is
      // "v42". A URL with no dot, including an empty one, gets the fixed default instead.
      var defsParts = Config.Instance.DefsUrl.Split('.');
      if (defsParts.Length > 1)
      {
        // Extract version field from url. This field should be placed before file extension.
        Config.Instance.DefsVersion = defsParts[defsParts.Length - 2];
      }
      else
      {
        Config.Instance.DefsVersion = "dufe";
      }

      if (Config.Instance.ServerConnectionState == ReserveConnectionState.TryUseReserve)
      {
        Config.Instance.ServerConnectionState = ReserveConnectionState.ReserveSuccess;
      }
      task.Complete -= RequestOnComplete;
      task.Error -= RequestOnError;
      OnComplete();
    }

    /// <summary>
    /// Header names are compared in lower case, so any casing matches and the first match wins.
    /// Region keeps its previous value when there are no headers or the header is absent.
    /// </summary>
    private void ParseRegion()
    {
      if (_request.ResponseHeaders == null)
      {
        return;
      }
      foreach (var key in _request.ResponseHeaders.Keys)
      {
        if (key.ToLower() != "x-country")
        {
          continue;
        }

        Region = _request.ResponseHeaders[key];
        Tracer.Log("Region parsed from status header: " + Region, TagType.Auth);
        break;
      }
    }

    /// <summary>
    /// Stops a pending request; before OnExecute has run, there is no request and nothing happens.
    /// </summary>
    public void Stop()
    {
      if (_request != null)
      {
        _request.Stop();
      }
    }
  }
}
