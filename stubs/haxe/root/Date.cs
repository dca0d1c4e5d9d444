// Stand-in for the Haxe runtime (C# target): Haxe's Date over a DateTime.
using System;

namespace haxe.root
{
	public class Date
	{
		static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public readonly DateTime date;

		public Date(DateTime date)
		{
			this.date = date;
		}

		/// <summary>
		/// Milliseconds since 1970-01-01 UTC.
		/// </summary>
		public double getTime()
		{
			return (this.date.ToUniversalTime() - epoch).TotalMilliseconds;
		}

		public static Date fromTime(double t)
		{
			return new Date(epoch.AddMilliseconds(t).ToLocalTime());
		}

		public override string ToString()
		{
			return this.date.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
