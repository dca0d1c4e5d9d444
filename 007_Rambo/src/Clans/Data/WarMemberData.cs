/*
 * Gathers one member's war result for display: damage, defence counts, battle statistics, and
 * lookups of players and carrier health keyed by string id.
 */
using System.Collections.Generic;
using Rambo.Clan;
using Rambo.Gui.Data;
using Rambo.Social;
using Rambo.Extension;
using lanvetor.rambo.clanData;
using UnityEngine;

namespace Rambo.Clans.Data
{
    public class WarMemberData
    {
        public PlayerGameData PlayerData { get; private set; }
        public int Place { get; set; }
        public int Damage { get; private set; }
        public int SuccessDefenses { get; private set; }
        public int FailedDefenses { get; private set; }
        public readonly PlayerBattlesStatistic PlayerBattlesStatistic;
        public readonly Dictionary<string, PlayerGameData> PlayersData;
        public readonly Dictionary<string, float> CarriersHealth;

        public WarMemberData(PlayerGameData playerData, ClanWarMember warMember,
            PlayerBattlesStatistic playerBattlesStatistic, Dictionary<string, PlayerGameData> playersData,
            Dictionary<string, float> carriersHealth)
        {
            PlayerData = playerData;
            Damage = warMember.warDamage;
            // Defence counts missing from the server data become zero.
            SuccessDefenses = warMember.successfullDefenceCount ?? 0;
            FailedDefenses = warMember.winsCount ?? 0;
            PlayerBattlesStatistic = playerBattlesStatistic;
            // The dictionaries are stored by reference, so later changes by the caller show
            // through here.
            PlayersData = playersData;
            CarriersHealth = carriersHealth;
        }

        public override string ToString()
        {
            return $"\t{PlayerData.Name}\n\t{PlayerData.PictureUrl}\n\tExp:{PlayerData.Experience}\n\tDamage: {Damage}\n\t" +
                   $"SuccessDefenses: {SuccessDefenses}\n\tFailedDefenses: {FailedDefenses}";
        }
    }
}
