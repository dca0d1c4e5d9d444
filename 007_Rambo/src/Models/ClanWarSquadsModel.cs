/*
 * Squad model for clan war attacks: squads come from the player's clanWarSquads entry at the
 * attack index chosen with SetAttackIndex. The data is reset when that index changes, when the
 * whole attacks dictionary is replaced, or when the entry for the selected attack changes. Hero
 * queries split heroes by their deployed flag, and the base model's single hero and unit setters
 * are refused.
 */
using System.Linq;
using lanvetor;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using Elravan.Utils;

namespace Rambo.Models
{
    public class ClanWarSquadsModel : SquadsModel<ClanWarSquad>
    {
        /// <summary>
        /// Null until SetAttackIndex is called, and while it is null the model has no squad data.
        /// </summary>
        private int? attackIndex;
        /// <summary>
        /// The attacks dictionary currently subscribed to, kept so its handler can be removed when
        /// the player data swaps in a new one.
        /// </summary>
        private DispatchingDictionary<int, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>> subscribedAttacks;

        public ClanWarSquadsModel()
        {
        }

        protected override DispatchingDictionary<int, ClanWarSquad, ClanWarSquad> GetSquadsData()
        {
            if (!attackIndex.HasValue) return null;

            var player = Logic.Data.self;

            // Null both when the player has no attacks dictionary and when it has no entry for the
            // selected index.
            return player.clanWarSquads != null && player.clanWarSquads.ContainsKey(attackIndex.Value)
                ? Logic.Data.self.clanWarSquads[attackIndex.Value]
                : null;
        }

        protected override void OnDataInited(GameData gameData)
        {
            base.OnDataInited(gameData);
            Subscribe(gameData.self);
        }

        protected override void OnDispose()
        {
            if (Logic.Data != null)
            {
                Unscribe(Logic.Data.self);
            }

            base.OnDispose();
        }

        private void Unscribe(PlayerData playerData)
        {
            playerData.clanWarSquadsChanged -= OnClanWarSquadsChanged;

            if (playerData.clanWarSquads == null) return;

            playerData.clanWarSquads.ItemChanged -= OnAttackChanged;
        }

        private void Subscribe(PlayerData playerData)
        {
            playerData.clanWarSquadsChanged += OnClanWarSquadsChanged;
            Subscribe(playerData.clanWarSquads);
        }

        /// <summary>
        /// A new attacks dictionary replaces the old subscription before the data is reset, so
        /// later item changes come from the new one.
        /// </summary>
        private void OnClanWarSquadsChanged(DispatchingDictionary<int, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>> attacksData)
        {
            Subscribe(attacksData);
            ResetData();
        }

        private void Subscribe(DispatchingDictionary<int, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>> attacksData)
        {
            if (subscribedAttacks != null) subscribedAttacks.ItemChanged -= OnAttackChanged;
            subscribedAttacks = attacksData;

            // A null dictionary clears the subscription, and the next replacement subscribes
            // again.
            if (attacksData == null) return;

            attacksData.ItemChanged += OnAttackChanged;
        }

        private void OnAttackChanged(int attackIndex, object squads)
        {
            // The comparison against the nullable index never matches while no attack is selected,
            // and changes to other attacks are ignored.
            if (attackIndex != this.attackIndex) return;

            ResetData();
        }

        public void SetAttackIndex(int attackIndex)
        {
            this.attackIndex = attackIndex;

            ResetData();
        }

        public IEnumerable<int> GetHeroes(Func<ClanWarSquad, bool> selector = null)
        {
            // Squads without a hero are dropped after the optional selector runs, so the result
            // holds only hero ids.
            return (selector != null ? SquadsData.Where(selector) : SquadsData)
                .Where(data => data.heroId.HasValue)
                .Select(data => data.heroId.Value);
        }

        public IEnumerable<int> GetUsedHeroes()
        {
            // A null deployed flag counts as not deployed, so such a hero is listed as selected
            // and never as used.
            return GetHeroes(data => data.deployed.GetValueOrDefault());
        }

        public IEnumerable<int> GetSelectedHeroes()
        {
            return GetHeroes(data => !data.deployed.GetValueOrDefault());
        }

        public override void SetHero(int squadId, int? heroId, Action callback)
        {
            throw new NotSupportedException("Setting single hero for clan war squads is not allowed");
        }

        public override void SetUnits(int squadId, string unitDefId, bool spendReal, bool instant, Action callback)
        {
            throw new NotSupportedException("Setting single unit for clan war squads is not allowed");
        }

        /// <summary>
        /// A null unused flag reads as false.
        /// </summary>
        public bool IsHeroUnused(int squadId)
        {
            return GetFromSquadData(squadId, data => data.unused.GetValueOrDefault());
        }
    }
}
