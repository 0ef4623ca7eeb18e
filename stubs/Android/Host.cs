// Stand-in for the Android system around the app: the UI thread, the activity stack and its
// lifecycles, dialogs, toasts and the intents that leave the app. The phone (stubs/Phone) drives it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;

namespace Android.Runtime
{
	public static class Host
	{
		static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		static Thread uiThread;
		static int busy;

		public static Assembly AppAssembly { get; private set; }
		public static Application Application { get; private set; }
		public static string DataDir { get; set; } = ".";
		public static string ResourceDir { get; set; } = "Resources";

		/// <summary>The activity stack, bottom first.</summary>
		public static readonly List<Activity> Stack = new List<Activity>();
		public static readonly List<Dialog> Dialogs = new List<Dialog>();
		public static readonly List<Android.Support.Design.Widget.Snackbar> Snackbars = new List<Android.Support.Design.Widget.Snackbar>();
		/// <summary>Toasts, opened intents and other one-off notices since the last printout.</summary>
		public static readonly List<string> Notices = new List<string>();
		public static bool InBackground { get; private set; }

		/// <summary>Answers an intent no activity of the app handles (a system screen); the phone sets it.</summary>
		public static Func<Activity, Intent, int, bool> SystemIntent;

		public static Activity Top => Stack.Count > 0 ? Stack[Stack.Count - 1] : null;
		public static bool IsUiThread => Thread.CurrentThread == uiThread;

		public static void Notice(string text)
		{
			lock (Notices)
				Notices.Add(text);
		}

		public static void Post(Action action)
		{
			queue.Add(action);
		}

		public static void PostDelayed(Action action, long delayMillis)
		{
			Timer timer = null;
			timer = new Timer(_ => { timer.Dispose(); Post(action); }, null, delayMillis, Timeout.Infinite);
		}

		/// <summary>Runs the action on the UI thread and waits for it.</summary>
		public static void Invoke(Action action)
		{
			if (IsUiThread) {
				action();
				return;
			}
			System.Exception error = null;
			using (var done = new ManualResetEventSlim()) {
				Post(() => {
					try { action(); } catch (System.Exception e) { error = e; } finally { done.Set(); }
				});
				done.Wait();
			}
			if (error != null)
				throw new TargetInvocationException(error);
		}

		static int work;

		/// <summary>Work in flight off the UI thread (a Bluetooth operation) that the phone waits for.</summary>
		public static void BeginWork() => Interlocked.Increment(ref work);
		public static void EndWork() => Interlocked.Decrement(ref work);

		/// <summary>Waits until the UI thread and the Bluetooth threads have had nothing to do at
		/// every look over quietMillis (frames of an animation come and go between looks).</summary>
		public static void WaitIdle(int quietMillis = 400, int maxMillis = 10000)
		{
			var start = Environment.TickCount64;
			var quiet = 0;
			while (Environment.TickCount64 - start < maxMillis && quiet < quietMillis) {
				Thread.Sleep(20);
				var idle = queue.Count == 0 && Volatile.Read(ref busy) == 0 && Volatile.Read(ref work) == 0;
				quiet = idle ? quiet + 20 : 0;
			}
		}

		/// <summary>Starts the UI thread, makes the app's Application class and starts its launcher activity.</summary>
		public static void Start(Assembly app)
		{
			AppAssembly = app;
			uiThread = new Thread(Loop) { IsBackground = true, Name = "main" };
			uiThread.Start();
			Invoke(() => {
				var appType = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
				Application = appType != null
					? (Application)Activator.CreateInstance(appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
					: new Application();
				Application.OnCreate();
				var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
				Launch(null, launcher, new Intent(Application, launcher), -1);
			});
		}

		static void Loop()
		{
			foreach (var action in queue.GetConsumingEnumerable()) {
				Interlocked.Exchange(ref busy, 1);
				try {
					action();
				} catch (System.Exception e) {
					Console.WriteLine("UI thread: uncaught " + e);
					Notice("error on the UI thread: " + e.GetType().Name + ": " + e.Message);
				} finally {
					Interlocked.Exchange(ref busy, 0);
				}
			}
		}

		static System.Xml.Linq.XElement Manifest => System.Xml.Linq.XDocument.Load(System.IO.Path.Combine(ResourceDir, "..", "Properties", "AndroidManifest.xml")).Root;

		/// <summary>The app's package, as its manifest names it.</summary>
		public static string PackageName => (string)Manifest.Attribute("package");

		/// <summary>Permissions the manifest declares are granted when asked; others are denied.</summary>
		public static Content.PM.Permission CheckPermission(string permission)
		{
			var declared = Manifest.Elements("uses-permission")
				.Select(e => (string)e.Attribute(System.Xml.Linq.XName.Get("name", "http://schemas.android.com/apk/res/android")));
			return declared.Contains(permission) ? Content.PM.Permission.Granted : Content.PM.Permission.Denied;
		}

		static readonly Dictionary<string, object> services = new Dictionary<string, object>();

		/// <summary>The system services by name, made when first asked for.</summary>
		public static object SystemService(string name, Context context)
		{
			lock (services) {
				if (!services.TryGetValue(name, out var service)) {
					service = name switch {
						Context.BluetoothService => Android.Bluetooth.BluetoothManager.Instance,
						Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
						Context.ConnectivityService => new Android.Net.ConnectivityManager(),
						_ => null,
					};
					if (service != null)
						services[name] = service;
				}
				return service;
			}
		}

		/// <summary>Services are started by name only; none of the app's runs here.</summary>
		public static ComponentName StartService(Context context, Intent service)
		{
			return service.ComponentType == null ? null : new ComponentName(service.ComponentType.FullName);
		}

		public static void StartActivity(Context from, Intent intent, int requestCode)
		{
			var caller = from as Activity;
			if (intent.ComponentType == null) {
				if (SystemIntent == null || !SystemIntent(caller, intent, requestCode))
					throw new ActivityNotFoundException("No activity found to handle " + intent);
				return;
			}
			Post(() => Launch(caller, intent.ComponentType, intent, requestCode));
		}

		static void Launch(Activity caller, Type type, Intent intent, int requestCode)
		{
			var attribute = type.GetCustomAttribute<ActivityAttribute>();
			var single = attribute != null && (attribute.LaunchMode == Content.PM.LaunchMode.SingleTask || attribute.LaunchMode == Content.PM.LaunchMode.SingleInstance);
			var existing = single ? Stack.FirstOrDefault(a => a.GetType() == type && !a.IsFinishing) : null;
			var previous = Top;
			if (previous != null && previous.IsResumed)
				previous.PerformPause();
			if (existing != null) {
				ClearTop(existing, intent);
				return;
			}
			var activity = (Activity)Activator.CreateInstance(type);
			activity.Attach(intent, caller, requestCode);
			Stack.Add(activity);
			activity.PerformCreate();
			if (activity.IsFinishing)
				return;
			activity.PerformResume();
			if (previous != null && Stack.Contains(previous)) {
				previous.PerformStop();
				if (previous.NoHistory)
					Destroy(previous);
			}
		}

		/// <summary>Posted by Activity.Finish: removes it, hands its result to its caller and resumes the one below.</summary>
		public static void Finish(Activity activity)
		{
			if (!Stack.Contains(activity))
				return;
			var wasTop = activity == Top;
			if (activity.IsResumed)
				activity.PerformPause();
			Stack.Remove(activity);
			if (activity.RequestCode >= 0 && activity.Caller != null && Stack.Contains(activity.Caller))
				activity.Caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
			if (wasTop && Top != null && !InBackground)
				Top.PerformRestart();
			activity.PerformStop();
			activity.PerformDestroy();
		}

		/// <summary>Up navigation: back to the parent's instance, clearing what is above it, or a new one.</summary>
		public static void NavigateUp(Activity activity, Type parent)
		{
			Post(() => {
				var existing = Stack.LastOrDefault(a => a.GetType() == parent && !a.IsFinishing);
				if (existing == null) {
					activity.Finish();
					Launch(null, parent, new Intent(activity, parent), -1);
					return;
				}
				if (Top != null && Top.IsResumed)
					Top.PerformPause();
				ClearTop(existing, null);
			});
		}

		/// <summary>Destroys the activities above an existing one and brings it back, with the new
		/// intent if there is one.</summary>
		static void ClearTop(Activity existing, Intent intent)
		{
			foreach (var above in Stack.Skip(Stack.IndexOf(existing) + 1).Reverse().ToList())
				Destroy(above);
			if (intent != null)
				existing.PerformNewIntent(intent);
			existing.PerformRestart();
		}

		static void Destroy(Activity activity)
		{
			activity.MarkFinishing();
			Stack.Remove(activity);
			if (activity.RequestCode >= 0 && activity.Caller != null && Stack.Contains(activity.Caller))
				activity.Caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
			activity.PerformStop();
			activity.PerformDestroy();
		}

		/// <summary>A system screen opens over the activity: it pauses.</summary>
		public static void PauseForSystemScreen(Activity caller)
		{
			if (caller.IsResumed)
				caller.PerformPause();
		}

		/// <summary>Delivers a system screen's answer to the activity that asked, as OnActivityResult.</summary>
		public static void DeliverResult(Activity caller, int requestCode, Result result, Intent data)
		{
			Post(() => {
				if (!Stack.Contains(caller))
					return;
				if (caller.IsResumed)
					caller.PerformPause();
				caller.PerformActivityResult(requestCode, result, data);
				if (caller == Top && !InBackground)
					caller.PerformResume();
			});
		}

		public static void Back()
		{
			var dialog = Dialogs.LastOrDefault();
			if (dialog != null) {
				if (dialog.Cancelable)
					dialog.Cancel();
				return;
			}
			// The key goes to the activity first; unless it takes it, back is pressed.
			if (Top != null && !Top.OnKeyDown(Android.Views.Keycode.Back, new Android.Views.KeyEvent()))
				Top.OnBackPressed();
		}

		public static void Home()
		{
			if (InBackground || Top == null)
				return;
			InBackground = true;
			Top.PerformPause();
			Top.PerformStop();
		}

		public static void Open()
		{
			if (!InBackground)
				return;
			InBackground = false;
			Top?.PerformRestart();
		}
	}
}
