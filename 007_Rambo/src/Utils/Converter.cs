using System;
using System.Collections.Generic;
using System.Globalization;
using Elravan.Locale;
using Rambo.Common;
using UnityEngine;

namespace Rambo.Utils
{
    /// <summary>
    /// Conversions of the GUI: durations in milliseconds to text, Unix times, colors written as hex
    /// and the map's vector types. The unit formats come from the locale and are kept until
    /// UnloadLocales.
    /// </summary>
    public static class Converter
    {
        private const long MsInSecond = 1000;
        private const long MsInMinute = 60 * MsInSecond;
        private const long MsInHour = 60 * MsInMinute;
        private const long MsInDay = 24 * MsInHour;

        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private static readonly string[] UnitKeys = { "time_days", "time_hours", "time_minutes", "time_seconds" };
        private static readonly string[] UnitDefaults = { "{0}d", "{0}h", "{0}m", "{0}s" };
        private static readonly long[] UnitMs = { MsInDay, MsInHour, MsInMinute, MsInSecond };

        /// <summary>
        /// Thresholds of the speed and range descriptions, from the lowest.
        /// </summary>
        private static readonly int[] DescriptionThresholds = { 0, 200, 400, 600, 800 };
        private static readonly string[] DescriptionKeys =
        {
            "value_description_very_small", "value_description_small", "value_description_medium",
            "value_description_high", "value_description_very_high"
        };

        private static string[] _unitFormats;

        /// <summary>
        /// Up to the two largest units that are not zero: 93784000 gives "1d 2h", 125000 gives
        /// "2m 5s". A unit whose show flag is set is written even when it is zero, e.g. "0d 2m".
        /// Less than a second gives "0s".
        /// </summary>
        public static string MsToFormatedString(this long ms, bool showDays = false, bool showHours = false,
            bool showMinutes = false)
        {
            var forced = new[] { showDays, showHours, showMinutes, false };
            var parts = new List<string>();
            long rest = Math.Max(0, ms);
            for (int i = 0; i < UnitMs.Length && parts.Count < 2; i++)
            {
                long amount = rest / UnitMs[i];
                rest -= amount * UnitMs[i];
                if (amount > 0 || forced[i] || parts.Count > 0)
                    parts.Add(FormatUnit(i, amount));
            }

            return parts.Count > 0 ? string.Join(" ", parts.ToArray()) : FormatUnit(UnitMs.Length - 1, 0);
        }

        public static string MsToFormatedString(this int ms, bool showDays = false, bool showHours = false,
            bool showMinutes = false)
        {
            return MsToFormatedString((long)ms, showDays, showHours, showMinutes);
        }

        public static string MsToFormatedString(this double ms, bool showDays = false, bool showHours = false,
            bool showMinutes = false)
        {
            return MsToFormatedString((long)ms, showDays, showHours, showMinutes);
        }

        /// <summary>
        /// The largest unit only, cut down: 5400000 gives "1h".
        /// </summary>
        public static string MsToFormatedStringShort(this long ms)
        {
            long rest = Math.Max(0, ms);
            for (int i = 0; i < UnitMs.Length; i++)
            {
                if (rest >= UnitMs[i])
                    return FormatUnit(i, rest / UnitMs[i]);
            }

            return FormatUnit(UnitMs.Length - 1, 0);
        }

        public static string MsToFormatedStringShort(this double ms)
        {
            return MsToFormatedStringShort((long)ms);
        }

        /// <summary>
        /// The largest unit only, rounded to the nearest: 5400000 gives "2h", 5000000 gives "1h".
        /// </summary>
        public static string MsToFormattedStringRounded(this long ms)
        {
            long rest = Math.Max(0, ms);
            for (int i = 0; i < UnitMs.Length; i++)
            {
                if (rest >= UnitMs[i])
                    return FormatUnit(i, (rest + UnitMs[i] / 2) / UnitMs[i]);
            }

            return FormatUnit(UnitMs.Length - 1, 0);
        }

        /// <summary>
        /// The period in days, hours, minutes and seconds, with the suffix after it; weeks count as
        /// seven days and months and years are written as days of 30 and 365.
        /// </summary>
        public static string PeriodToFormattedString(Period period, string suffix)
        {
            // Each unit that is not zero in its own locale form, e.g. "1 month 2 weeks"; the
            // suffix picks a grammatical case ("_accusative" gives "period_months_accusative"),
            // and a key missing in that case falls back to the plain one.
            var parts = new List<string>();
            AppendPeriodUnit(parts, period._years, "period_years", suffix);
            AppendPeriodUnit(parts, period._months, "period_months", suffix);
            AppendPeriodUnit(parts, period._weeks, "period_weeks", suffix);
            AppendPeriodUnit(parts, period._days, "period_days", suffix);
            AppendPeriodUnit(parts, period._hours, "period_hours", suffix);
            AppendPeriodUnit(parts, period._minutes, "period_minutes", suffix);
            AppendPeriodUnit(parts, period._seconds, "period_seconds", suffix);
            return string.Join(" ", parts.ToArray());
        }

        private static void AppendPeriodUnit(List<string> parts, float amount, string key, string suffix)
        {
            if (amount == 0f)
            {
                return;
            }

            var casedKey = string.IsNullOrEmpty(suffix) ? key : key + suffix;
            parts.Add((Locale.ContainsKey(casedKey) ? casedKey : key).Localize(amount));
        }

        /// <summary>
        /// Local day/month/year of both ends: "5/3/2024 - 12/3/2024".
        /// </summary>
        public static string GetDatePeriodText(long startMs, long endMs)
        {
            var start = GetDateTimeFromUnixTime(startMs);
            var end = GetDateTimeFromUnixTime(endMs);
            return string.Format("{0}/{1}/{2} - {3}/{4}/{5}", start.Day, start.Month, start.Year, end.Day, end.Month,
                end.Year);
        }

        public static string GetDatePeriodText(double startMs, double endMs)
        {
            return GetDatePeriodText((long)startMs, (long)endMs);
        }

        /// <summary>
        /// Unix milliseconds to local time.
        /// </summary>
        public static DateTime GetDateTimeFromUnixTime(long ms)
        {
            return UnixEpoch.AddMilliseconds(ms).ToLocalTime();
        }

        /// <summary>
        /// A local or universal time to Unix milliseconds.
        /// </summary>
        public static long GetUnixTimeFromDateTime(DateTime time)
        {
            return (long)(time.ToUniversalTime() - UnixEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// 0xRRGGBB, opaque.
        /// </summary>
        public static Color HexToColor(int hex)
        {
            return new Color(((hex >> 16) & 0xFF) / 255f, ((hex >> 8) & 0xFF) / 255f, (hex & 0xFF) / 255f, 1f);
        }

        /// <summary>
        /// A color of the defs: "RRGGBB" or "RRGGBBAA" in hex, with or without "#" or "0x" in
        /// front. Text that is no such color gives white.
        /// </summary>
        public static Color ToColor(this string hex)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return Color.white;
            }

            var digits = hex.Trim();
            if (digits.StartsWith("#"))
            {
                digits = digits.Substring(1);
            }
            else if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                digits = digits.Substring(2);
            }

            uint value;
            if ((digits.Length != 6 && digits.Length != 8)
                || !uint.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return Color.white;
            }

            if (digits.Length == 6)
            {
                return HexToColor((int)value);
            }

            return new Color(((value >> 24) & 0xFF) / 255f, ((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f,
                (value & 0xFF) / 255f);
        }

        /// <summary>
        /// "#RRGGBB", as rich text color tags take it.
        /// </summary>
        public static string ColorToHex(Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", ToByte(color.r), ToByte(color.g), ToByte(color.b));
        }

        /// <summary>
        /// The locale key that describes a move speed.
        /// </summary>
        public static string SpeedToString(int speed)
        {
            return GetDescriptionKey(speed);
        }

        /// <summary>
        /// The locale key that describes an attack range.
        /// </summary>
        public static string AttackRangeToString(int range)
        {
            return GetDescriptionKey(range);
        }

        /// <summary>
        /// The map lies in the x-z plane of the scene.
        /// </summary>
        public static Vector2 Vector3ToVector2(this Vector3 position)
        {
            return new Vector2(position.x, position.z);
        }

        public static Vector3 Vector2ToVector3(this Vector2 coords)
        {
            return new Vector3(coords.x, 0f, coords.y);
        }

        public static Vector2 VectorToVector2(this lanvetor.rambo.vector.Vector coords)
        {
            return new Vector2(coords.x, coords.y);
        }

        /// <summary>
        /// Drops the unit formats read from the locale, so the next text reads them again.
        /// </summary>
        public static void UnloadLocales()
        {
            _unitFormats = null;
        }

        private static string FormatUnit(int unit, long amount)
        {
            if (_unitFormats == null)
            {
                var formats = new string[UnitKeys.Length];
                for (int i = 0; i < UnitKeys.Length; i++)
                    formats[i] = Locale.ContainsKey(UnitKeys[i]) ? (string)UnitKeys[i].Localize() : UnitDefaults[i];
                _unitFormats = formats;
            }

            return string.Format(CultureInfo.InvariantCulture, _unitFormats[unit], amount);
        }

        private static string GetDescriptionKey(int value)
        {
            string key = DescriptionKeys[0];
            for (int i = 0; i < DescriptionThresholds.Length && value >= DescriptionThresholds[i]; i++)
                key = DescriptionKeys[i];
            return key;
        }

        private static int ToByte(float channel)
        {
            return Mathf.Clamp(Mathf.RoundToInt(channel * 255f), 0, 255);
        }
    }
}
