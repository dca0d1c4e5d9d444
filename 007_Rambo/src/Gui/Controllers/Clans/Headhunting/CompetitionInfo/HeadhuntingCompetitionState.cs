/*
 * States of the headhunting competition info, with Comming as the zero default.
 */
namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo;

public enum HeadhuntingCompetitionState
{
    Comming,
    NoMembers,
    Matching,
    Loading
}
