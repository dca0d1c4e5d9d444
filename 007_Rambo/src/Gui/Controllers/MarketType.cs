/*
 * Serializable market categories, numbered from None at zero in order, so inserting a member
 * shifts the value of every later one.
 */
using System;

namespace Rambo.Gui.Controllers
{
    [Serializable]
    public enum MarketType
    {
        None,
        Premium,
        Economy,
        Defense,
        Support,
        ClanDefense,
        ClanSupport,
        ClanEconomy,
        GuerillaSupport,
        GuerillaDefense,
        GuerillaTemporaryBuff,
    }
}
