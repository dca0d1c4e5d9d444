/*
 * Builds a row of hero counter badges, each showing used against available hero slots for one
 * activity. Init destroys the badges from any earlier call, then runs the clan, squad, base and
 * mine helpers in that order. Each helper reads its counts from the data center and adds a badge
 * only when its limit is positive or, for clan, when the player's role allows moving carriers.
 * InstantiateCounter spawns each badge into the container, takes its background and icon from the
 * sprite map by name, and keeps it in the list for the next Init.
 */
using evtedor;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rambo.Services.ModelServices;
using Rambo.GlobalMap;
using Rambo.Locales;
using Rambo.Models;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers.Heroes
{
    class HeroesCounter : MonoBehaviour
    {
        [SerializeField] private HeroesCounterElement _heroCounterPrefab;
        [SerializeField] private RectTransform _heroCounterContainer;
        [SerializeField] private float _scale;
        [SerializeField] private SpritesMap _spritesMap;
        private List<HeroesCounterElement> _counters = new List<HeroesCounterElement>();

        public void Init(IDataCenter dataCenter)
        {
            // Walks backwards so RemoveAt never shifts an index still to be visited, leaving the
            // list empty before new badges are added.
            for (int i = _counters.Count - 1; i >= 0; --i)
            {
                Destroy(_counters[i].gameObject);
                _counters.RemoveAt(i);
            }

            InitClanCounter(dataCenter);
            InitSquadCounter(dataCenter);
            InitBaseCounter(dataCenter);
            InitMineCounter(dataCenter);
        }

        private void InitMineCounter(IDataCenter dataCenter)
        {
            int totaLimit = 0;
            int busyHeroes = 0;
            // Sums heroLimit over open cells whose def is a mine and which the player owns; owned
            // mines with limits 3 and 2 give totaLimit 5.
            foreach (var globalMapItem in dataCenter.GlobalMapModel.GetOpenCells())
            {
                var mineDef = globalMapItem.Def as lanvetor.rambo.defData.GlobalMapCellMineDef;
                if (mineDef != null && globalMapItem.IsOwn)
                {
                    totaLimit += mineDef.heroLimit;
                }
            }

            if (totaLimit > 0)
            {
                foreach (var hero in dataCenter.HeroesModel.Heroes.Values)
                {
                    // A hero counts as busy when it is assigned to a map other than the player's
                    // primary map; with one such hero and totaLimit 5 the badge reads 1/5.
                    if (hero.Data.mapId != null && hero.Data.mapId != dataCenter.Data.self.primaryMap)
                    {
                        busyHeroes++;
                    }
                }

                InstantiateCounter("mine_back", "mine", busyHeroes, totaLimit, LocaleDictionary.HeroCountersLocale.HeroesSelectCounterTooltipMine);
            }
        }

        private void InitSquadCounter(IDataCenter dataCenter)
        {
            int total = 0;
            int inSquad = 0;

            // Every squad adds to the total, and a squad whose hero id is set also counts as
            // filled.
            foreach (var item in dataCenter.SquadsModel)
            {
                total++;
                if (item.heroId != null)
                {
                    inSquad++;
                }
            }

            if (total > 0)
            {
                InstantiateCounter( "attack_back", "attack", inSquad, total, LocaleDictionary.HeroCountersLocale.HeroesSelectCounterTooltipSquad);
            }
        }

        private void InitBaseCounter(IDataCenter dataCenter)
        {
            var count = dataCenter.MapModel.GetMapItemsLimit("heroPlace");
            var capturedCount = dataCenter.MapModel.GetMapItemsCountByType("heroPlace");

            // Both values come from the "heroPlace" map items: the limit as the total and the
            // placed count as the value.
            if (count > 0)
            {
                InstantiateCounter("base_back", "base", capturedCount, count, LocaleDictionary.HeroCountersLocale.HeroesSelectCounterTooltipBase);
            }
        }

        private void InitClanCounter(IDataCenter dataCenter)
        {
            bool canMoveCarriers = dataCenter.ClanManager.GetSelfRole().CanMoveCarrierHeroes(true);
            if (canMoveCarriers)
            {
                // Counts own heroes whose current action is Carrier and shows that count against a
                // fixed total of 1.
                var count = new List<lanvetor.rambo.gameData.Hero>(dataCenter.Data.self.heroes.Values).Count(z => dataCenter.HeroesModel.GetHeroAction(z.heroId).Type == HeroActionType.Carrier);
                InstantiateCounter("clan_back", "clan", count, 1, LocaleDictionary.HeroCountersLocale.HeroesSelectCounterTooltipCarrier);
            }
        }

        private void InstantiateCounter(string back, string icon, int value, int total, LocaleString tooltip)
        {
                var counter = _heroCounterPrefab.gameObject.InstantiateInParent<HeroesCounterElement>(_heroCounterContainer, false);
                // The element receives 0 as its value, and the formatter ignores its argument and
                // returns the captured value and total, so 2 of 4 displays as 2/4.
                counter.Init(_spritesMap[back], _spritesMap[icon], 0, _scale, v => $"{value}/{total}", tooltip);
                _counters.Add(counter);
        }
    }
}
