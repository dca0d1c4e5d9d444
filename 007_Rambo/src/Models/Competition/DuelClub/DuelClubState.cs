/*
 * States of a duel club game: game over, base selection, base modification and competition.
 */
namespace Rambo.Models.Competition.DuelClub {


    public enum DuelClubState {
        GameOver,
        BaseSelection,
        BaseModification,
        Competition
    }

}
