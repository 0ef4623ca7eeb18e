// Stand-in for Android.Content (contexts, intents, receivers, shared preferences kept as files in
// the phone's data folder) and Android.Content.PM / Android.Content.Res (resources read from the
// app's values/ files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0,
		WorldReadable = 1,
		WorldWriteable = 2,
		Append = 32768,
	}

	public abstract class Context : Java.Lang.Object
	{
		public const string BluetoothService = "bluetooth";
		public const string InputMethodService = "input_method";
		public const string ConnectivityService = "connectivity";

		static readonly List<(BroadcastReceiver receiver, IntentFilter filter)> receivers = new List<(BroadcastReceiver, IntentFilter)>();

		public virtual Res.Resources Resources => Res.Resources.System;
		public virtual string PackageName => Host.PackageName;
		public virtual Res.AssetManager Assets => new Res.AssetManager();
		public virtual Res.Resources.Theme Theme => new Res.Resources.Theme();
		public virtual ContentResolver ContentResolver => new ContentResolver();
		public virtual Android.Views.LayoutInflater LayoutInflater => new Android.Views.LayoutInflater(this);

		public string GetString(int resId) => Resources.GetString(resId);
		public string GetString(int resId, params object[] args) => Resources.GetString(resId, args);
		public string GetText(int resId) => Resources.GetText(resId);

		public virtual object GetSystemService(string name) => Host.SystemService(name, this);

		public virtual void StartActivity(Intent intent) => Host.StartActivity(this, intent, -1);
		public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
		public virtual ComponentName StartService(Intent service) => Host.StartService(this, service);

		/// <summary>
		/// Always returns null, whereas Android returns the last sticky broadcast that matches the
		/// filter when there is one. The pair goes into one static list shared by every context,
		/// and Broadcast reads that list.
		/// </summary>
		public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (receivers)
				receivers.Add((receiver, filter));
			return null;
		}

		public virtual void UnregisterReceiver(BroadcastReceiver receiver)
		{
			lock (receivers) {
				if (receivers.RemoveAll(r => r.receiver == receiver) == 0)
					throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
			}
		}

		/// <summary>Delivers a system broadcast to the receivers registered for its action, on the UI thread.</summary>
		public static void Broadcast(Intent intent)
		{
			List<BroadcastReceiver> matching;
			lock (receivers)
				matching = receivers.Where(r => r.filter.HasAction(intent.Action)).Select(r => r.receiver).ToList();
			foreach (var receiver in matching)
				Host.Post(() => receiver.OnReceive(Host.Application, intent));
		}

		public virtual void SendBroadcast(Intent intent) => Broadcast(intent);

		/// <summary>
		/// The mode is ignored here, whereas Android from API 24 throws a SecurityException for the
		/// world-readable and world-writeable modes.
		/// </summary>
		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

		public virtual PM.Permission CheckSelfPermission(string permission) => Host.CheckPermission(permission);

		/// <summary>
		/// The attrs are ignored and a new TypedArray is returned, unlike Android, which resolves
		/// them against the context's theme.
		/// </summary>
		public virtual Android.Content.Res.TypedArray ObtainStyledAttributes(int[] attrs) => new Res.TypedArray();
	}

	public class ContextWrapper : Context
	{
		public ContextWrapper() { }
		public ContextWrapper(IntPtr handle, JniHandleOwnership transfer) { }
	}

	public class ContentResolver : Java.Lang.Object
	{
	}

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName(string className) { ClassName = className; }
		public string ClassName { get; }
	}

	public class ActivityNotFoundException : Java.Lang.RuntimeException
	{
		public ActivityNotFoundException(string message) : base(message) { }
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		Bundle extras;

		public Intent() { }
		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		public Intent(Context context, Type type) { ComponentType = type; }
		public Intent(Intent other)
		{
			Action = other.Action;
			Data = other.Data;
			ComponentType = other.ComponentType;
			if (other.extras != null)
				extras = new Bundle(other.extras);
		}

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public Type ComponentType { get; set; }
		public string Type { get; private set; }
		public Bundle Extras => extras == null ? null : new Bundle(extras);

		Bundle Values => extras ?? (extras = new Bundle());

		public Intent SetType(string type) { Type = type; return this; }
		public Intent SetAction(string action) { Action = action; return this; }
		public Intent PutExtra(string name, string value) { Values.PutString(name, value); return this; }
		public Intent PutExtra(string name, string[] value) { Values.PutStringArray(name, value); return this; }
		public Intent PutExtra(string name, int value) { Values.PutInt(name, value); return this; }
		public Intent PutExtra(string name, long value) { Values.PutLong(name, value); return this; }
		public Intent PutExtra(string name, bool value) { Values.PutBoolean(name, value); return this; }
		public Intent PutExtra(string name, double value) { Values.PutDouble(name, value); return this; }
		/// <summary>
		/// Intent extras go into ExtraIntents, not the Bundle, so Extras, PutExtras and the copy
		/// constructor do not carry them. On Android a Parcelable extra lives in the extras Bundle
		/// with the rest.
		/// </summary>
		public Intent PutExtra(string name, Intent value) { ExtraIntents[name] = value; return this; }
		public Intent PutExtras(Bundle bundle) { Values.PutAll(bundle); return this; }
		public string GetStringExtra(string name) => extras?.GetString(name);
		public string[] GetStringArrayExtra(string name) => extras?.GetStringArray(name);
		public int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt(name, defaultValue);

		public readonly Dictionary<string, Intent> ExtraIntents = new Dictionary<string, Intent>();

		public static Intent CreateChooser(Intent target, string title)
		{
			var chooser = new Intent(ActionChooser);
			chooser.PutExtra(ExtraTitle, title);
			chooser.ExtraIntents[ExtraIntent] = target;
			return chooser;
		}

		public override string ToString() => "Intent { act=" + Action + " dat=" + Data + " cmp=" + ComponentType?.Name + " }";
	}

	public class IntentFilter : Java.Lang.Object
	{
		readonly List<string> actions = new List<string>();
		public IntentFilter() { }
		public IntentFilter(string action) { actions.Add(action); }
		public bool HasAction(string action) => actions.Contains(action);
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	public interface IDialogInterface
	{
		void Dismiss();
		void Cancel();
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}

	public interface ISharedPreferences
	{
		bool GetBoolean(string key, bool defValue);
		int GetInt(string key, int defValue);
		long GetLong(string key, long defValue);
		float GetFloat(string key, float defValue);
		string GetString(string key, string defValue);
		bool Contains(string key);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutLong(string key, long value);
		ISharedPreferencesEditor PutFloat(string key, float value);
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor Remove(string key);
		ISharedPreferencesEditor Clear();
		bool Commit();
		void Apply();
	}

	/// <summary>A preferences file in the data folder: one "key\ttype\tvalue" line per entry.</summary>
	class SharedPreferences : ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
		readonly string path;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static SharedPreferences Get(string name)
		{
			lock (open) {
				if (!open.TryGetValue(name, out var prefs))
					open[name] = prefs = new SharedPreferences(Path.Combine(Host.DataDir, "shared_prefs", name + ".prefs"));
				return prefs;
			}
		}

		SharedPreferences(string path)
		{
			this.path = path;
			if (!File.Exists(path))
				return;
			foreach (var line in File.ReadAllLines(path)) {
				var parts = line.Split('\t');
				if (parts.Length < 3)
					continue;
				var text = Uri.UnescapeDataString(parts[2]);
				values[Uri.UnescapeDataString(parts[0])] = parts[1] switch {
					"b" => bool.Parse(text),
					"i" => int.Parse(text),
					"l" => long.Parse(text),
					"f" => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture),
					_ => (object)text,
				};
			}
		}

		/// <summary>
		/// A stored value of another type gives defValue here, where Android throws
		/// ClassCastException.
		/// </summary>
		T Read<T>(string key, T defValue)
		{
			lock (values)
				return values.TryGetValue(key, out var v) && v is T t ? t : defValue;
		}

		public bool GetBoolean(string key, bool defValue) => Read(key, defValue);
		public int GetInt(string key, int defValue) => Read(key, defValue);
		public long GetLong(string key, long defValue) => Read(key, defValue);
		public float GetFloat(string key, float defValue) => Read(key, defValue);
		public string GetString(string key, string defValue) => Read(key, defValue);
		public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
		public ISharedPreferencesEditor Edit() => new Editor(this);

		void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			lock (values) {
				File.WriteAllLines(path, values.Select(pair => Uri.EscapeDataString(pair.Key) + "\t" + pair.Value switch {
					bool _ => "b", int _ => "i", long _ => "l", float _ => "f", _ => "s" }
					+ "\t" + Uri.EscapeDataString(Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture))));
			}
		}

		class Editor : ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly Dictionary<string, object> changes = new Dictionary<string, object>();
			bool clear;
			public Editor(SharedPreferences prefs) { this.prefs = prefs; }
			ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
			public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
			public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
			public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
			public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
			public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
			public ISharedPreferencesEditor Remove(string key) => Put(key, null);
			public ISharedPreferencesEditor Clear() { clear = true; return this; }
			/// <summary>
			/// Writes to disk at once and returns true. An I/O failure in Save throws, where
			/// Android's Commit returns false.
			/// </summary>
			public bool Commit()
			{
				lock (prefs.values) {
					if (clear)
						prefs.values.Clear();
					foreach (var pair in changes) {
						if (pair.Value == null)
							prefs.values.Remove(pair.Key);
						else
							prefs.values[pair.Key] = pair.Value;
					}
				}
				prefs.Save();
				return true;
			}
			/// <summary>
			/// Writes synchronously, unlike Android, whose Apply updates memory at once and writes
			/// to disk in the background.
			/// </summary>
			public void Apply() => Commit();
		}
	}
}

namespace Android.Content.PM
{
	public enum Permission
	{
		Denied = -1,
		Granted = 0,
	}

	public enum ScreenOrientation
	{
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1,
	}

	public enum LaunchMode
	{
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3,
	}
}
