/*
 * Integer constants for the two duel club stages: base modification is 0 and competition is 1.
 */
using Rambo.GlobalMap;
using Elravan.Locale;
using Rambo.Models;
using Rambo.Models.Competition.DuelClub;
using Rambo.Server;
using Rambo.Services.ModelServices;
using UnityEngine;
using lanvetor.rambo.gameData;
using evtedor.battle;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub {
    public static class DuelClubStage {
        public const int BaseModification = 0;
        public const int Competition = 1;
    }
}
