// Stand-in for the Android support libraries the app uses (v4 fragments, ViewPager, DrawerLayout,
// LocalBroadcastManager, ContextCompat; v7 AlertDialog; Design Snackbar), with the behaviour the
// app's screens rely on: fragment lifecycles, the pager's pages and visible hint, drawers that open
// and close, local broadcasts, dialogs and snackbars the phone shows.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
	using View = Android.Views.View;

	public class Fragment : Java.Lang.Object
	{
		internal int State;
		internal Bundle SavedState;
		internal ViewGroup Container;
		bool userVisibleHint = true;

		public FragmentActivity Activity { get; internal set; }
		public FragmentManager FragmentManager { get; internal set; }
		public bool IsAdded { get; internal set; }
		public bool IsResumed => State >= 4;
		public View View { get; internal set; }
		public Context Context => Activity;
		public Android.Content.Res.Resources Resources => Activity.Resources;
		public virtual bool UserVisibleHint { get => userVisibleHint; set => userVisibleHint = value; }

		public string GetString(int resId) => Resources.GetString(resId);
		public string GetString(int resId, params object[] args) => Resources.GetString(resId, args);
		/// <summary>
		/// The empty body ignores the flag in this stub; in the support library it decides whether
		/// the fragment's options menu items are shown, and it invalidates the menu when that
		/// changes.
		/// </summary>
		public void SetMenuVisibility(bool visible) { }
		public void StartActivity(Intent intent) => Activity.StartActivity(intent);
		public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

		public virtual void OnAttach(Context context) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnDetach() { }
		public virtual void OnSaveInstanceState(Bundle outState) { }
		public virtual void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data) { }
	}

	/// <summary>Moves fragments through their states with the activity: 1 created, 2 view made,
	/// 3 started, 4 resumed.</summary>
	public class FragmentManager : Java.Lang.Object
	{
		readonly FragmentActivity activity;
		readonly List<Fragment> added = new List<Fragment>();
		internal int State;

		internal FragmentManager(FragmentActivity activity) { this.activity = activity; }


		internal void Add(Fragment fragment, ViewGroup container)
		{
			if (added.Contains(fragment))
				return;
			added.Add(fragment);
			fragment.IsAdded = true;
			fragment.FragmentManager = this;
			fragment.Container = container;
			Move(fragment, State);
		}

		internal void Remove(Fragment fragment)
		{
			if (!added.Remove(fragment))
				return;
			Move(fragment, 0);
			fragment.IsAdded = false;
		}

		internal Bundle SaveState(Fragment fragment)
		{
			if (!fragment.IsAdded)
				return null;
			var state = new Bundle();
			fragment.OnSaveInstanceState(state);
			return state;
		}

		internal void Dispatch(int state)
		{
			State = state;
			foreach (var fragment in added.ToList())
				Move(fragment, state);
		}

		void Move(Fragment f, int target)
		{
			while (f.State < target) {
				switch (f.State) {
				case 0:
					f.Activity = activity;
					f.OnAttach(activity);
					f.OnCreate(f.SavedState);
					break;
				case 1:
					var view = f.OnCreateView(activity.LayoutInflater, f.Container, f.SavedState);
					f.View = view;
					if (view != null) {
						f.Container?.AddView(view);
						f.OnViewCreated(view, f.SavedState);
					}
					f.OnActivityCreated(f.SavedState);
					break;
				case 2:
					f.OnStart();
					break;
				case 3:
					f.OnResume();
					break;
				}
				f.State++;
			}
			while (f.State > target) {
				switch (f.State) {
				case 4:
					f.OnPause();
					break;
				case 3:
					f.OnStop();
					break;
				case 2:
					f.OnDestroyView();
					if (f.View != null)
						f.Container?.RemoveView(f.View);
					f.View = null;
					break;
				case 1:
					f.OnDestroy();
					f.OnDetach();
					break;
				}
				f.State--;
			}
		}
	}

	public class FragmentActivity : Android.App.Activity
	{
		FragmentManager fragments;
		public FragmentManager SupportFragmentManager => fragments ?? (fragments = new FragmentManager(this));

		internal override void OnLifecycle(int state) => SupportFragmentManager.Dispatch(state);
	}

	public static class NavUtils
	{
		/// <summary>Goes up to the activity's declared parent, clearing what is above it.</summary>
		public static void NavigateUpFromSameTask(Android.App.Activity activity)
		{
			var parent = activity.GetType().GetCustomAttributes(typeof(ActivityAttribute), true).OfType<ActivityAttribute>().FirstOrDefault()?.ParentActivity;
			if (parent == null) {
				activity.Finish();
				return;
			}
			Host.NavigateUp(activity, parent);
		}
	}

	public class TaskStackBuilder : Java.Lang.Object
	{
	}

	public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
	{
		readonly FragmentManager manager;
		readonly List<Fragment> fragments = new List<Fragment>();
		readonly List<Bundle> saved = new List<Bundle>();
		Fragment primary;

		protected FragmentStatePagerAdapter(FragmentManager fm) { manager = fm; }

		public abstract Fragment GetItem(int position);

		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			if (fragments.Count > position && fragments[position] != null)
				return fragments[position];
			var fragment = GetItem(position);
			if (saved.Count > position && saved[position] != null)
				fragment.SavedState = saved[position];
			while (fragments.Count <= position)
				fragments.Add(null);
			fragment.SetMenuVisibility(false);
			fragment.UserVisibleHint = false;
			fragments[position] = fragment;
			Pending.Add(() => manager.Add(fragment, container));
			return fragment;
		}

		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object item)
		{
			var fragment = (Fragment)item;
			while (saved.Count <= position)
				saved.Add(null);
			saved[position] = manager.SaveState(fragment);
			fragments[position] = null;
			Pending.Add(() => manager.Remove(fragment));
		}

		public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object item)
		{
			var fragment = item as Fragment;
			if (fragment == primary)
				return;
			if (primary != null) {
				primary.SetMenuVisibility(false);
				primary.UserVisibleHint = false;
			}
			if (fragment != null) {
				fragment.SetMenuVisibility(true);
				fragment.UserVisibleHint = true;
			}
			primary = fragment;
		}

		readonly List<Action> Pending = new List<Action>();

		public override void FinishUpdate(ViewGroup container)
		{
			var work = Pending.ToList();
			Pending.Clear();
			foreach (var action in work)
				action();
		}

		internal override View ViewOf(Java.Lang.Object item) => (item as Fragment)?.View;
	}
}

namespace Android.Support.V4.View
{
	using View = Android.Views.View;


	public abstract class PagerAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }
		public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;
		public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object item) { }
		public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object item) { }
		public virtual void StartUpdate(ViewGroup container) { }
		public virtual void FinishUpdate(ViewGroup container) { }
		/// <summary>
		/// This does nothing in this stub; in the support library it makes the attached ViewPager
		/// ask the adapter again for its count and item positions, so a changed data set is not
		/// picked up here.
		/// </summary>
		public virtual void NotifyDataSetChanged() { }
		internal virtual View ViewOf(Java.Lang.Object item) => item as View;
	}

	/// <summary>Keeps the current page and one on each side; only the current page is on screen.</summary>
	public class ViewPager : ViewGroup
	{
		PagerAdapter adapter;
		int current;
		bool populated;
		readonly Dictionary<int, Java.Lang.Object> items = new Dictionary<int, Java.Lang.Object>();

		public ViewPager(Context context) : base(context) { }
		public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<PageSelectedEventArgs> PageSelected;
		/// <summary>
		/// Unlike the support library, which treats any limit below 1 as 1, this stub stores the
		/// value as given, so a limit of 0 keeps only the current page.
		/// </summary>
		public int OffscreenPageLimit { get; set; } = 1;

		public PagerAdapter Adapter
		{
			get => adapter;
			set {
				adapter = value;
				populated = false;
				// The first layout, after the activity is on screen, fills the pager.
				Host.Post(() => { if (!populated && adapter == value) Populate(current); });
			}
		}

		public int CurrentItem { get => current; set => SetCurrentItem(value, true); }

		/// <summary>
		/// The smoothScroll argument is ignored here: the page switches at once with no animation.
		/// </summary>
		public virtual void SetCurrentItem(int item, bool smoothScroll)
		{
			if (adapter == null)
				return;
			// The support library returns early when the adapter has no pages. Here a count of 0
			// clamps the item to 0, which Populate then asks the adapter to instantiate.
			item = Math.Max(0, Math.Min(adapter.Count - 1, item));
			var changed = item != current;
			current = item;
			if (!populated) {
				if (changed)
					PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
				return;
			}
			Populate(item);
			if (changed)
				PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
		}

		void Populate(int item)
		{
			populated = true;
			adapter.StartUpdate(this);
			var low = Math.Max(0, item - OffscreenPageLimit);
			var high = Math.Min(adapter.Count - 1, item + OffscreenPageLimit);
			if (!items.ContainsKey(item))
				items[item] = adapter.InstantiateItem(this, item);
			for (int i = low; i <= high; i++)
				if (!items.ContainsKey(i))
					items[i] = adapter.InstantiateItem(this, i);
			foreach (var position in items.Keys.Where(p => p < low || p > high).ToList()) {
				adapter.DestroyItem(this, position, items[position]);
				items.Remove(position);
			}
			adapter.SetPrimaryItem(this, item, items[item]);
			adapter.FinishUpdate(this);
		}

		public override IEnumerable<View> VisibleChildren
		{
			get {
				if (adapter == null || !items.TryGetValue(current, out var item))
					return Enumerable.Empty<View>();
				var view = adapter.ViewOf(item);
				return view == null ? Enumerable.Empty<View>() : new[] { view };
			}
		}

		public class PageSelectedEventArgs : EventArgs
		{
			public PageSelectedEventArgs(int position) { Position = position; }
			public int Position { get; }
		}
	}
}

namespace Android.Support.V4.Widget
{
	using View = Android.Views.View;

	/// <summary>Children with a layout gravity are drawers: hidden until opened.</summary>
	public class DrawerLayout : ViewGroup
	{
		readonly HashSet<View> open = new HashSet<View>();
		public DrawerLayout(Context context) : base(context) { }
		public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		static bool IsDrawer(View view) => view.LayoutParameters is LayoutParams p && p.Gravity != GravityFlags.NoGravity;

		public override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height, GravityFlags gravity) => new LayoutParams(width, height) { Gravity = gravity };

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public GravityFlags Gravity { get; set; }
		}

		public void OpenDrawer(View drawer) => open.Add(drawer);
		public void CloseDrawer(View drawer) => open.Remove(drawer);
		public void CloseDrawers() => open.Clear();

		public bool IsDrawerOpen(View drawer) => open.Contains(drawer);
		/// <summary>
		/// Drawing the scrim and the drawer shadow is not done in this stub, so both setters ignore
		/// their arguments.
		/// </summary>
		public void SetScrimColor(int color) { }
		public void SetDrawerShadow(Android.Graphics.Drawables.Drawable shadow, int gravity) { }

		public override IEnumerable<View> VisibleChildren => Children.Where(c => !IsDrawer(c) || open.Contains(c));
	}
}

namespace Android.Support.V4.Content
{
	public static class ContextCompat
	{
		public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
	}

	/// <summary>Broadcasts inside the app, delivered on the UI thread.</summary>
	public class LocalBroadcastManager : Java.Lang.Object
	{
		static readonly LocalBroadcastManager instance = new LocalBroadcastManager();
		readonly List<(BroadcastReceiver receiver, IntentFilter filter)> receivers = new List<(BroadcastReceiver, IntentFilter)>();

		public static LocalBroadcastManager GetInstance(Context context) => instance;

		public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (receivers)
				receivers.Add((receiver, filter));
		}

		public void UnregisterReceiver(BroadcastReceiver receiver)
		{
			lock (receivers)
				receivers.RemoveAll(r => r.receiver == receiver);
		}

		public bool SendBroadcast(Intent intent)
		{
			List<BroadcastReceiver> matching;
			lock (receivers)
				matching = receivers.Where(r => r.filter.HasAction(intent.Action)).Select(r => r.receiver).ToList();
			foreach (var receiver in matching)
				Host.Post(() => receiver.OnReceive(Host.Application, intent));
			return matching.Count > 0;
		}
	}
}

namespace Android.Support.V4.Content.Res
{
	/// <summary>Keeps the namespace the app imports; nothing of it is used.</summary>
	internal static class Namespace { }
}

namespace Android.Support.V7.App
{
	using View = Android.Views.View;

	public class AlertDialog : Android.App.AlertDialog
	{
		public AlertDialog(Context context) : base(context) { }

		public new class Builder : Android.App.AlertDialog.Builder
		{
			public Builder(Context context) : base(context) { }
			protected override Android.App.AlertDialog Make(Context context) => new AlertDialog(context);
			public new AlertDialog Create() => (AlertDialog)base.Create();
			public new AlertDialog Show() => (AlertDialog)base.Show();
			public new Builder SetTitle(int resId) { base.SetTitle(resId); return this; }
			public new Builder SetTitle(string title) { base.SetTitle(title); return this; }
			public new Builder SetMessage(int resId) { base.SetMessage(resId); return this; }
			public new Builder SetMessage(string message) { base.SetMessage(message); return this; }
			public new Builder SetCancelable(bool cancelable) { base.SetCancelable(cancelable); return this; }
			public new Builder SetView(View view) { base.SetView(view); return this; }
			public new Builder SetPositiveButton(int resId, EventHandler<DialogClickEventArgs> handler) { base.SetPositiveButton(resId, handler); return this; }
			public new Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { base.SetPositiveButton(text, handler); return this; }
			public new Builder SetNegativeButton(int resId, EventHandler<DialogClickEventArgs> handler) { base.SetNegativeButton(resId, handler); return this; }
			public new Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { base.SetNegativeButton(text, handler); return this; }
			public new Builder SetNeutralButton(int resId, EventHandler<DialogClickEventArgs> handler) { base.SetNeutralButton(resId, handler); return this; }
			public new Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { base.SetNeutralButton(text, handler); return this; }
			public new Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) { base.SetSingleChoiceItems(items, checkedItem, handler); return this; }
			public new Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { base.SetItems(items, handler); return this; }
		}
	}
}

namespace Android.Support.Design.Widget
{
	using View = Android.Views.View;

	public class BaseTransientBottomBar : Java.Lang.Object
	{
		public const int LengthIndefinite = -2;
		public const int LengthShort = -1;
		public const int LengthLong = 0;
	}

	/// <summary>A bar with a text and one action; the phone prints it and takes its button.</summary>
	public class Snackbar : BaseTransientBottomBar
	{
		Snackbar(string text) { Text = text; }
		public string Text { get; }
		public string ActionText { get; private set; }
		Action<View> action;
		View anchor;

		/// <summary>
		/// The duration is ignored in this stub, so a bar stays shown until Dismiss or Click. The
		/// support library hides LengthShort and LengthLong bars by itself after a timeout.
		/// </summary>
		public static Snackbar Make(View view, string text, int duration) => new Snackbar(text) { anchor = view };
		public static Snackbar Make(View view, int resId, int duration) => Make(view, view.Context.GetString(resId), duration);

		public Snackbar SetAction(string text, Action<View> listener) { ActionText = text; action = listener; return this; }
		public Snackbar SetAction(int resId, Action<View> listener) => SetAction(anchor.Context.GetString(resId), listener);

		public void Show()
		{
			lock (Host.Snackbars)
				Host.Snackbars.Add(this);
		}

		public void Dismiss()
		{
			lock (Host.Snackbars)
				Host.Snackbars.Remove(this);
		}

		public bool IsShown { get { lock (Host.Snackbars) return Host.Snackbars.Contains(this); } }

		/// <summary>The user taps the action.</summary>
		public void Click()
		{
			action?.Invoke(anchor);
			Dismiss();
		}
	}
}
