using System.Globalization;

namespace Rambo.Statistic
{
    /// <summary>
    /// What the client knows of the device beyond the player's data.
    /// </summary>
    public static class ClientInfo
    {
        /// <summary>
        /// The two-letter country of the system's region, or null when the system names none (the
        /// invariant region).
        /// </summary>
        public static string CountryCode
        {
            get
            {
                var code = RegionInfo.CurrentRegion.TwoLetterISORegionName;
                return code == "IV" ? null : code;
            }
        }
    }
}
