// Stand-in for Android.Widget: the widgets the app's layouts and code use, keeping their state
// (text, checked, progress, adapter rows) for the phone to print and tap.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
	/// <summary>
	/// Widgets are kept as plain state. Text views hold text and filters, compound buttons toggle,
	/// and radio groups uncheck their sibling buttons. Progress bars clamp their value, and list
	/// views build their rows from headers, adapter views and footers on each call, so a tap on a
	/// row can be traced.
	/// </summary>
	public enum Orientation { Horizontal = 0, Vertical = 1 }
	public enum ToastLength { Short = 0, Long = 1 }
	public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }
	public enum LayoutRules { AlignParentBottom = 12, AlignParentTop = 10, CenterInParent = 13, CenterHorizontal = 14 }

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height, GravityFlags gravity) => new LayoutParams(width, height) { Gravity = gravity };

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public GravityFlags Gravity { get; set; }
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }
		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public Orientation Orientation { get; set; }
		public GravityFlags Gravity { get; set; }
		public override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height, GravityFlags gravity) => new LayoutParams(width, height) { Gravity = gravity };
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
			public float Weight { get; set; }
			public GravityFlags Gravity { get; set; }
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context) { }
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height, GravityFlags gravity) => new LayoutParams(width, height);
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
			/// <summary>
			/// Rules are ignored here, so they position nothing.
			/// </summary>
			public void AddRule(LayoutRules verb) { }
			public void AddRule(LayoutRules verb, int subject) { }
		}
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }
		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class TextView : View
	{
		string text = "";
		public TextView(Context context) : base(context) { }
		public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

		public virtual string Text
		{
			get => text;
			set {
				var old = text;
				text = value ?? "";
				// Unlike Android, AfterTextChanged fires only when the text differs, and input
				// filters are not applied by this setter, only by Type.
				if (old != text)
					AfterTextChanged?.Invoke(this, new Android.Text.AfterTextChangedEventArgs(new Android.Text.Editable(text)));
			}
		}
		public string Hint { get; set; }
		public GravityFlags Gravity { get; set; }
		public Android.Text.InputTypes InputType { get; set; }
		public float TextSize { get; set; } = 14;
		public event EventHandler<EditorActionEventArgs> EditorAction;
		public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;

		public void SetText(int resId) => Text = Context.GetString(resId);
		public void SetText(string value, BufferType type) => Text = value;
		/// <summary>
		/// Text colour, line count and selection are ignored here.
		/// </summary>
		public void SetTextColor(Android.Graphics.Color color) { }
		public void SetTextColor(int color) { }
		public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
		public void SetLines(int lines) { }
		public void SetFilters(Android.Text.IInputFilter[] filters) => Filters = filters;
		public Android.Text.IInputFilter[] Filters { get; private set; } = new Android.Text.IInputFilter[0];
		public void SetSelection(int index) { }

		/// <summary>Types text as a keyboard would: the length filter cuts it.</summary>
		public void Type(string value)
		{
			foreach (var filter in Filters.OfType<Android.Text.InputFilterLengthFilter>())
				if (value.Length > filter.Max)
					value = value.Substring(0, filter.Max);
			Text = value;
		}

		/// <summary>The keyboard's action key.</summary>
		public bool OnEditorAction(ImeAction action)
		{
			if (EditorAction == null)
				return false;
			var args = new EditorActionEventArgs(true, action, null);
			EditorAction(this, args);
			return args.Handled;
		}

		public override string Describe() => "\"" + Text + "\"" + (Enabled ? "" : " disabled");

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
			public bool Handled { get; set; }
			public ImeAction ActionId { get; }
			public KeyEvent Event { get; }
		}

		public enum BufferType { Normal = 0 }
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { }
		public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { }
		public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
	}

	public class CompoundButton : Button
	{
		bool isChecked;
		public CompoundButton(Context context) : base(context) { }
		public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public virtual bool Checked
		{
			get => isChecked;
			set {
				if (isChecked == value)
					return;
				isChecked = value;
				if (value && Parent is RadioGroup group)
					group.Checked(this);
			}
		}

		public void Toggle() => Checked = !Checked;
		public void SetButtonDrawable(int resId) { }

		public override bool PerformClick()
		{
			if (!Enabled)
				return false;
			if (this is RadioButton)
				Checked = true;
			else
				Toggle();
			base.PerformClick();
			return true;
		}

		public override string Describe() => base.Describe() + (Checked ? " checked" : " unchecked");
	}

	public class RadioButton : CompoundButton
	{
		public RadioButton(Context context) : base(context) { }
		public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class RadioGroup : LinearLayout
	{
		public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
		/// <summary>
		/// This constructor leaves Orientation horizontal, though an Android RadioGroup defaults to
		/// vertical.
		/// </summary>
		public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

		internal void Checked(CompoundButton button)
		{
			foreach (var other in Children.OfType<RadioButton>())
				if (other != button)
					other.Checked = false;
		}

		public void ClearCheck()
		{
			foreach (var button in Children.OfType<RadioButton>())
				button.Checked = false;
		}

		public new class LayoutParams : LinearLayout.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }
		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public int ImageResource { get; private set; }
		public void SetImageResource(int resId) => ImageResource = resId;
		/// <summary>
		/// Bitmap and scale type are ignored here.
		/// </summary>
		public void SetImageBitmap(Android.Graphics.Bitmap bitmap) { }
		public void SetScaleType(ScaleType scaleType) { }

		public override string Describe()
		{
			var name = Android.Content.Res.Resources.NameOf(ImageResource).name;
			return (name == null ? "" : "[" + name + "]") + (Enabled ? "" : " disabled");
		}

		public enum ScaleType { FitXy = 1, FitCenter = 3, CenterCrop = 6, Center = 5 }
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context) { Clickable = true; }
		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
	}

	public class ProgressBar : View
	{
		int progress;
		public ProgressBar(Context context) : base(context) { }
		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		/// <summary>
		/// Lowering Max here leaves Progress above it, while Android clamps progress to the new
		/// max.
		/// </summary>
		public int Max { get; set; } = 100;
		public bool Indeterminate { get; set; }
		public virtual int Progress
		{
			get => progress;
			set {
				var clamped = Math.Max(0, Math.Min(Max, value));
				if (clamped == progress)
					return;
				progress = clamped;
				OnProgressRefresh(false);
			}
		}
		internal virtual void OnProgressRefresh(bool fromUser) { }
		public override string Describe() => progress + "/" + Max + (Enabled ? "" : " disabled");
	}

	public class SeekBar : ProgressBar
	{
		IOnSeekBarChangeListener listener;
		bool fromUser;
		public SeekBar(Context context) : base(context) { }
		public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener l) => listener = l;

		internal override void OnProgressRefresh(bool fromUser)
		{
			listener?.OnProgressChanged(this, Progress, this.fromUser);
		}

		/// <summary>The user drags the thumb to a value.</summary>
		public void Drag(int value)
		{
			if (!Enabled)
				return;
			listener?.OnStartTrackingTouch(this);
			fromUser = true;
			try {
				Progress = value;
			} finally {
				fromUser = false;
			}
			listener?.OnStopTrackingTouch(this);
		}

		public interface IOnSeekBarChangeListener
		{
			void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
			void OnStartTrackingTouch(SeekBar seekBar);
			void OnStopTrackingTouch(SeekBar seekBar);
		}
	}

	public class NumberPicker : LinearLayout
	{
		int value;
		public NumberPicker(Context context) : base(context) { AddView(new EditText(context)); }
		public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs) { AddView(new EditText(context)); }
		IFormatter formatter;
		private Android.Graphics.Drawables.Drawable mSelectionDivider;
		public int MinValue { get; set; }
		public int MaxValue { get; set; }
		public int Value { get => value; set => this.value = Math.Max(MinValue, Math.Min(MaxValue, value)); }
		public void SetFormatter(IFormatter formatter) => this.formatter = formatter;
		public override string Describe() => (formatter?.Format(value) ?? value.ToString()) + " (" + MinValue + ".." + MaxValue + ")";
		public override IEnumerable<View> VisibleChildren => Enumerable.Empty<View>();

		public interface IFormatter
		{
			string Format(int value);
		}
	}

	public interface IAdapter
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
	}

	public interface IListAdapter : IAdapter
	{
		bool AreAllItemsEnabled();
		bool IsEnabled(int position);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		internal event EventHandler Changed;
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public virtual bool AreAllItemsEnabled() => true;
		public virtual bool IsEnabled(int position) => true;
		public virtual void NotifyDataSetChanged() => Changed?.Invoke(this, EventArgs.Empty);
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
		public override Java.Lang.Object GetItem(int position) => null;
	}

	public abstract class AdapterView : ViewGroup
	{
		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		/// <summary>Header rows, then the adapter's rows, then footer rows, as the phone shows them.</summary>
		public virtual IList<View> Rows() => new List<View>();

		/// <summary>A tap on row N, header rows counted.</summary>
		public virtual bool PerformItemClick(int position)
		{
			var rows = Rows();
			if (position < 0 || position >= rows.Count || !Enabled)
				return false;
			var view = rows[position];
			// A row that listens for clicks itself takes the tap, as on Android.
			if (view.HasClickListener)
				return view.PerformClick();
			// Nor does a list give an item click to a row whose own view is focusable.
			if (view.Focusable || !RowEnabled(position))
				return false;
			if (ItemClick == null)
				return false;
			ItemClick(this, new ItemClickEventArgs(this, view, position, position));
			return true;
		}

		protected virtual bool RowEnabled(int position) => true;

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	public class AbsListView : AdapterView
	{
		public AbsListView(Context context) : base(context) { }
		public AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		IListAdapter adapter;
		public virtual IListAdapter Adapter { get => adapter; set => adapter = value; }
		public ChoiceMode ChoiceMode { get; set; }

		protected readonly List<View> Headers = new List<View>();
		protected readonly List<View> Footers = new List<View>();
		readonly List<bool> headersSelectable = new List<bool>();
		readonly List<bool> footersSelectable = new List<bool>();

		public void AddHeaderView(View v) => AddHeaderView(v, null, true);
		public void AddHeaderView(View v, Java.Lang.Object data, bool isSelectable) { Headers.Add(v); headersSelectable.Add(isSelectable); }
		public void AddFooterView(View v) => AddFooterView(v, null, true);
		public void AddFooterView(View v, Java.Lang.Object data, bool isSelectable) { Footers.Add(v); footersSelectable.Add(isSelectable); }
		/// <summary>
		/// SetSelection does nothing here.
		/// </summary>
		public void SetSelection(int position) { }

		public override IList<View> Rows()
		{
			var rows = new List<View>(Headers);
			if (adapter != null)
				for (int i = 0; i < adapter.Count; i++)
					rows.Add(adapter.GetView(i, null, this));
			rows.AddRange(Footers);
			return rows;
		}

		protected override bool RowEnabled(int position)
		{
			if (position < Headers.Count)
				return headersSelectable[position];
			position -= Headers.Count;
			var count = adapter?.Count ?? 0;
			if (position < count)
				return adapter.IsEnabled(position);
			return footersSelectable[position - count];
		}
	}

	public class ListView : AbsListView
	{
		public ListView(Context context) : base(context) { }
		public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class GridView : AbsListView
	{
		public GridView(Context context) : base(context) { }
		public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class Toast : Java.Lang.Object
	{
		readonly string text;
		Toast(string text) { this.text = text; }
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
		public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));
		public void Show() => Host.Notice("toast: " + text);
	}
}
