/*
 * Holds a duration as seven float components and converts it to and from ISO 8601-style text such
 * as P1Y2M or PT30M, to a DateTime counted from now, and to localized words. Parse matches the
 * text against PATTERN and reads each named group, treating missing units as zero. ToString writes
 * the non-zero units back in the same order and puts T before any time part.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Elravan.Locale;
using Rambo.Utils;

namespace Rambo.Common
{
    public struct Period
    {
        public const String YEARS_GROUP = "years";
        public const String MONTHS_GROUP = "months";
        public const String WEEKS_GROUP = "weeks";
        public const String DAYS_GROUP = "days";
        public const String HOURS_GROUP = "hours";
        public const String MINUTES_GROUP = "minutes";
        public const String SECONDS_GROUP = "seconds";

        public const String PERIOD_PREFIX = "P";
        public const String TIME_PREFIX = "T";
        public const String UNIT_FORMAT = "{0}{1}";

        public const String YEAR = "Y";
        public const String MONTH = "M";
        public const String WEEK = "W";
        public const String DAY = "D";
        public const String HOUR = "H";
        /// <summary>
        /// Shares its letter with MONTH; in both PATTERN and ToString, only the T prefix tells
        /// minutes from months.
        /// </summary>
        public const String MINUTE = "M";
        public const String SECOND = "S";

        /// <summary>
        /// Three alternatives: date and time parts, date part only, or time part only. Each
        /// lookahead requires a part to start with digits and a unit letter, so a bare P or PT is
        /// rejected. Example: P2W3DT4H gives weeks 2, days 3 and hours 4.
        /// </summary>
        public static readonly String PATTERN = string.Format(
            "P(((?=\\d+[YMWD])((?<{0}>\\d+)Y)?((?<{1}>\\d+)M)?((?<{2}>\\d+)W)?((?<{3}>\\d+)D)?)(T(?=\\d+[HMS])((?<{4}>\\d+)H)?((?<{5}>\\d+)M)?((?<{6}>\\d+)S)?)|((?=\\d+[YMWD])((?<{0}>\\d+)Y)?((?<{1}>\\d+)M)?((?<{2}>\\d+)W)?((?<{3}>\\d+)D)?)|(T(?=\\d+[HMS])((?<{4}>\\d+)H)?((?<{5}>\\d+)M)?((?<{6}>\\d+)S)?))$",
            YEARS_GROUP, MONTHS_GROUP, WEEKS_GROUP, DAYS_GROUP, HOURS_GROUP, MINUTES_GROUP, SECONDS_GROUP);

        public readonly float _years;
        public readonly float _months;
        public readonly float _weeks;
        public readonly float _days;
        public readonly float _hours;
        public readonly float _minutes;
        public readonly float _seconds;

        public Period(float years, float months, float weeks, float days, float hours, float minutes, float seconds)
        {
            _years = years;
            _months = months;
            _weeks = weeks;
            _days = days;
            _hours = hours;
            _minutes = minutes;
            _seconds = seconds;
        }
        
        public static Period Parse(String periodString)
        {
            // Regex.Match throws ArgumentNullException for a null string; any other text that does
            // not match throws FormatException.
            Match match = Regex.Match(periodString, PATTERN);
            if (!match.Success)
            {
                throw new FormatException(string.Format("Malformed periodString {0}", periodString));
            }

            var years = TryGetGroupValue(match.Groups[YEARS_GROUP]);
            var months = TryGetGroupValue(match.Groups[MONTHS_GROUP]);
            var weeks = TryGetGroupValue(match.Groups[WEEKS_GROUP]);
            var days = TryGetGroupValue(match.Groups[DAYS_GROUP]);
            var hours = TryGetGroupValue(match.Groups[HOURS_GROUP]);
            var minutes = TryGetGroupValue(match.Groups[MINUTES_GROUP]);
            var seconds = TryGetGroupValue(match.Groups[SECONDS_GROUP]);

            return new Period(years, months, weeks, days, hours, minutes, seconds);
        }

        public DateTime GetExpirationTime()
        {
            // Counted from local DateTime.Now. Years and months are rounded by Convert.ToInt32
            // because AddYears and AddMonths take integers, and weeks become whole days after
            // multiplying by 7, while days and time units keep their fractions. Example: weeks 2
            // and days 0.5 add 14 + 0.5 = 14.5 days.
            return DateTime.Now
                .AddYears(Convert.ToInt32(_years))
                .AddMonths(Convert.ToInt32(_months))
                .AddDays(Convert.ToInt32(_weeks * 7) + _days)
                .AddHours(_hours)
                .AddMinutes(_minutes)
                .AddSeconds(_seconds);
        }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(PERIOD_PREFIX);
            TryAppend(stringBuilder, _years, YEAR);
            TryAppend(stringBuilder, _months, MONTH);
            TryAppend(stringBuilder, _weeks, WEEK);
            TryAppend(stringBuilder, _days, DAY);
            // The T separator is written only when a time unit is non-zero, e.g. 1 day and 6 hours
            // give P1DT6H.
            if (_hours != 0 || _minutes != 0 || _seconds != 0)
            {
                stringBuilder.Append(TIME_PREFIX);
                TryAppend(stringBuilder, _hours, HOUR);
                TryAppend(stringBuilder, _minutes, MINUTE);
                TryAppend(stringBuilder, _seconds, SECOND);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// The period in words; the suffix picks the grammatical case of the unit names, as
        /// "_accusative" for "for 1 month".
        /// </summary>
        public LocalizedString ToLocalizedString(String suffix = "")
        {
            var localized = Converter.PeriodToFormattedString(this, suffix);
            return localized.AsLocalized();
        }

        /// <summary>
        /// The line a subscription tier shows for its free trial, e.g. "1 week free".
        /// </summary>
        public LocalizedString AsFreeTrialText()
        {
            return "subscription_free_trial_info".Localize(ToLocalizedString("_accusative"));
        }

        private static float TryGetGroupValue(Group group)
        {
            // A unit absent from the matched text reads as 0.
            if (!group.Success)
            {
                return 0f;
            }

            return float.Parse(group.Value);
        }

        private void TryAppend(StringBuilder stringBuilder, float amount, string unitString)
        {
            // Zero units are left out, so an all-zero period prints as just P.
            if (amount == 0f)
            {
                return;
            }

            stringBuilder.AppendFormat(UNIT_FORMAT, amount, unitString);
        }
    }
}
