/*
 * Sets up crash reporting, app-start statistics and shader quality, then gives the GUI manager the
 * root and top canvas found in the scene and initialises the tooltip helper and the game state
 * manager that work with it.
 */
using System;

using Rambo;
using Rambo.Initialization.Abstract;
using Rambo.Common;
using Elravan.Common;
using Rambo.Services.ViewServices;
using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers;
using Rambo.Statistic;

public class PreInitTask : LoadingNode
{
  public PreInitTask(IServiceContainer container)
  {
    Container = container;
  }

  public IServiceContainer Container
  {
    get;
    private set;
  }

  public override string ErrorCode
  {
    get
    {
      return "PreInit";
    }
  }

  protected override void OnExecute()
  {
    UncaughtExceptionManager.Init();
    StatisticSystem.AppStart();
    ShaderQualitySwitcher.SetupShaderQuality(ShaderQualitySwitcher.GetQuality());

    // Needs a StaticCanvas in the loaded scene; if there is none, FindObjectOfType returns null
    // and reading transform throws.
    Container.Use<IGuiManager>().SetRoot(UnityEngine.Object.FindObjectOfType<StaticCanvas>().transform);
    Container.Use<IGuiManager>().SetTopCanvas(UnityEngine.Object.FindObjectOfType<TopCanvas>());
    TooltipPlaceHelper.Init(Container.Use<IGuiManager>());

    GameStateManager.SetGuiManager();
  }
}
