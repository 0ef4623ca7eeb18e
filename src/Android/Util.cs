/*
 * Collects helpers used across the app: a check for whether an SQLite table exists, ordering of
 * triggers by time of day, copying a bundled firmware asset to external storage, reading the
 * stored firmware name, and building a ViewPager fragment tag.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.OS;

namespace CyviRo.Android
{
    public static class Util
    {
        public static bool TableExists<T>(SQLiteConnection connection)
        {
            // Looks in sqlite_master for a table named exactly like the type T; the scalar is null
            // when no row matches.
            var cmd = connection.CreateCommand("SELECT name FROM sqlite_master WHERE type='table' AND name=?", typeof(T).Name);
            return cmd.ExecuteScalar<string>() != null;
        }

        /// <summary>
        /// Sorts by hour, then minute, using a selection sort: each pass takes the earliest
        /// remaining trigger and moves it to the result. On a tie, the first trigger in list order
        /// wins, so equal times keep their relative order. Example: 09:30, 08:45, 09:10 become
        /// 08:45, 09:10, 09:30. Seconds and dates are not compared.
        /// </summary>
        public static List<Trigger> SortTriggers(List<Trigger> triggers)
        {
            var result = new List<Trigger>();
            // Works on a copy, so the caller's list keeps its triggers.
            triggers = new List<Trigger>(triggers);
            while (triggers.Count > 0)
            {
                var lowest = triggers[0];
                var lowHour = lowest.Time.Hour;
                var lowMinute = lowest.Time.Minute;
                foreach (var t in triggers)
                {
                    if (t.Time.Hour < lowHour)
                    {
                        lowest = t;
                        lowHour = t.Time.Hour;
                        lowMinute = t.Time.Minute;
                        continue;
                    }

                    if (t.Time.Hour == lowHour)
                    {
                        if (t.Time.Minute < lowMinute)
                        {
                            lowest = t;
                            lowHour = t.Time.Hour;
                            lowMinute = t.Time.Minute;
                        }
                    }
                }
                result.Add(lowest);
                triggers.Remove(lowest);
            }
            return result;
        }

        /// <summary>
        /// Copies the first bundled asset whose name contains versionString into a RISE folder on
        /// external storage, emptying that folder first, and returns the new file's path. Returns
        /// an empty string for a null version, a failed asset listing or no matching asset.
        /// </summary>
        public static string SaveFirmwareFileToSdCard(string versionString)
        {
            if (versionString == null)
                return string.Empty;
            string[] files = null;
            try
            {
                files = Application.Context.Assets.List("");
            }
            catch
            {
                DebugInfo.Log("Failed to get asset file list.");
            }
            if (files == null)
                return string.Empty;
            foreach (var f in files)
            {
                if (f.Contains(versionString))
                {
                    string appDir = global::Android.OS.Environment.ExternalStorageDirectory.Path + "/RISE/";
                    if (Directory.Exists(appDir))
                        DeleteFilesFromDirectory(appDir);
                    else
                        Directory.CreateDirectory(appDir);

                    var filePath = Path.Combine(appDir, f);
                    using (var output = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                    using (var input = Application.Context.Assets.Open(f))
                        input.CopyTo(output);
                    return filePath;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Deletes only the files directly inside the folder; subfolders remain.
        /// </summary>
        static void DeleteFilesFromDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                var di = new DirectoryInfo(path);

                foreach (FileInfo file in di.GetFiles())
                    file.Delete();
            }
        }

        public static string GetFirmwareValue()
        {
            // Returns "not set" when nothing is stored. When the value ends with ".bin", every
            // ".bin" in it is removed; for example, "fw_1.2.bin" becomes "fw_1.2".
            var value = global::Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).GetString("firmware_revision_value_key", "not set");
            if (value.EndsWith(".bin"))
                value = value.Replace(".bin", "");
            return value;
        }

        public static string GetPagerFragmentTag(int viewPagerId, int index)
        {
            // Builds the tag that FragmentPagerAdapter gives its fragments, so a page's fragment
            // can be found by tag; for example, pager id 5 and index 2 give
            // "android:switcher:5:2".
            return "android:switcher:" + viewPagerId + ":" + index;
        }
    }
}
