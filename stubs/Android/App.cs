// Stand-in for Android.App: Activity and Application with the lifecycles the host drives, and the
// dialogs (AlertDialog, ProgressDialog) that the phone shows on its printout.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	/// <summary>
	/// Imitates Android.App for the host: internal Perform methods step activities through the
	/// lifecycle and report each step to OnLifecycle for fragments. Finishing and permission
	/// answers are posted back to the host, and dialogs sit in the host's shared dialog list while
	/// shown and expose their text, buttons and items for the phone to print.
	/// </summary>
	public enum Result
	{
		Canceled = 0,
		FirstUser = 1,
		Ok = -1,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
		public Content.PM.LaunchMode LaunchMode { get; set; }
		public Type ParentActivity { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ApplicationAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
	}

	public class Application : ContextWrapper
	{
		public static Context Context => Host.Application;
		public Application() { }
		public Application(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
		public virtual void OnCreate() { }
	}

	public class Activity : ContextThemeWrapper
	{
		Window window;
		bool created;

		public Intent Intent { get; set; }
		public bool IsFinishing { get; private set; }
		public bool IsDestroyed { get; private set; }
		public bool IsResumed { get; private set; }
		public bool IsStarted { get; private set; }
		public bool IsTaskRoot => Host.Stack.FirstOrDefault() == this;
		public string LocalClassName => GetType().Name;
		public Activity Parent => null;
		public Application Application => Host.Application;
		public Window Window => window ?? (window = new Window(this));
		public virtual WindowManagerImpl WindowManager { get; } = new WindowManagerImpl();
		public FragmentManager FragmentManager { get; } = new FragmentManager();
		public override LayoutInflater LayoutInflater => new LayoutInflater(this);

		internal Activity Caller { get; private set; }
		internal int RequestCode { get; private set; } = -1;
		internal Result ResultCode { get; private set; } = Result.Canceled;
		internal Intent ResultData { get; private set; }
		internal bool NoHistory => GetType().GetCustomAttributes(typeof(ActivityAttribute), true).OfType<ActivityAttribute>().Any(a => a.NoHistory);

		internal void Attach(Intent intent, Activity caller, int requestCode)
		{
			Intent = intent;
			Caller = caller;
			RequestCode = requestCode;
		}

		internal void MarkFinishing() => IsFinishing = true;

		/// <summary>Called after each lifecycle step with the state fragments follow: 1 created,
		/// 3 started, 4 resumed, 2 stopped, 0 destroyed.</summary>
		internal virtual void OnLifecycle(int state) { }

		/// <summary>
		/// OnCreate always gets null here, and the bundle given to OnSaveInstanceState in
		/// PerformStop is never handed back, unlike Android, which gives a recreated activity its
		/// saved state.
		/// </summary>
		internal void PerformCreate()
		{
			OnCreate(null);
			created = true;
			OnLifecycle(1);
			if (IsFinishing)
				return;
			OnStart();
			IsStarted = true;
			OnLifecycle(3);
			OnPostCreate(null);
		}

		internal void PerformResume()
		{
			if (IsResumed || IsFinishing)
				return;
			IsResumed = true;
			OnResume();
			OnPostResume();
			OnLifecycle(4);
		}

		internal void PerformPause()
		{
			if (!IsResumed)
				return;
			IsResumed = false;
			OnLifecycle(3);
			OnPause();
		}

		internal void PerformStop()
		{
			if (!IsStarted)
				return;
			if (!IsFinishing)
				OnSaveInstanceState(new Bundle());
			IsStarted = false;
			OnLifecycle(2);
			OnStop();
		}

		internal void PerformRestart()
		{
			if (!IsStarted) {
				OnRestart();
				OnStart();
				IsStarted = true;
				OnLifecycle(3);
			}
			PerformResume();
		}

		internal void PerformDestroy()
		{
			if (IsDestroyed || !created)
				return;
			IsDestroyed = true;
			foreach (var dialog in Host.Dialogs.Where(d => d.Owner == this).ToList())
				dialog.Dismiss();
			OnLifecycle(0);
			OnDestroy();
		}

		internal void PerformNewIntent(Intent intent)
		{
			OnNewIntent(intent);
		}

		internal void PerformActivityResult(int requestCode, Result resultCode, Intent data)
		{
			OnActivityResult(requestCode, resultCode, data);
		}

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnPostCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPostResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnNewIntent(Intent intent) { Intent = intent; }
		protected virtual void OnSaveInstanceState(Bundle outState) { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Content.PM.Permission[] grantResults) { }
		public virtual void OnBackPressed() => Finish();
		public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

		/// <summary>
		/// Always true and the feature is ignored here, unlike Android, which throws once content
		/// has been added and otherwise reports whether the feature is supported.
		/// </summary>
		public bool RequestWindowFeature(WindowFeatures feature) => true;

		public virtual void SetContentView(int layoutResId) => SetContentView(LayoutInflater.Inflate(layoutResId, null));

		public virtual void SetContentView(View view)
		{
			Window.SetContent(view);
		}

		public View FindViewById(int id) => Window.DecorView.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

		public void RunOnUiThread(Action action)
		{
			if (Host.IsUiThread)
				action();
			else
				Host.Post(action);
		}

		public virtual void Finish()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			Host.Post(() => Host.Finish(this));
		}

		public void SetResult(Result resultCode) => SetResult(resultCode, null);

		public void SetResult(Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
		}

		public void StartActivityForResult(Intent intent, int requestCode) => Host.StartActivity(this, intent, requestCode);
		public void StartActivityForResult(Type type, int requestCode) => StartActivityForResult(new Intent(this, type), requestCode);

		/// <summary>
		/// Answers straight from Host.CheckPermission with no prompt, unlike Android, which shows
		/// the user a system dialog for permissions not yet granted.
		/// </summary>
		public void RequestPermissions(string[] permissions, int requestCode)
		{
			var results = permissions.Select(Host.CheckPermission).ToArray();
			Host.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
		}

		public bool ShouldShowRequestPermissionRationale(string permission) => false;

		/// <summary>Finishes this activity and the ones below it in the task.</summary>
		public void FinishAffinity()
		{
			foreach (var activity in Host.Stack.Take(Host.Stack.IndexOf(this) + 1).Reverse().ToList())
				activity.Finish();
		}

		/// <summary>The whole task goes to the background, as with the home button.</summary>
		public bool MoveTaskToBack(bool nonRoot)
		{
			// nonRoot is ignored and true is always returned, unlike Android, which with nonRoot
			// false moves the task only when called from its root activity and otherwise returns
			// false.
			Host.Post(Host.Home);
			return true;
		}

		public ISharedPreferences GetPreferences(FileCreationMode mode) => GetSharedPreferences(LocalClassName, mode);
	}

	public class Fragment : Java.Lang.Object
	{
		public Activity Activity { get; internal set; }
		public View View { get; internal set; }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
	}

	/// <summary>The fragments an activity's layout declares with &lt;fragment&gt; tags.</summary>
	public class FragmentManager : Java.Lang.Object
	{
		readonly Dictionary<int, Fragment> byId = new Dictionary<int, Fragment>();
		internal void Add(int id, Fragment fragment) => byId[id] = fragment;
		public Fragment FindFragmentById(int id) => byId.TryGetValue(id, out var f) ? f : null;
		public T FindFragmentById<T>(int id) where T : Fragment => FindFragmentById(id) as T;
	}

	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		public Dialog(Context context) { Context = context; Owner = context as Activity; }
		public Context Context { get; }
		internal Activity Owner { get; }
		public bool IsShowing { get; private set; }
		public bool Cancelable { get; private set; } = true;
		public event EventHandler ShowEvent;
		public event EventHandler DismissEvent;
		public event EventHandler CancelEvent;
		/// <summary>
		/// Gives the owner activity's window, or null when the context is not an activity, unlike
		/// Android, where each dialog has its own window.
		/// </summary>
		public Window Window => Owner?.Window;

		public virtual string Title { get; protected set; }
		public virtual string Message { get; protected set; }

		public void SetTitle(string title) => Title = title;
		public void SetTitle(int resId) => Title = Context.GetString(resId);
		public void SetMessage(string message) => Message = message;
		public void SetCancelable(bool flag) => Cancelable = flag;
		/// <summary>
		/// Does nothing here, unlike Android, where a touch outside the dialog then cancels it.
		/// </summary>
		public void SetCanceledOnTouchOutside(bool cancel) { }

		public virtual void Show()
		{
			if (Owner != null && (Owner.IsDestroyed || Owner.IsFinishing))
				throw new Android.Views.WindowManagerBadTokenException("Unable to add window -- activity is not running");
			if (IsShowing)
				return;
			IsShowing = true;
			lock (Host.Dialogs)
				Host.Dialogs.Add(this);
			ShowEvent?.Invoke(this, EventArgs.Empty);
		}

		public virtual void Dismiss()
		{
			if (!IsShowing)
				return;
			IsShowing = false;
			lock (Host.Dialogs)
				Host.Dialogs.Remove(this);
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}

		public virtual void Cancel()
		{
			CancelEvent?.Invoke(this, EventArgs.Empty);
			Dismiss();
		}

		/// <summary>
		/// Dismisses here, so the dialog leaves the shown list and DismissEvent fires, unlike
		/// Android, where hide keeps the dialog for a later show without dismissing it.
		/// </summary>
		public void Hide() => Dismiss();

		/// <summary>Button labels in the order the phone prints them, with what each does.</summary>
		public virtual IList<(string label, Action click)> Buttons => new List<(string, Action)>();
		/// <summary>The items of a dialog with a list, with what choosing each does.</summary>
		public virtual IList<(string label, Action choose)> Items => new List<(string, Action)>();
		/// <summary>A text field the dialog holds, if any.</summary>
		public virtual View CustomView => null;
	}

	public class AlertDialog : Dialog
	{
		internal readonly List<(string label, EventHandler<DialogClickEventArgs> handler, int which)> ButtonList = new List<(string, EventHandler<DialogClickEventArgs>, int)>();
		internal string[] ItemList;
		internal int CheckedItem = -1;
		internal bool SingleChoice;
		internal EventHandler<DialogClickEventArgs> ItemHandler;
		internal View View;

		public AlertDialog(Context context) : base(context) { }

		public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(-1, text, handler);

		void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
		{
			ButtonList.RemoveAll(b => b.which == which);
			ButtonList.Add((text, handler, which));
		}

		/// <summary>Positive, negative, neutral: the order the phone prints them in.</summary>
		public override IList<(string label, Action click)> Buttons => ButtonList.OrderBy(b => b.which == -1 ? 0 : b.which == -2 ? 1 : 2)
			.Select(b => (b.label, (Action)(() => {
				b.handler?.Invoke(this, new DialogClickEventArgs(b.which));
				Dismiss();
			}))).ToList();

		public override IList<(string label, Action choose)> Items => (ItemList ?? new string[0]).Select((label, i) => (
			(SingleChoice ? (i == CheckedItem ? "(x) " : "( ) ") : "") + label, (Action)(() => {
				CheckedItem = i;
				ItemHandler?.Invoke(this, new DialogClickEventArgs(i));
				if (!SingleChoice)
					Dismiss();
			}))).ToList();

		public override View CustomView => View;

		public class Builder : Java.Lang.Object
		{
			readonly Context context;
			string title, message;
			bool cancelable = true;
			View view;
			string[] items;
			int checkedItem = -1;
			bool singleChoice;
			EventHandler<DialogClickEventArgs> itemHandler;
			readonly List<(int which, string label, EventHandler<DialogClickEventArgs> handler)> buttons = new List<(int, string, EventHandler<DialogClickEventArgs>)>();

			public Builder(Context context) { this.context = context; }
			public Context Context => context;

			protected virtual AlertDialog Make(Context context) => new AlertDialog(context);

			public Builder SetTitle(int resId) { title = context.GetString(resId); return this; }
			public Builder SetTitle(string title) { this.title = title; return this; }
			public Builder SetMessage(int resId) { message = context.GetString(resId); return this; }
			public Builder SetMessage(string message) { this.message = message; return this; }
			public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
			public Builder SetView(View view) { this.view = view; return this; }
			Builder Button(int which, string label, EventHandler<DialogClickEventArgs> handler) { buttons.RemoveAll(b => b.which == which); buttons.Add((which, label, handler)); return this; }
			public Builder SetPositiveButton(int resId, EventHandler<DialogClickEventArgs> handler) => Button(-1, context.GetString(resId), handler);
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-1, text, handler);
			public Builder SetNegativeButton(int resId, EventHandler<DialogClickEventArgs> handler) => Button(-2, context.GetString(resId), handler);
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-2, text, handler);
			public Builder SetNeutralButton(int resId, EventHandler<DialogClickEventArgs> handler) => Button(-3, context.GetString(resId), handler);
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-3, text, handler);
			public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) { this.items = items; this.checkedItem = checkedItem; singleChoice = true; itemHandler = handler; return this; }
			public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { this.items = items; singleChoice = false; itemHandler = handler; return this; }

			public AlertDialog Create()
			{
				var dialog = Make(context);
				dialog.Title = title;
				dialog.Message = message;
				dialog.SetCancelable(cancelable);
				dialog.View = view;
				dialog.ItemList = items;
				dialog.CheckedItem = checkedItem;
				dialog.SingleChoice = singleChoice;
				dialog.ItemHandler = itemHandler;
				foreach (var b in buttons)
					dialog.ButtonList.Add((b.label, b.handler, b.which));
				return dialog;
			}

			public AlertDialog Show()
			{
				var dialog = Create();
				dialog.Show();
				return dialog;
			}
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context context) : base(context) { }

		public bool Indeterminate { get; set; }
		public int Progress { get; set; }
		public int Max { get; set; } = 100;

		public void SetMessage(Java.Lang.ICharSequence message) => SetMessage(message?.ToString());

		public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable, EventHandler cancelListener)
		{
			var dialog = new ProgressDialog(context);
			dialog.SetTitle(title);
			dialog.SetMessage(message);
			dialog.Indeterminate = indeterminate;
			dialog.SetCancelable(cancelable);
			if (cancelListener != null)
				dialog.CancelEvent += cancelListener;
			dialog.Show();
			return dialog;
		}

		public static ProgressDialog Show(Context context, string title, string message) => Show(context, title, message, false, false, null);
	}
}
