/*
 * Base for rows in a clan bank top list. It extends player data with a place and a donation level
 * derived from donation experience. One static converter, shared by all instances, maps experience
 * to level. SetupClanDonateLevelConverter must set it before instances are built or
 * re-initialised, otherwise the level keeps its previous value, which is zero for a new object.
 * Subclasses fill the row's texts in SetValues.
 */
using System;
using Elravan.Locale;
using Rambo.Server;
using Rambo.Utils;
using Rambo.Social;
using lanvetor.rambo.gameData;
using lanvetor.rambo.clanData;
using UnityEngine.UI;

namespace Rambo.Clans.Data
{
    public abstract class ClanBankTopMemberData : PlayerGameData
    {
        private static Func<int, int> _clanDonateExpToLevelConverter;

        private int _donateExp;
        protected int _donateLevel;

        public int Place
        {
            get;
            set;
        }

        protected ClanBankTopMemberData(string userId, PlayerInfoResult res) : base(userId, res)
        {
            SetClanDonateExp(res.ClanDonateExp);
        }

        private void SetClanDonateExp(int value)
        {
            _donateExp = value;
            // Without a converter only the experience is stored and the level is left unchanged.
            if (_clanDonateExpToLevelConverter != null)
            {
                _donateLevel = _clanDonateExpToLevelConverter(_donateExp);
            }
        }

        public static void SetupClanDonateLevelConverter(Func<int, int> converter)
        {
            _clanDonateExpToLevelConverter = converter;
        }

        public override void Init(PlayerData playerData, ClanData clanData = null)
        {
            // No clan data is passed to the base, and a missing clanDonateExp counts as zero.
            base.Init(playerData, null);
            SetClanDonateExp(playerData.player.clanDonateExp ?? 0);
        }

        public abstract void SetValues(Text donateText, Text valueText, out string valueIconKey, out LocalizedString tooltipMessage);
    }
}
