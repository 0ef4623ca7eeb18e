// Stand-in for Android.OS: the saved-state bundle, the build version (the API level comes from the
// phone's settings) and the UI thread's handler.
using System;
using System.Collections.Generic;

namespace Android.OS
{
	public enum BuildVersionCodes
	{
		JellyBeanMr2 = 18,
		Kitkat = 19,
		Lollipop = 21,
		LollipopMr1 = 22,
		M = 23,
		N = 24,
		O = 26,
	}

	public static class Build
	{

		public static class VERSION
		{
			/// <summary>
			/// A writable field that defaults to M (23). On Android it is a read-only value fixed
			/// by the device's system version.
			/// </summary>
			public static BuildVersionCodes SdkInt = BuildVersionCodes.M;
		}
	}

	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Bundle() { }
		public Bundle(Bundle other) { foreach (var pair in other.values) values[pair.Key] = pair.Value; }
		public bool ContainsKey(string key) => values.ContainsKey(key);
		public object Get(string key) => values.TryGetValue(key, out var value) ? value : null;
		public void PutInt(string key, int value) => values[key] = value;
		public void PutLong(string key, long value) => values[key] = value;
		public void PutBoolean(string key, bool value) => values[key] = value;
		public void PutString(string key, string value) => values[key] = value;
		public void PutStringArray(string key, string[] value) => values[key] = value;
		public void PutDouble(string key, double value) => values[key] = value;
		public void PutAll(Bundle other) { foreach (var pair in other.values) values[pair.Key] = pair.Value; }
		public int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public long GetLong(string key, long defaultValue = 0) => values.TryGetValue(key, out var v) && v is long l ? l : defaultValue;
		public bool GetBoolean(string key, bool defaultValue = false) => values.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
		public double GetDouble(string key, double defaultValue = 0) => values.TryGetValue(key, out var v) && v is double d ? d : defaultValue;
		public string GetString(string key) => Get(key) as string;
		public string GetString(string key, string defaultValue) => Get(key) as string ?? defaultValue;
		public string[] GetStringArray(string key) => Get(key) as string[];
	}

	public interface IBinder { }

	public static class Environment
	{
		/// <summary>The phone's shared storage: a folder in its data folder.</summary>
		public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(Runtime.Host.DataDir, "sdcard"));
	}

}
