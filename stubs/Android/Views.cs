// Stand-in for Android.Views: the view tree the app builds or inflates from its layout files, the
// window that holds it, and the input method manager. Views keep their state; the phone prints it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	/// <summary>
	/// Views, windows, layout inflation and the input method manager are kept here as plain
	/// objects. A view tree records parents, children, ids, visibility and listeners.
	/// LayoutInflater builds that tree from layout XML files read from disk. Window holds a decor
	/// frame whose content frame receives the activity's view.
	/// </summary>
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
	public enum WindowFeatures { NoTitle = 1, ActionBar = 8 }
	[Flags] public enum WindowManagerFlags { KeepScreenOn = 128, TranslucentStatus = 67108864, DrawsSystemBarBackgrounds = int.MinValue }
	[Flags] public enum GravityFlags { NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, Center = 17, Start = 8388611, End = 8388613 }
	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
	public enum Keycode { Back = 4, Enter = 66 }
	public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = int.MinValue }

	public class WindowManagerBadTokenException : Java.Lang.RuntimeException
	{
		public WindowManagerBadTokenException(string message) : base(message) { }
	}

	public class MotionEvent : Java.Lang.Object
	{
		public MotionEvent(MotionEventActions action) { Action = action; }
		public MotionEventActions Action { get; }
	}

	public class KeyEvent : Java.Lang.Object
	{
	}

	public class ContextThemeWrapper : ContextWrapper
	{
	}

	public class Display : Java.Lang.Object
	{
		public void GetMetrics(DisplayMetrics metrics) { }
		/// <summary>
		/// GetSize, Width and Height always report 1080 by 1920, and GetMetrics leaves the metrics
		/// untouched, where Android reports the real display.
		/// </summary>
		public void GetSize(Android.Graphics.Point size) { size.X = 1080; size.Y = 1920; }
		public int Width => 1080;
		public int Height => 1920;
	}

	public class WindowManagerImpl : Java.Lang.Object
	{
		public Display DefaultDisplay { get; } = new Display();
	}

	public class Window : Java.Lang.Object
	{
		readonly Context context;
		public Window(Context context)
		{
			this.context = context;
			DecorView = new Android.Widget.FrameLayout(context);
			content = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
			DecorView.AddView(content);
		}
		readonly ViewGroup content;
		public ViewGroup DecorView { get; }
		public WindowManagerFlags Flags { get; private set; }
		public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
		public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
		/// <summary>
		/// Both ignore their argument here, while Android sets the window background and status bar
		/// colour.
		/// </summary>
		public void SetBackgroundDrawableResource(int resId) { }
		public void SetStatusBarColor(Android.Graphics.Color color) { }
		internal void SetContent(View view)
		{
			content.RemoveAllViews();
			content.AddView(view);
		}
	}

	public class View : Java.Lang.Object
	{
		static int nextGeneratedId = 1;
		ViewStates visibility;
		EventHandler click;

		public View(Context context) { Context = context; }
		public View(Context context, IAttributeSet attrs) : this(context) { }
		public View(IntPtr handle, JniHandleOwnership transfer) { }

		public Context Context { get; }
		public int Id { get; set; } = -1;
		public ViewGroup Parent { get; internal set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public bool Enabled { get; set; } = true;
		public bool Clickable { get; set; }
		public bool LongClickable { get; set; }
		public bool ScrollbarFadingEnabled { get; set; }
		/// <summary>
		/// WindowToken is always null here, while Android gives the window's token once the view is
		/// attached.
		/// </summary>
		public Android.OS.IBinder WindowToken => null;
		public bool Focusable { get; set; }
		public float Alpha { get; set; } = 1;
		public float TranslationX { get; set; }
		public float TranslationY { get; set; }
		/// <summary>
		/// Width and Height are settable here and start at 1080 and 160; on Android they are
		/// read-only, come from layout and are zero before it.
		/// </summary>
		public int Width { get; set; } = 1080;
		public int Height { get; set; } = 160;
		public int MeasuredWidth => Width;
		public int Left { get; set; }
		public int Top { get; set; }
		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }
		public bool HasFocus { get; private set; }
		public Android.Graphics.Drawables.Drawable Background { get; set; }
		public Android.Content.Res.Resources Resources => Context.Resources;

		public virtual ViewStates Visibility { get => visibility; set => visibility = value; }

		public bool IsShown
		{
			get {
				// Unlike Android, a tree that is not attached to a window still counts as shown
				// when every view up to its root is visible.
				for (View v = this; v != null; v = v.Parent)
					if (v.Visibility != ViewStates.Visible)
						return false;
				return true;
			}
		}

		public View RootView
		{
			get {
				View v = this;
				while (v.Parent != null)
					v = v.Parent;
				return v;
			}
		}

		public event EventHandler Click { add { click += value; Clickable = true; } remove { click -= value; } }
		public event EventHandler<TouchEventArgs> Touch;

		/// <summary>A tap: touch down and up, then the click, as Android delivers them.</summary>
		public virtual bool PerformClick()
		{
			// Android's PerformClick sends no touch events and calls the listener even on a
			// disabled view; here a disabled view does nothing, and the click follows the touches
			// whatever a handler sets Handled to.
			if (!Enabled)
				return false;
			if (Touch != null) {
				Touch(this, new TouchEventArgs(true, new MotionEvent(MotionEventActions.Down)));
				var up = new TouchEventArgs(true, new MotionEvent(MotionEventActions.Up));
				Touch(this, up);
			}
			if (click == null)
				return false;
			click(this, EventArgs.Empty);
			return true;
		}

		public bool HasClickListener => click != null;

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		public static class MeasureSpec
		{
			public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => size | (int)mode;
		}

		/// <summary>
		/// Ids start at 0x00100001 here, while Android's generator starts at 1.
		/// </summary>
		public static int GenerateViewId() => 0x00100000 + nextGeneratedId++;

		public virtual View FindViewById(int id) => Id == id ? this : null;
		public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
		internal virtual View FindFocus() => HasFocus ? this : null;

		public virtual bool OnTouchEvent(MotionEvent e) => false;

		public int BackgroundColor { get; private set; }
		public void SetBackgroundColor(Android.Graphics.Color color) => BackgroundColor = color;
		public void SetBackgroundResource(int resId) { }
		public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
		public void SetScrollContainer(bool isScrollContainer) { }
		/// <summary>
		/// Focus is never taken from another view here, so several views can report HasFocus;
		/// Measure does nothing.
		/// </summary>
		public bool RequestFocus() { HasFocus = true; return true; }
		public void Measure(int widthMeasureSpec, int heightMeasureSpec) { }
		public bool Post(Action action) { Host.Post(action); return true; }
		public bool PostDelayed(Action action, long delayMillis) { Host.PostDelayed(action, delayMillis); return true; }

		public void StartAnimation(Animations.Animation animation) => animation.RunTo(this);
		public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

		/// <summary>What the phone prints for this view after its id and type: a plain view with a
		/// height set in code (a level bar) shows it.</summary>
		public virtual string Describe() => (GetType() == typeof(View) && LayoutParameters?.Height > 0 ? "height " + LayoutParameters.Height : "")
			+ (Enabled ? "" : " disabled");
	}

	public class ViewPropertyAnimator : Java.Lang.Object
	{
		readonly View view;
		public ViewPropertyAnimator(View view) { this.view = view; }
		/// <summary>
		/// Values are set at once here; SetDuration and Start do nothing, where Android animates
		/// over time.
		/// </summary>
		public ViewPropertyAnimator Alpha(float value) { view.Alpha = value; return this; }
		public ViewPropertyAnimator TranslationX(float value) { view.TranslationX = value; return this; }
		public ViewPropertyAnimator TranslationY(float value) { view.TranslationY = value; return this; }
		public ViewPropertyAnimator SetDuration(long duration) => this;
		public void Start() { }
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context) { }
		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int ChildCount => children.Count;
		public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
		public IReadOnlyList<View> Children => children;

		public virtual void AddView(View child) => AddView(child, -1, child.LayoutParameters);
		public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters);
		public virtual void AddView(View child, LayoutParams parameters) => AddView(child, -1, parameters);
		public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

		public virtual void AddView(View child, int index, LayoutParams parameters)
		{
			if (child.Parent != null)
				throw new Java.Lang.IllegalStateException("The specified child already has a parent.");
			child.Parent = this;
			if (parameters != null)
				child.LayoutParameters = parameters;
			// An index beyond the child count appends here, while Android throws
			// IndexOutOfBoundsException.
			if (index < 0 || index > children.Count)
				children.Add(child);
			else
				children.Insert(index, child);
		}

		public virtual void RemoveView(View child)
		{
			if (children.Remove(child))
				child.Parent = null;
		}


		public virtual void RemoveAllViews()
		{
			foreach (var child in children)
				child.Parent = null;
			children.Clear();
		}


		/// <summary>The layout params a child inflated into this group gets.</summary>
		public virtual LayoutParams GenerateLayoutParams(int width, int height, GravityFlags gravity) => new MarginLayoutParams(width, height);

		/// <summary>The children on screen: a pager shows its current page, a drawer layout hides
		/// closed drawers.</summary>
		public virtual IEnumerable<View> VisibleChildren => children;

		public override View FindViewById(int id)
		{
			if (Id == id)
				return this;
			foreach (var child in children.ToList()) {
				var found = child.FindViewById(id);
				if (found != null)
					return found;
			}
			return null;
		}

		internal override View FindFocus() => base.FindFocus() ?? children.Select(c => c.FindFocus()).FirstOrDefault(v => v != null);

		public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

		public class LayoutParams : Java.Lang.Object
		{
			public const int FillParent = -1;
			public const int MatchParent = -1;
			public const int WrapContent = -2;
			public LayoutParams(int width, int height) { Width = width; Height = height; }
			public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }
			public MarginLayoutParams(LayoutParams source) : base(source) { }
			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }
		}
	}

	/// <summary>Builds views from the app's layout files (Resources/layout/NAME.axml or .xml).</summary>
	public class LayoutInflater : Java.Lang.Object
	{
		const string AndroidNs = "http://schemas.android.com/apk/res/android";
		readonly Context context;

		public LayoutInflater(Context context) { this.context = context; }

		public static LayoutInflater From(Context context) => new LayoutInflater(context);

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var (kind, name) = Android.Content.Res.Resources.NameOf(resource);
			var dir = Path.Combine(Host.ResourceDir, "layout");
			var file = new[] { ".axml", ".xml" }.Select(ext => Path.Combine(dir, name + ext)).FirstOrDefault(File.Exists);
			if (name == null || file == null)
				throw new Android.Content.Res.Resources.NotFoundException("Layout resource #0x" + resource.ToString("x") + " (" + name + ")");
			var view = Build(XDocument.Load(file).Root, root);
			if (root != null && attachToRoot) {
				root.AddView(view);
				return root;
			}
			return view;
		}

		View Build(XElement element, ViewGroup parent)
		{
			if (element.Name.LocalName == "merge" && parent != null) {
				foreach (var child in element.Elements())
					parent.AddView(Build(child, parent));
				return parent;
			}
			if (element.Name.LocalName == "include") {
				var layout = (string)element.Attribute("layout");
				var included = Inflate(Android.Content.Res.Resources.IdOf("layout", layout.Substring(layout.IndexOf('/') + 1)), null, false);
				ApplyId(included, element);
				return included;
			}
			if (element.Name.LocalName == "fragment")
				return BuildFragment(element);
			var attrs = new AttributeSet(element.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value));
			var type = ViewType(element.Name.LocalName);
			var view = (View)(type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }) != null
				? Activator.CreateInstance(type, context, attrs)
				: Activator.CreateInstance(type, context));
			ApplyId(view, element);
			// Only text, hint, visibility, enabled, checked, max, progress and the layout size and
			// gravity are applied here; other attributes reach only the constructor's attribute
			// set, where Android's views read them all.
			var text = Attr(element, "text");
			if (text != null && view is Android.Widget.TextView textView)
				textView.Text = ResolveString(text);
			var hint = Attr(element, "hint");
			if (hint != null && view is Android.Widget.TextView hinted)
				hinted.Hint = ResolveString(hint);
			var visibility = Attr(element, "visibility");
			if (visibility != null)
				view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			if (Attr(element, "enabled") == "false")
				view.Enabled = false;
			if (Attr(element, "checked") == "true" && view is Android.Widget.CompoundButton button)
				button.Checked = true;
			var max = Attr(element, "max");
			if (max != null && view is Android.Widget.ProgressBar bar)
				bar.Max = int.Parse(max);
			var progress = Attr(element, "progress");
			if (progress != null && view is Android.Widget.ProgressBar progressBar)
				progressBar.Progress = int.Parse(progress);
			if (parent != null)
				view.LayoutParameters = parent.GenerateLayoutParams(Size(Attr(element, "layout_width")), Size(Attr(element, "layout_height")), Gravity(Attr(element, "layout_gravity")));
			if (view is ViewGroup group)
				foreach (var child in element.Elements())
					group.AddView(Build(child, group));
			(view as IInflated)?.OnFinishInflate();
			return view;
		}

		/// <summary>A &lt;fragment&gt; tag: the fragment class named by its simple name, made, given to
		/// the activity's fragment manager under the tag's id, and its view put in its place.</summary>
		View BuildFragment(XElement element)
		{
			var name = Attr(element, "name") ?? (string)element.Attribute("class");
			var simple = name.Substring(name.LastIndexOf('.') + 1);
			var type = new[] { Host.AppAssembly, typeof(View).Assembly }.Where(a => a != null).SelectMany(a => a.GetTypes())
				.First(t => t.Name == simple && typeof(Android.App.Fragment).IsAssignableFrom(t));
			var fragment = (Android.App.Fragment)Activator.CreateInstance(type);
			var activity = context as Android.App.Activity;
			fragment.Activity = activity;
			var holder = new Android.Widget.FrameLayout(context);
			ApplyId(holder, element);
			activity?.FragmentManager.Add(holder.Id, fragment);
			fragment.View = fragment.OnCreateView(this, holder, null);
			if (fragment.View != null)
				holder.AddView(fragment.View);
			return holder;
		}

		static GravityFlags Gravity(string gravity) => gravity == null ? GravityFlags.NoGravity
			: gravity.Contains("left") || gravity.Contains("start") ? GravityFlags.Left
			: gravity.Contains("right") || gravity.Contains("end") ? GravityFlags.Right
			: gravity.Contains("center") ? GravityFlags.Center : GravityFlags.NoGravity;

		int Size(string size) => size == null || size == "wrap_content" ? ViewGroup.LayoutParams.WrapContent
			: size == "match_parent" || size == "fill_parent" ? ViewGroup.LayoutParams.MatchParent
			: (int)(float.Parse(System.Text.RegularExpressions.Regex.Match(size, @"^[0-9.]+").Value, System.Globalization.CultureInfo.InvariantCulture) * (size.EndsWith("px") ? 1 : context.Resources.DisplayMetrics.Density));

		static string Attr(XElement element, string name) => (string)element.Attribute(XName.Get(name, AndroidNs));

		static void ApplyId(View view, XElement element)
		{
			var id = Attr(element, "id");
			if (id == null)
				return;
			var name = id.Substring(id.IndexOf('/') + 1);
			if (id.StartsWith("@android:id/")) {
				var field = typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
				view.Id = field == null ? -1 : (int)field.GetValue(null);
			} else
				view.Id = Android.Content.Res.Resources.IdOf("id", name);
		}

		string ResolveString(string text) => text.StartsWith("@string/")
			? context.Resources.GetString(Android.Content.Res.Resources.IdOf("string", text.Substring(8)))
			: text;

		/// <summary>A plain tag names a class of Android.Widget, Android.Views or Android.Webkit; a
		/// dotted one a class of the support libraries or of the app, matched without case.</summary>
		static Type ViewType(string tag)
		{
			if (tag == "View")
				return typeof(View);
			if (!tag.Contains('.')) {
				return typeof(View).Assembly.GetType("Android.Widget." + tag)
					?? typeof(View).Assembly.GetType("Android.Views." + tag)
					?? throw new InvalidOperationException("No view class for <" + tag + ">");
			}
			foreach (var assembly in new[] { Host.AppAssembly, typeof(View).Assembly }) {
				if (assembly == null)
					continue;
				var type = assembly.GetTypes().FirstOrDefault(t => string.Equals(t.FullName, tag, StringComparison.OrdinalIgnoreCase) && typeof(View).IsAssignableFrom(t));
				if (type != null)
					return type;
			}
			throw new InvalidOperationException("No view class for <" + tag + ">");
		}
	}

	/// <summary>A view that wants to hear when its children from the layout are in place.</summary>
	public interface IInflated
	{
		void OnFinishInflate();
	}

	class AttributeSet : Java.Lang.Object, IAttributeSet
	{
		readonly Dictionary<string, string> values;
		public AttributeSet(Dictionary<string, string> values) { this.values = values; }
		public int AttributeCount => values.Count;
		public string GetAttributeValue(string ns, string name) => values.TryGetValue(name, out var v) ? v : null;
	}
}

namespace Android.Views.InputMethods
{
	public enum ShowFlags { Implicit = 1, Forced = 2 }
	public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1 }
	public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }

	public class InputMethodManager : Java.Lang.Object
	{
		/// <summary>
		/// Both return true and show or hide no keyboard.
		/// </summary>
		public bool ShowSoftInput(View view, ShowFlags flags) => true;
		public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => true;
	}
}
