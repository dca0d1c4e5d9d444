/*
 * Checks whether a resource cost can be paid and whether a builder is free, and if not, shows a
 * dialog that prices the shortfall in premium "real" currency. The static Process overloads build
 * a tool, optionally add a material tool's real cost and deficit consumables, call Validate and
 * then InitDialog. Validate must run first because InitDialog reads the flags and the summed cost
 * it fills. The caller's callback fires at once with (true, true) when everything is available,
 * and otherwise on the dialog's OK with the tool's flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Services.ViewServices;

namespace Rambo.Tools
{
  public class ResourceSpendTool
  {
    private readonly PlayerResources[] _costs;
    private readonly bool _separatedCosts;
    private readonly IGuiManager _guiManager;
    private readonly PlayerResources _resources;
    private readonly Func<PlayerResources, PlayerResources> _realCostQuery;
    /// <summary>
    /// Set by Validate; InitDialog refuses to build a dialog while it is false.
    /// </summary>
    private bool _validated;

    private PlayerResources _cheapestSpeedUpCost;
    private List<PlayerResources> _deficitResources;

    /// <summary>
    /// Accumulated premium cost: the material real cost, the cheapest builder speed-up and the
    /// priced resource deficits all add up here.
    /// </summary>
    private PlayerResources _sumCost;
    private IMapItemModel _cheapestSpeedUpModel;

    private Dictionary<string, int> _deficitConsumables;

    /// <summary>
    /// Without a query a shortfall is not priced in premium currency, as for the clan's
    /// resources, which cannot be bought.
    /// </summary>
    public ResourceSpendTool(PlayerResources cost, IGuiManager guiManager, PlayerResources resources,
      Func<PlayerResources, PlayerResources> query = null)
      : this(new[] { cost }, guiManager, resources, query, false) {}

    public ResourceSpendTool(PlayerResources[] costs, IGuiManager guiManager, PlayerResources resources,
      Func<PlayerResources, PlayerResources> query, bool separatedCosts)
    {
      _separatedCosts = separatedCosts;
      _costs = costs;
      _guiManager = guiManager;
      _realCostQuery = query;
      _resources = resources;

      _sumCost = new PlayerResources();

      _validated = false;
    }

    public bool HasFreeBuilders { get; private set; }
    public bool CanBuyBuilder { get; private set; }
    public bool ResourcesEnough { get; private set; }

    public static void Process(PlayerResources cost, IGuiManager guiManager, Func<PlayerResources, PlayerResources> query,
      PlayerResources resources, Callback callback, Action shopEnterCallback = null, MaterialSpendTool materialSpendTool = null)
    {
      Process(new[] { cost }, false, guiManager, query, null, resources, callback, false, shopEnterCallback, materialSpendTool);
    }

    public static void Process(PlayerResources cost, bool checkBuilders, IGuiManager guiManager,
      Func<PlayerResources, PlayerResources> query, MapModel mapModel, PlayerResources resources, Callback callback,
      Action shopEnterCallback = null, MaterialSpendTool materialSpendTool = null, Action doneCallback = null)
    {
      Process(new[] { cost }, checkBuilders, guiManager, query, mapModel, resources, callback, false, shopEnterCallback, materialSpendTool, doneCallback);
    }

    /// <summary>
    /// Wraps the value as a bundle holding only the "real" key and adds it, so a material cost of
    /// 30 raises the summed real cost by 30.
    /// </summary>
    private void AddRealCostToSumm(int value)
    {
      _sumCost += PlayerResources.Create(new Dictionary<string, int>
      {
        {"real", value}
      });
    }

    public static void Process(PlayerResources[] costs, bool checkBuilders, IGuiManager guiManager,
      Func<PlayerResources, PlayerResources> query, MapModel mapModel, PlayerResources resources, Callback callback,
      bool separatedCosts, Action shopEnterCallback = null, MaterialSpendTool materialSpendTool = null,
      Action doneCallback = null)
    {
      var tool = new ResourceSpendTool(costs, guiManager, resources, query, separatedCosts);
      if (materialSpendTool != null)
      {
        tool.AddRealCostToSumm(materialSpendTool.Process());
        tool._deficitConsumables = materialSpendTool.GetDeficitResources();
      }

      if (tool.Validate(checkBuilders, mapModel))
      {
        callback(true, true);

        // When no dialog is needed, doneCallback runs here. Otherwise it is tied to the dialog's
        // close, or run at once if InitDialog yields no dialog.
        doneCallback?.Invoke();
        return;
      }

      var dialog = tool.InitDialog();
      if (dialog != null)
      {
        dialog.OnOkCallback += () => callback(tool.ResourcesEnough, tool.HasFreeBuilders);
        if (shopEnterCallback != null)
          dialog.OnShopEntered += shopEnterCallback;
        if(doneCallback != null)
          dialog.OnCloseCallback += doneCallback;
      }
      else
      {
        doneCallback?.Invoke();
      }
    }

    public bool Validate(bool checkBuilders, MapModel mapModel = null)
    {
      // Without a builder check the builders count as free, and CanBuyBuilder keeps its default
      // false.
      if (checkBuilders == false)
      {
        HasFreeBuilders = true;
      }
      else
      {
        if (mapModel == null)
          throw new Exception("MapModel should be defined here!");

        HasFreeBuilders = mapModel.HasFreeBuilders;
        var builder = mapModel.GetMapItems<BuildersBaseModel>().FirstOrDefault();
        CanBuyBuilder = builder != null && builder.IsUpgradable;
        // A speed-up is priced only when no builder is free and a builders base exists; its cost
        // joins the sum that feeds the dialog.
        if (!HasFreeBuilders && (builder != null) && mapModel.GetCheapestSpeedUp("real", out _cheapestSpeedUpModel, out _cheapestSpeedUpCost))
          _sumCost = _sumCost + _cheapestSpeedUpCost;
      }
      // Any real cost already summed makes resources count as short even when the stock covers the
      // costs. For example, a material real cost of 30 forces the dialog.
      ResourcesEnough = _resources.IsEnough(_costs, out _deficitResources, _separatedCosts) && (_sumCost.GetResource("real") <= 0);
      // Deficits are priced through the query only after the flag is computed, so these additions
      // show in the dialog but never change ResourcesEnough.
      if (!ResourcesEnough && _realCostQuery != null && _deficitResources != null)
      {
        foreach (var deficitResource in _deficitResources)
        {
          _sumCost += _realCostQuery(deficitResource);
        }
      }
      _validated = true;
      return HasFreeBuilders && ResourcesEnough;
    }

    public SimpleDialog InitDialog()
    {
      if (!_validated)
      {
        Tracer.LogError("Try to call InitDialog before Validate");
        return null;
      }
      
      if (HasFreeBuilders && ResourcesEnough)
        return null;

      // Speeds up the cheapest busy item only when builders were lacking and a speed-up cost was
      // found.
      Action speedUpCallback = () =>
      {
        if (!HasFreeBuilders && _cheapestSpeedUpCost != null)
          _cheapestSpeedUpModel.SpeedUp();
      };

      // Given the earlier return, this branch is taken exactly when no builder is free, whatever
      // the resources. It shows the builders dialog with the whole summed cost, plus a market
      // button when the builders base is upgradable.
      if (ResourcesEnough || !HasFreeBuilders)
      {
        ButtonEntry? button = null;
        if (CanBuyBuilder)
          button = new ButtonEntry("add_builders_button", "builder", () => {
              _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen, true).Init(MarketType.Premium, "buildersBase");
          });
        SpeedupDialogParameters param = new SpeedupDialogParameters(
          "builders_required_dialog_label", 
          "builders_required_dialog_question",
          _sumCost,
          speedUpCallback,
          button);

        return SpeedupDialog.Show(_guiManager, param);
      }

      // Here only resources are short. The deficit bundles are merged for the resource view, and
      // OK runs the speed-up callback, which does nothing because builders are free.
      var consumablesMissCost = new PlayerResources();
      foreach (var deficitResource in _deficitResources)
        consumablesMissCost += deficitResource;
            
      var dialog = _guiManager.ShowDialog<SimpleDialog>(false, false);
      var needCost = _sumCost.GetResource("real");
      dialog.InitOkDialog("real_usage_dialog_label".Localize(), "res_required_dialog_question".Localize(needCost), needCost.ToString().AsLocalized(), false);
      dialog.InitCostCheck(_sumCost);
      dialog.InitResView(consumablesMissCost, "real", _deficitConsumables);
      dialog.OnOkCallback += speedUpCallback;
      return dialog;
    }

    public delegate void Callback(bool resourcesEnough, bool hasFreeBuilders);
  } 
}
