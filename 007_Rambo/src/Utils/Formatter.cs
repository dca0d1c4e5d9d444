using System;
using System.Globalization;
using System.Text;

namespace Rambo.Utils
{
    /// <summary>
    /// Number texts of the GUI: digit groups, short thousands, percents, rounded fractions and
    /// roman ranks. Numbers are written with the invariant culture, so a fraction always has a dot.
    /// </summary>
    public static class Formatter
    {
        private const string GroupSeparator = " ";

        private static readonly int[] RomanValues = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        private static readonly string[] RomanDigits = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

        /// <summary>
        /// Splits the digits into groups of three: 1234567 gives "1 234 567", -1500 gives "-1 500".
        /// </summary>
        public static string SplitNumber(this long value)
        {
            var digits = Math.Abs(value).ToString(CultureInfo.InvariantCulture);
            var builder = new StringBuilder();
            for (int i = 0; i < digits.Length; i++)
            {
                // A separator goes before every group of three counted from the right.
                if (i > 0 && (digits.Length - i) % 3 == 0)
                    builder.Append(GroupSeparator);
                builder.Append(digits[i]);
            }

            return value < 0 ? "-" + builder : builder.ToString();
        }

        public static string SplitNumber(this int value)
        {
            return SplitNumber((long)value);
        }

        /// <summary>
        /// Rounds to the nearest whole number first: 1499.5 gives "1 500".
        /// </summary>
        public static string SplitNumber(this double value)
        {
            return SplitNumber((long)Math.Round(value, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Whole numbers keep all digits in groups; a fraction keeps one decimal from 10 up and two
        /// below, without trailing zeros: 1500 gives "1 500", 12.34 gives "12.3", 0.125 gives "0.13".
        /// </summary>
        public static string SmartRound(float value)
        {
            double abs = Math.Abs(value);
            if (abs >= 100 || Math.Abs(value - Math.Round(value)) < 0.005)
                return SplitNumber((double)value);

            return FloatToString((float)Math.Round(value, abs >= 10 ? 1 : 2, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// At most two decimals, trailing zeros dropped: 2.5 gives "2.5", 3 gives "3".
        /// </summary>
        public static string FloatToString(float value)
        {
            return Math.Round(value, 2, MidpointRounding.AwayFromZero).ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Ranks are counted from 1: 4 gives "IV". Zero or less gives an empty string.
        /// </summary>
        public static string ToRoman(int value)
        {
            var builder = new StringBuilder();
            for (int i = 0; i < RomanValues.Length && value > 0; i++)
            {
                while (value >= RomanValues[i])
                {
                    builder.Append(RomanDigits[i]);
                    value -= RomanValues[i];
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Shortens large amounts: below ten thousand the number is shown in groups, then as
        /// thousands ("15K") and millions ("2.5M"). The separator goes between the number and the
        /// letter.
        /// </summary>
        public static string ClipThousands(long value, string separator = "")
        {
            long abs = Math.Abs(value);
            if (abs < 10000)
                return SplitNumber(value);

            if (abs < 1000000)
                return ClipTo(value, 1000d, separator, "K");

            return ClipTo(value, 1000000d, separator, "M");
        }

        public static string ClipThousands(double value, string separator = "")
        {
            return ClipThousands((long)Math.Round(value, MidpointRounding.AwayFromZero), separator);
        }

        /// <summary>
        /// The value is already in percent points: 25 gives "25%", 12.5 gives "12.5%".
        /// </summary>
        public static string Percent(double value)
        {
            return SmartRound((float)value) + "%";
        }

        /// <summary>
        /// How much value differs from baseValue, in percent of baseValue, with its sign: 150 to a
        /// base of 100 gives "+50%". A zero base gives "+0%".
        /// </summary>
        public static string PercentTo(double value, double baseValue)
        {
            double percent = baseValue != 0 ? (value - baseValue) / baseValue * 100d : 0d;
            return (percent >= 0 ? "+" : string.Empty) + Percent(percent);
        }

        private static string ClipTo(long value, double unit, string separator, string letter)
        {
            // One decimal is kept below ten units, e.g. 2 500 000 gives "2.5M"; none from ten on.
            double clipped = value / unit;
            string number = Math.Abs(clipped) < 10
                ? (Math.Floor(clipped * 10) / 10).ToString("0.#", CultureInfo.InvariantCulture)
                : Math.Floor(clipped).ToString("0", CultureInfo.InvariantCulture);
            return number + separator + letter;
        }
    }
}
