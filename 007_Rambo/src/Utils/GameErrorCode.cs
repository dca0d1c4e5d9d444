/*
 * Lists game error categories, each a multiple of 10000 from 10000 to 150000. No member is 0, so
 * default(GameErrorCode) matches no named member.
 */
using lanvetor;

namespace Rambo.Utils
{
    public enum GameErrorCode
    {
        BatchError = 10000,
        PaymentError = 20000,
        LinkError = 30000,
        PrivateInfoError = 40000,
        ReplayError = 50000,
        InviteFriendError = 60000,
        BundleLoadError = 70000,
        AuthError = 80000,
        RatingError = 90000,
        PlayerInfoError = 100000,
        InitializationError = 110000,
        GameTimeout = 120000,
        UnderAttack = 130000,
        ClanStateVersionError = 140000,
        ExceptionError = 150000
    }
}
