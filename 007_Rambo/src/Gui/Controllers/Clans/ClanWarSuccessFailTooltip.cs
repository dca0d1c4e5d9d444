/*
 * Fills a clan war help tooltip with one member's successful and failed battles, either defences
 * or attacks depending on isDefenses. Icons and title follow that flag, and each battle trace
 * becomes a ClanWarSuccessFailTooltipElement in the success or fail container. An element names
 * the enemy player with their level or, for a carrier, the damage dealt as a percentage of its
 * health.
 */
using Rambo.Clans.Data;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using System;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanWarSuccessFailTooltip : HelpTooltipContentBase
    {

        [SerializeField]
        private ClanWarSuccessFailTooltipElement _itemPrefab;
        [SerializeField]
        private SpritesMap _spritesMap;
        [SerializeField]
        private RectTransform _successContainer;
        [SerializeField]
        private RectTransform _failContainer;
        [SerializeField]
        private RectTransform _iconsContainer;
        [SerializeField]
        private Image _successIcon;
        [SerializeField]
        private Image _failIcon;
        [SerializeField]
        private Text _noElementsAvailable;
        [SerializeField]
        private Text _tooltipTitle;

        public void Init(WarMemberData data, bool isDefenses)
        {
            _successIcon.sprite = _spritesMap[isDefenses ? "successDefence" : "successAttack"];
            _failIcon.sprite = _spritesMap[isDefenses ? "failedDefence" : "failedAttack"];
            _tooltipTitle.text = isDefenses ? "clan_war_success_fail_defence_tooltip_title".Localize() : "clan_war_success_fail_attack_tooltip_title".Localize();

            // The empty-list message is turned on first, so it stays visible when the member has
            // no battle statistics.
            _noElementsAvailable.gameObject.SetActive(true);
            if (data.PlayerBattlesStatistic == null)
                return;

            var traces = isDefenses ? data.PlayerBattlesStatistic.PlayerDefends : data.PlayerBattlesStatistic.PlayerAttacks;
            _noElementsAvailable.gameObject.SetActive(traces.Count <= 0);
            foreach (var trace in traces)
            {
                // A trace is kept only when it names a known player, or a carrier whose health is
                // known; all others are skipped.
                if (trace.EnemyId == null || (!data.PlayersData.ContainsKey(trace.EnemyId) && (!trace.IsCarrier || !data.CarriersHealth.ContainsKey(trace.EnemyId))))
                    continue;

                var user = !trace.IsCarrier ? data.PlayersData[trace.EnemyId] : null;
                if (user == null)
                {
                    // Carrier damage is divided by that carrier's health, multiplied by 100 and
                    // rounded up, then formatted as a percentage instead of a level.
                    CreateInfoElement(trace.Success, "carrier".Localize(), (int)Math.Ceiling((double)(trace.CarrierDamage / data.CarriersHealth[trace.EnemyId] * 100)), true);
                }
                else
                {
                    CreateInfoElement(trace.Success, user.Name, user.Level);
                }

                // Each container is switched on by the first trace of its kind; this method never
                // hides them.
                if (trace.Success && !_successContainer.gameObject.activeSelf)
                {
                    _successContainer.gameObject.SetActive(true);
                }
                else if (!trace.Success && !_failContainer.gameObject.activeSelf)
                {
                    _failContainer.gameObject.SetActive(true);
                }
            }
        }

        private void CreateInfoElement(bool isSuccess, string playerName, int playerLvl = -1, bool isCarrier = false)
        {
            // playerLvl holds either a level or, for carriers, the damage percentage, and chooses
            // the matching locale key.
            var playerLvlLoc = isCarrier ? "carrier_damage_percents".Localize(playerLvl) : "lvl_formatted".Localize(playerLvl);
            var item = _itemPrefab.gameObject.InstantiateInParent<ClanWarSuccessFailTooltipElement>(isSuccess ? _successContainer : _failContainer);
            item.Init(playerName, playerLvlLoc);
        }
    }
}
