/*
 * Picks a time-of-day background for a screen from stored sunrise and sunset times. The span from
 * sunrise to sunset and the rest of a 24-hour period are each cut into four equal parts, and the
 * part that contains the current UTC time selects one of eight images. With no ImageView, it sets
 * the window background and, on Lollipop and later, a matching status bar colour. With an
 * ImageView, it sets a separate result image on that view instead.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;

namespace CyviRo.Android
{
    public static class BackgroundManager
    {
        public static void ManageBackground(Activity context, ImageView iv = null)
        {
            int resourceId;
            var prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            // Both values are Unix seconds, and -1 means the value is not stored; if either is
            // missing, the code falls back to the dawn images.
            var sunrise = prefs.GetInt("sunrise_key", -1);
            var sundown = prefs.GetInt("sundown_key", -1);

            // Together, the two checks give the window the dawn background when no view is passed,
            // and give the view the dawn result image otherwise.
            if (sundown == -1 || sunrise == -1)
            {
                if (iv == null)
                {
                    context.Window.SetBackgroundDrawableResource(Resource.Drawable.bgDawn);
                    SetStatusBarColor(context, Resource.Drawable.bgDawn);
                    return;
                }
            }

            if (sundown == -1 || sunrise == -1)
            {
                if (iv != null)
                {
                    iv.SetImageResource(Resource.Drawable.bgResultDawn);
                    return;
                }
            }

            // Converts the stored Unix seconds to UTC DateTimes that keep their stored date, so
            // the later comparison with the current UTC time also compares dates.
            var utcStart = new DateTime(1970, 01, 01, 0, 0, 0, 0, DateTimeKind.Utc);
            var sunriseDate = utcStart.AddSeconds(sunrise);
            var sundownDate = utcStart.AddSeconds(sundown);
            var changeTimes = CalculateBGChangeTimes(sunriseDate, sundownDate);
            if (iv == null)
            {
                resourceId = DetermineResId(changeTimes, true);
                context.Window.SetBackgroundDrawableResource(resourceId);
                SetStatusBarColor(context, resourceId);
                return;
            }
            resourceId = DetermineResId(changeTimes, false);
            iv.SetImageResource(resourceId);
        }

        /// <summary>
        /// Returns eight boundaries starting at sunrise: four equal steps up to sunset, then four
        /// equal steps through the rest of the day. Example: sunrise at 06:00 and sunset at 18:00
        /// give 12 hours of daylight and 3-hour steps in both halves, so the boundaries are 06, 09,
        /// 12, 15, 18, 21, 00 and 03, the last two on the next day.
        /// </summary>
        private static DateTime[] CalculateBGChangeTimes(DateTime sunrise, DateTime sunset)
        {
            var changeTimes = new DateTime[8];

            var dayLength = sunset - sunrise;

            var daySegmentLength = dayLength.TotalSeconds / 4;
            // 86400 is the number of seconds in a day; the night is whatever the day length leaves
            // over.
            var nightSegmentLength = (86400 - dayLength.TotalSeconds) / 4;
            var currentTime = sunrise;

            // The last entry is the start of the final night segment; that segment has no upper
            // boundary in the array.
            for (var i = 0; i < changeTimes.Length; i++)
            {
                changeTimes[i] = currentTime;
                if (i < 4)
                    currentTime = currentTime.AddSeconds(daySegmentLength);
                else
                    currentTime = currentTime.AddSeconds(nightSegmentLength);
            }
            return changeTimes;
        }

        /// <summary>
        /// Finds the half-open interval [changeTimes[k], changeTimes[k+1]) that holds now and maps
        /// it, in order, to pre-dawn, dawn, sunrise, day, sunset, twilight or dusk. Any other time,
        /// before the first boundary or from the last one on, gives night. With the example
        /// boundaries, 10:00 on the stored day gives dawn, and 04:00 on the next day gives night.
        /// </summary>
        private static int DetermineResId(DateTime[] changeTimes, bool isBackground)
        {
            int resourceId;
            var now = DateTime.UtcNow;
            if (now >= changeTimes[0] && now < changeTimes[1])
                resourceId = isBackground ? Resource.Drawable.bgPreDawn : Resource.Drawable.bgResultPreDawn;
            else if (now >= changeTimes[1] && now < changeTimes[2])
                resourceId = isBackground ? Resource.Drawable.bgDawn : Resource.Drawable.bgResultDawn;
            else if (now >= changeTimes[2] && now < changeTimes[3])
                resourceId = isBackground ? Resource.Drawable.bgSunrise : Resource.Drawable.bgResultSrisrise;
            else if (now >= changeTimes[3] && now < changeTimes[4])
                resourceId = isBackground ? Resource.Drawable.bgDay : Resource.Drawable.bgResultDay;
            else if (now >= changeTimes[4] && now < changeTimes[5])
                resourceId = isBackground ? Resource.Drawable.bgSunset : Resource.Drawable.bgResultSunset;
            else if (now >= changeTimes[5] && now < changeTimes[6])
                resourceId = isBackground ? Resource.Drawable.bgTwilight : Resource.Drawable.bgResultTwilight;
            else if (now >= changeTimes[6] && now < changeTimes[7])
                resourceId = isBackground ? Resource.Drawable.bgDusk : Resource.Drawable.bgResultDusk;
            else
                resourceId = isBackground ? Resource.Drawable.bgNight : Resource.Drawable.bgResultNight;
            return resourceId;
        }

        /// <summary>
        /// Only the eight window backgrounds map to a colour; any other id leaves colorResId at 0
        /// and the status bar unchanged. Below Lollipop, nothing is done.
        /// </summary>
        private static void SetStatusBarColor(Activity activity, int bgResId)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                int colorResId = 0;
                switch (bgResId)
                {
                    case Resource.Drawable.bgNight:
                        colorResId = Resource.Color.bgNight;
                        break;
                    case Resource.Drawable.bgPreDawn:
                        colorResId = Resource.Color.bgPreDawn;
                        break;
                    case Resource.Drawable.bgDawn:
                        colorResId = Resource.Color.bgDawn;
                        break;
                    case Resource.Drawable.bgSunrise:
                        colorResId = Resource.Color.bgSunrise;
                        break;
                    case Resource.Drawable.bgDay:
                        colorResId = Resource.Color.bgDay;
                        break;
                    case Resource.Drawable.bgSunset:
                        colorResId = Resource.Color.bgSunset;
                        break;
                    case Resource.Drawable.bgTwilight:
                        colorResId = Resource.Color.bgTwilight;
                        break;
                    case Resource.Drawable.bgDusk:
                        colorResId = Resource.Color.bgDusk;
                        break;
                }

                if (colorResId != 0)
                {
                    var window = activity.Window;
                    // The status bar colour only takes effect when the window draws system bar
                    // backgrounds and translucency is cleared, so both flags are set first.
                    window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                    window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                    window.SetStatusBarColor(activity.Resources.GetColor(colorResId));
                }
            }
        }
    }
}
