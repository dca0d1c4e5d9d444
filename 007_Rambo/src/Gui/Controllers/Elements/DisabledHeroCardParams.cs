using Elravan.Locale;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// Why a hero card is shown disabled: the reason text, and for a hero that unlocks later the
    /// time left with the label of its countdown.
    /// </summary>
    public struct DisabledHeroCardParams
    {
        public bool IsDisabled { get; private set; }
        public LocalizedString DisableReason { get; private set; }
        public bool DesaturatePortrait { get; private set; }
        public double? RemainTime { get; private set; }
        public LocalizedString RemainTimeLabel { get; private set; }

        /// <summary>
        /// An enabled card.
        /// </summary>
        public static DisabledHeroCardParams Default
        {
            get { return new DisabledHeroCardParams(); }
        }

        /// <summary>
        /// With no reason (null) an enabled card; with one, even empty, a disabled card showing it.
        /// </summary>
        public static DisabledHeroCardParams CreateCommonParams(LocalizedString disableReason)
        {
            return new DisabledHeroCardParams
            {
                IsDisabled = disableReason != null,
                DisableReason = disableReason,
                DesaturatePortrait = disableReason != null
            };
        }

        public static DisabledHeroCardParams CreateCountdownParams(LocalizedString disableReason, LocalizedString remainTimeLabel, double remainTime)
        {
            return new DisabledHeroCardParams
            {
                IsDisabled = true,
                DisableReason = disableReason,
                DesaturatePortrait = true,
                RemainTime = remainTime,
                RemainTimeLabel = remainTimeLabel
            };
        }

        /// <summary>
        /// A dead hero: disabled with no reason shown, its portrait kept in colour.
        /// </summary>
        public static DisabledHeroCardParams CreateDeadHeroParams()
        {
            return new DisabledHeroCardParams
            {
                IsDisabled = true,
                DisableReason = LocalizedString.Empty
            };
        }
    }
}
