/*
 * Lists the clan ammo-factory speed-up options and confirms a purchase for the one chosen. Init
 * builds one item per speed-up count in the clan defs, and the dialog closes itself when the clan
 * is removed. A click computes the ammo gained and the player's cost through GetSpeedUpParams. It
 * then caps the gain at the clan's ammo capacity by lowering the count, and opens a speed-up
 * dialog whose confirm action applies that count. OnDispose drops the ClanRemoved subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Utils;
using Elravan.Locale;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/AmmoFactoryDialog")]
    public class AmmoFactoryDialog : GuiController
    {
        [SerializeField]
        private AmmoFactoryDialogItem _itemPrefab;
        [SerializeField]
        private Image _delimiter;
        [SerializeField]
        private RectTransform _itemsContainer;

        public void Init()
        {
            var accelerations = _dataCenter.Defs.clan.factorySpeedUpCounts;
            var length = accelerations.Length;

            for (int i = 0; i < length; ++i)
            {
                PlayerResources cost;
                ClanResources profit;
                GetSpeedUpParams(accelerations[i], out profit, out cost);
                var item = _itemPrefab.gameObject.InstantiateInParent<AmmoFactoryDialogItem>(_itemsContainer, false);
                // Delimiters go only between items, so three counts give two delimiters.
                if (i < length - 1)
                {
                    _delimiter.gameObject.InstantiateInParent<Image>(_itemsContainer, false);
                }
                // The profit shown is the amount of the first resource in the computed clan
                // resources.
                item.Init(cost, profit.FirstOrDefault().Value, accelerations[i]);
                item.ButtonClicked += SpeedUpClicked;
            }

            _logic.ClanRemoved += OnClanRemoved;
        }

        private void OnClanRemoved(ClanData clanData, bool arg2)
        {
            Close();
        }

        private void SpeedUpClicked(int speedUpsCount)
        {
            PlayerResources playerResources;
            ClanResources clanResources;
            GetSpeedUpParams(speedUpsCount, out clanResources, out playerResources);
            var capasity = _dataCenter.ClanManager.GetResourceCapacity("ammo");
            // A clan with no "ammo" entry counts as holding zero.
            var current = _dataCenter.ClanManager.OwnClan.resources.ContainsKey("ammo")
                ? _dataCenter.ClanManager.OwnClan.resources["ammo"]
                : 0;
            // When ammo is already at or above capacity, only an informational dialog is shown and
            // nothing is bought.
            if (current >= capasity)
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>(true);
                dialog.InitOkDialog("speedup_factory_dialog_title".Localize(),
                    "speedup_factory_full_dialog_part_desc".Localize(),
                    "ok_button".Localize(), false);
                return;
            }
            LocalizedString title;
            LocalizedString desc;
            if (current + clanResources["ammo"] > capasity)
            {
                var fittingCount = speedUpsCount;
                PlayerResources nextPlayerResources;
                ClanResources nextClanResources;
                GetSpeedUpParams(fittingCount, out nextClanResources, out nextPlayerResources);
                // Lowers the count while the gain overshoots, then steps back up one, keeping the
                // smallest count that still fills the store. Example with capacity 100, current 70
                // and 12 ammo per speed-up: 5 gives 130, 4 gives 118, 3 gives 106, and 2 gives 94,
                // which is below capacity, so the count returns to 3. An exact fit such as 100
                // ends the loop at that count.
                while (current + nextClanResources["ammo"] > capasity)
                {
                    fittingCount--;
                    GetSpeedUpParams(fittingCount, out nextClanResources, out nextPlayerResources);
                    if (current + nextClanResources["ammo"] < capasity)
                    {
                        fittingCount++;
                        break;
                    }
                }
                speedUpsCount = fittingCount;
                GetSpeedUpParams(speedUpsCount, out clanResources, out playerResources);
                // The displayed gain is clamped to the free space, which is 30 in the example
                // above, while the cost stays that of the chosen count.
                clanResources = ClanResources.Create(new Dictionary<string, int>()
                    {
                        {"ammo", (int)(capasity - current)}
                    });
                title = "speedup_factory_dialog_title".Localize();
                desc = "speedup_factory_almost_full_dialog_part_desc".Localize(playerResources["real"]);
            }
            else
            {
                var tickTime = _dataCenter.Defs.clan.factoryTickTimeout;
                title = "speedup_factory_dialog_title".Localize();
                desc = "speedup_factory_dialog_part_desc".Localize(
                    Converter.MsToFormatedString((long)(speedUpsCount * tickTime)),
                    playerResources["real"],
                    clanResources["ammo"]);
            }
            // The confirm action captures speedUpsCount after any reduction above, so it applies
            // the same count the cost was computed for.
            SpeedupDialogParameters parameters = new SpeedupDialogParameters(title,
                desc,
                playerResources,
                () => { _dataCenter.ClanManager.SpeedUpFactoryAmmoWithoutOverhead(speedUpsCount); });

            ShowFactorySpeedUpDialog(parameters, clanResources);
        }

        private void ShowFactorySpeedUpDialog(SpeedupDialogParameters parameters, PlayerResources reward)
        {
            var dialog = SpeedupDialog.Show(_guiManager, parameters);
            // Going to the shop closes this dialog; when the market closes, the clan GUI and a
            // fresh factory dialog are shown again (from what is read before Close disposes this one).
            dialog.OnShopEntered += delegate
            {
                var guiManager = _guiManager;
                var dataCenter = _dataCenter;
                var logic = _logic;
                Close();
                guiManager.TryGet<ScreenPlayerMarket>(market =>
                {
                    market.CloseCallback += () =>
                    {
                        GuiManagerTools.ShowGui(guiManager, dataCenter, logic.Clan);
                        guiManager.ShowDialog<AmmoFactoryDialog>(true).Init();
                    };
                });
            };
            dialog.InitResView(reward, "real");
        }

        private void GetSpeedUpParams(int speedUpsCount, out ClanResources clanResources, out PlayerResources playerResources)
        {
            // The tick timeout is in milliseconds, as the hour conversion below divides by
            // 3,600,000.
            var tickTime = _dataCenter.Defs.clan.factoryTickTimeout;
            playerResources = _dataCenter.ClanManager.GetFactoryAmmoSpeedUpCost(speedUpsCount);
            var rate = _dataCenter.ClanManager.GetFactoryAmmoRate();
            var leftTime = speedUpsCount * tickTime;
            // For example, 3 speed-ups with a 600000 ms tick give 1800000 ms, or 0.5 h. At a rate
            // of 25 per hour that yields 12, because the int cast truncates 12.5.
            var leftHours = (float)leftTime / (60 * 60 * 1000);
            var result = new Dictionary<string, int>();
            foreach (var key in rate.Keys)
            {
                result[key] = (int)(rate[key] * leftHours);
            }
            clanResources = ClanResources.Create(result);
        }

        protected override void OnDispose()
        {
            _logic.ClanRemoved -= OnClanRemoved;
            base.OnDispose();
        }
    }
}
