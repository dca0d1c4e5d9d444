/*
 * Places a statue on the map through a helper and watches a collection deadline. OnContainerSet
 * schedules a tick at the helper's expire time plus the configured collect duration, so SetHelper
 * must be called before the container is set. When the tick fires, the tool closes and an expiry
 * dialog appears. Accept collects at once while the map holds fewer statues of this type than its
 * limit, and otherwise asks whether to replace one.
 */
using Elravan;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using UnityEngine;

namespace Rambo.Tools
{
  public class StatueBuyTool : BuyTool
  {
    private Vector2 _pos;
    private ITickEvent _collectExpiredTick;
    private IStatueBuyToolHelper _helper;

    private static class ExpiredDialogKey
    {
      public const string Text = "statue_collect_expired_text";
      public const string Title = "statue_collect_expired_title";
      public const string Ok = "ok_button";
    }

    private static class ReplaceDialogKey
    {
      public const string Text = "replace_statue_text";
      public const string Title = "replace_statue_title";
      public const string Ok = "replace_button";
      public const string No = "cancel_button";
    }

    public StatueBuyTool()
    {
    }

    private void OnStatueCollectExpired()
    {
      Close();

      var dialog = GuiManager.ShowDialog<SimpleDialog>(true, true);
      dialog.InitOkDialog(
        ExpiredDialogKey.Title.Localize(), 
        ExpiredDialogKey.Text.Localize(), 
        ExpiredDialogKey.Ok.Localize());
    }

    private void DisposeCollectExpiredTick()
    {
      if (_collectExpiredTick != null)
      {
        _collectExpiredTick.Dispose();
      }
      _collectExpiredTick = null;
    }

    private void UpdateCollectExpiredTick()
    {
      // Dropping the old tick first keeps at most one expiry timer alive per tool.
      DisposeCollectExpiredTick();

      var period = Logic.Defs.commonVariables.collectStatueDuration;
      _collectExpiredTick = TickScheduler.AddAt(_helper.ExpireTime + period, OnStatueCollectExpired);
    }

    protected override void Accept(bool spendReal, Vector2 pos)
    {
      _pos = pos;

      // Removing before adding keeps the handler subscribed once, even when Accept runs
      // repeatedly.
      DataCenter.MapModel.MapItemModelCreated -= OnMapItemModelCreated;
      DataCenter.MapModel.MapItemModelCreated += OnMapItemModelCreated;

      if (CanCollect)
      {
        Collect();
      }
      else
      {
        var dialog = GuiManager.ShowDialog<SimpleDialog>();
        dialog.InitYesNoDialog(ReplaceDialogKey.Title.Localize(), 
          ReplaceDialogKey.Text.Localize(),
          ReplaceDialogKey.Ok.Localize(),
          ReplaceDialogKey.No.Localize());
        dialog.OnYesCallback += Collect;
        dialog.OnNoCallback += Close;
      }
    }

    private void Collect()
    {
      _helper.CollectStatue(_pos, OnRewardCollected);
    }

    private bool CanCollect
    {
      get
      {
        return GetItemsCount() < GetItemsLimit();
      }
    }

    private int GetItemsCount()
    {
      return DataCenter.MapModel.GetMapItemsCountByType(_def.type);
    }

    private int GetItemsLimit()
    {
      return DataCenter.MapModel.GetMapItemsLimit(_def.type);
    }

    private void OnRewardCollected()
    {
      DataCenter.MapModel.MapItemModelCreated -= OnMapItemModelCreated;
      var itemsCount = DataCenter.MapModel.GetMapItemsCountByType(_def.type);
      var itemsLimit = DataCenter.MapModel.GetMapItemsLimit(_def.type);

      BuildingPurchaseEvent purchaseEvent;

      if (StatisticSystem.TryCreateEvent(out purchaseEvent, false))
      {
        purchaseEvent.BuildingName = _defId;
        purchaseEvent.MarketType = _def.marketType;
        // Build time is the def duration divided by 1000, so 60000 becomes 60; a missing or
        // non-positive duration sends 0.
        purchaseEvent.BuildTime = _def.buildDuration.HasValue && _def.buildDuration.Value > 0 ? (int) (_def.buildDuration.Value / 1000) : 0;
        // Reports one fewer than the count read after collecting, so 3 statues on the map are sent
        // as 2.
        purchaseEvent.CurrentBuildingCount = itemsCount - 1;
        purchaseEvent.MaxBuildingCount = itemsLimit;
        StatisticSystem.SendEvent(purchaseEvent);
      }

      // Another statue is bought right away only for defs without a build duration, and only while
      // the count stays under the limit.
      if (_def.buildDuration == null && (itemsCount < itemsLimit))
      {
        BuyToolService.BuyMapItem(_defId);
      }
    }

    public override void OnContainerSet()
    {
      base.OnContainerSet();
      UpdateCollectExpiredTick();
    }

    /// <summary>
    /// Unsubscribes and cancels the pending tick so neither fires after disposal.
    /// </summary>
    protected override void OnDispose()
    {
      DataCenter.MapModel.MapItemModelCreated -= OnMapItemModelCreated;
      DisposeCollectExpiredTick();
      base.OnDispose();
    }

    public void SetHelper(IStatueBuyToolHelper helper)
    {
      _helper = helper;
    }
  }
}
