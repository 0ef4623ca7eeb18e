using System;

namespace CyviRo.Android
{
    public static class DateTimeUtils
    {
        /// <summary>
        /// Timestamps count seconds from local midnight on 1 January 1970, not UTC.
        /// </summary>
        public static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);

        // Convert given dateTime into timestamp in seconds
        public static int DateTimeToTimestamp(DateTime dt)
        {
            // The cast to int truncates fractions of a second.
            return (int) (dt - Epoch).TotalSeconds;
        }

        // Convert given timestamp into DateTime object with seconds
        public static DateTime TimestampToDateTime(int timeStamp)
        {
            return Epoch.AddSeconds(timeStamp);
        }

        public static string TimeToShortString(DateTime time)
        {
            // The parts are not padded, so 9:05 becomes "9:5".
            return time.Hour + ":" + time.Minute;
        }
    }
}
