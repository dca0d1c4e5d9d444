/*
 * Bundles a clan logo with the clan definitions so both can travel through one bound property.
 */
using Rambo.Clans;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanLogoData
    {
        public readonly ClanLogo Logo;
        public readonly ClanDef ClanDef;

        public ClanLogoData(ClanLogo logo, ClanDef clanDef)
        {
            Logo = logo;
            ClanDef = clanDef;
        }
    }
}
