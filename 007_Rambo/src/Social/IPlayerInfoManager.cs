/*
 * Declares the model service for player rankings. The friends top is returned directly. Global and
 * regional tops are requested through cancelable calls, and the GlobalTopLoaded and
 * RegionalTopLoaded events carry their lists. Clan tops are queued as rating tasks that take a
 * callback. Init is its setup step, and the service can be reset.
 */
using System;
using System.Collections.Generic;

using Rambo.Clans.Data;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Elravan.Social;


namespace Rambo.Social
{
    public interface IPlayerInfoManager : Elravan.Common.IModelService, Elravan.Common.IResettable
    {
        event Action FriendsLoaded;
        event Action<List<PlayerGameData>> GlobalTopLoaded;
        event Action<List<PlayerGameData>> RegionalTopLoaded;

        void Init();

        List<PlayerGameData> GetFriendsTop();

        ICancelable GetGlobalTop();
        ICancelable GetRegionalTop();

        void ResetNpcChainTopTimeout(string slotId);
        void RefreshNpcChainTop(string slotId, string scoreId);

        Elravan.Common.TaskQueue<IRatingTask> GetClanTop(
            string clanId,
            string[] members,
            bool forceUpdate,
            Action<List<PlayerGameData>> callback);

        Elravan.Common.TaskQueue<IRatingTask> GetClanDonateTop(bool forceUpdate, Action<List<ClanBankTopMemberData>> callback);
        Elravan.Common.TaskQueue<IRatingTask> GetClanSpeedupTop(bool forceUpdate, Action<List<ClanBankTopMemberData>> callback);

        /// <summary>
        /// Generic form: creator builds a T2 from a PlayerGameData and a T1 taken from clanMembers,
        /// and callback receives a List&lt;T2&gt;.
        /// </summary>
        Elravan.Common.TaskQueue<IRatingTask> GetClanMemberTop<T1, T2>(
            string clanId,
            Dictionary<string, T1> clanMembers,
            bool forceUpdate,
            Func<PlayerGameData, T1, T2> creator,
            Action<List<T2>> callback);
    }
}
