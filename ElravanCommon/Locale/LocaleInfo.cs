namespace Elravan.Locale
{
    /// <summary>
    /// One entry of the language list: its name, short code and the codes other services use for
    /// it.
    /// </summary>
    public class LocaleInfo
    {
        public LocaleInfo(string name, string shortcut, string culture, bool rtl, string facebookLocale, string native, string inputRanges, string zenDeskLocale, string scientificRevenueLocale)
        {
            Name = name;
            Shortcut = shortcut;
            Culture = culture;
            RTL = rtl;
            FacebookLocale = facebookLocale;
            Native = native;
            InputRanges = inputRanges;
            ZenDeskLocale = zenDeskLocale;
            ScientificRevenueLocale = scientificRevenueLocale;
        }

        public string Name { get; private set; }

        public string Shortcut { get; private set; }

        public string Culture { get; private set; }

        public bool RTL { get; private set; }

        public string FacebookLocale { get; private set; }

        /// <summary>
        /// The language's name written in that language.
        /// </summary>
        public string Native { get; private set; }

        public string InputRanges { get; private set; }

        public string ZenDeskLocale { get; private set; }

        public string ScientificRevenueLocale { get; private set; }
    }
}
