/*
 * Converts between DateTime values and milliseconds since the Unix epoch: local time becomes UTC
 * on the way out and UTC becomes local time on the way back.
 */
using System;

namespace CyviRo
{
	public static class Extensions
	{
		public static long ToTotalMilliseconds(this DateTime date)
		{
			// A Local or Unspecified value is treated as local time, while a Utc value passes
			// through unchanged.
			date = TimeZoneInfo.ConvertTimeToUtc (date);
			var refDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			// The cast to long drops any fraction of a millisecond.
			return (long)(date - refDate).TotalMilliseconds;
		}

		public static DateTime ToDateTime(this long milliseconds)
		{
			var refDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			return refDate.AddMilliseconds (milliseconds).ToLocalTime();
		}
	}
}
