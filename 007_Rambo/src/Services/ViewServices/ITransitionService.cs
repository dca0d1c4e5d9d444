/*
 * Declares navigation shortcuts that take the player to a given place or dialog, such as the
 * airport, craft, workshop or a chest. GotoCollect and GotoChest expect an exact id.
 * TryGoToNightmareNpcChainGlobalMap alone returns a bool, and GoToDock alone takes a callback.
 */
using System;

using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.gameData;

using Elravan.Common;

using UnityEngine;

namespace Rambo.Services.ViewServices
{
    public interface ITransitionService : IViewService
    {
        void GoToTrainingGround();
        void GoToAirport();
        void GoToCraft();
        void GotoBoostHero(BoostHeroDialog.DialogTab tab = BoostHeroDialog.DialogTab.Boost);

        /// <param name="resourceId">
        /// Exact id
        /// </param>
        void GotoCollect(string resourceId);

        /// <param name="chestId">
        /// Exact id
        /// </param>
        void GotoChest(string chestId);
        bool TryGoToNightmareNpcChainGlobalMap();
        void GoToDock(Action callback);
        void GoToClanGlobalMap();
        void GoToWorkshop(string consumableId);
        void GoToSquadStrengthen();
    }
}
