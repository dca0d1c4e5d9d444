/*
 * Applies debug options from the config and records client details. A crash requested for before
 * init is triggered first, and then a forced shader quality, if set, overrides the default. The
 * client version and platform are written into the crash session info and saved before attribution
 * statistics are started.
 */
using System;
using Rambo.Initialization.Abstract;
using Rambo.Common;
using Rambo.Statistic;
using Elravan.Network;
using Rambo.Configuration;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.SharedLogic;
using Rambo.Gui;
using Elravan.Common;
using Elravan.Log;

namespace Rambo.Initialization.Tasks
{
  public class InitConfigTask : LoadingNode
  {
    public InitConfigTask()
    {
    }

    public override string ErrorCode
    {
      get
      {
        return "CON";
      }
    }

    protected override void OnExecute()
    {
      if (Config.Instance.ForceCrash == Config.CrashType.BeforeInit)
      {
        UncaughtExceptionManager.ForceCrash();
      }
      if (Config.Instance.ForceQuality.HasValue)
      {
        ShaderQualitySwitcher.SetupShaderQuality(Config.Instance.ForceQuality.Value);
      }

      UncaughtExceptionManager.CurrentSessionInfo.ClientVersion = Config.Instance.Version;
      UncaughtExceptionManager.CurrentSessionInfo.ClientType = Config.Instance.Platform;
      UncaughtExceptionManager.SaveSessionInfo();
      StatisticSystem.InitAttribution();
    }
  }
}
