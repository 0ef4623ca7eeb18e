// Stand-in for the smaller Android namespaces the app uses: Util, Text, Graphics, Animation,
// Views.Animations, Net, Provider, Preferences, Locations, Manifest, Hardware.Display.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android
{
	public static class Manifest
	{
		public static class Permission
		{
			public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
		}
	}
}

namespace Android.Util
{
	public interface IAttributeSet
	{
		int AttributeCount { get; }
		string GetAttributeValue(string ns, string name);
	}

	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

	public class DisplayMetrics : Java.Lang.Object
	{
		/// <summary>
		/// These are fixed values for every screen: a density of 3 and a width of 1080 pixels.
		/// Android reports the device's own values.
		/// </summary>
		public float Density { get; set; } = 3f;
		public int WidthPixels { get; set; } = 1080;
	}
}

namespace Android.Text
{
	[Flags]
	public enum InputTypes
	{
		ClassText = 1,
		TextVariationPassword = 128,
		TextFlagCapSentences = 16384,
	}

	public interface IInputFilter { }

	public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
	{
		public InputFilterLengthFilter(int max) { Max = max; }
		public int Max { get; }
	}

	public class Editable : Java.Lang.Object
	{
		readonly string text;
		public Editable(string text) { this.text = text; }
		public int Length() => text.Length;
		public override string ToString() => text;
	}

	public class AfterTextChangedEventArgs : EventArgs
	{
		public AfterTextChangedEventArgs(Editable editable) { Editable = editable; }
		public Editable Editable { get; }
	}
}

namespace Java.Lang
{
	public interface ICharSequence { }

	public partial class String : ICharSequence { }
}

namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;
		public Color(int argb) { this.argb = argb; }
		public Color(byte r, byte g, byte b, byte a = 255) { argb = (a << 24) | (r << 16) | (g << 8) | b; }
		public int ToArgb() => argb;
		public static explicit operator Color(int argb) => new Color(argb);
		public static implicit operator int(Color color) => color.argb;
		public static Color White => new Color(unchecked((int)0xffffffff));
		public static Color Blue => new Color(unchecked((int)0xff0000ff));
		public static Color Transparent => new Color(0);
		public static int ParseColor(string text) => Android.Content.Res.Resources.ParseColor(text);
	}

	public class Point : Java.Lang.Object
	{
		public int X;
		public int Y;
	}


	/// <summary>A blank bitmap: the phone draws nothing.</summary>
	public class Bitmap : Java.Lang.Object
	{
		public bool IsMutable { get; private set; }
		public int Width { get; private set; } = 1;
		public int Height { get; private set; } = 1;
		/// <summary>
		/// Ignores src and filter and returns a blank bitmap of the requested size, whereas Android
		/// scales the source's pixels.
		/// </summary>
		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap { Width = dstWidth, Height = dstHeight };
		public void Recycle() { }
	}

	public static class BitmapFactory
	{
		public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => new Bitmap();
		/// <summary>
		/// Ignores the id and the sample size. It returns InBitmap itself when that is set, and
		/// otherwise a blank 1×1 bitmap.
		/// </summary>
		public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id, Options options) => options.InBitmap ?? new Bitmap();

		public class Options : Java.Lang.Object
		{
			public bool InMutable { get; set; }
			public int InSampleSize { get; set; }
			public Bitmap InBitmap { get; set; }
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
		public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
		public Bitmap Bitmap { get; }
	}


}

namespace Android.Graphics.Drawables.Shapes
{
	public class Shape : Java.Lang.Object { }
}


namespace Android.Views.Animations
{
	/// <summary>A view animation; it runs to its end at once, raising its start and end events.</summary>
	public class Animation : Java.Lang.Object
	{
		public event EventHandler<AnimationStartEventArgs> AnimationStart;
		public event EventHandler<AnimationEndEventArgs> AnimationEnd;
		public long Duration { get; set; }

		internal void RunTo(View view)
		{
			AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
			Host.Post(() => AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this)));
		}

		public class AnimationStartEventArgs : EventArgs
		{
			public AnimationStartEventArgs(Animation animation) { Animation = animation; }
			public Animation Animation { get; }
		}

		public class AnimationEndEventArgs : EventArgs
		{
			public AnimationEndEventArgs(Animation animation) { Animation = animation; }
			public Animation Animation { get; }
		}
	}

	public static class AnimationUtils
	{
		/// <summary>
		/// Ignores the id, so the animation has no duration and no effects.
		/// </summary>
		public static Animation LoadAnimation(Context context, int id) => new Animation();
	}

	public interface IInterpolator { }
	public class DecelerateInterpolator : Java.Lang.Object, IInterpolator { }
}

namespace Android.Animation
{
	public abstract class Animator : Java.Lang.Object
	{
		public event EventHandler AnimationStart;
		public event EventHandler AnimationEnd;
		public event EventHandler AnimationCancel;
		public long Duration { get; protected set; }
		public bool IsRunning { get; private set; }

		public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
		public void SetInterpolator(Android.Views.Animations.IInterpolator interpolator) { }

		/// <summary>Runs to the end: the start event now, the final value set, the end event posted
		/// to the UI thread as the last frame would be.</summary>
		public virtual void Start()
		{
			IsRunning = true;
			AnimationStart?.Invoke(this, EventArgs.Empty);
			ApplyEnd();
			Host.Post(() => {
				IsRunning = false;
				AnimationEnd?.Invoke(this, EventArgs.Empty);
			});
		}

		/// <summary>
		/// Raises only the cancel event and leaves IsRunning as it is. Android also calls the end
		/// listeners on cancel; here, if Start ran, the end event still comes from the action that
		/// Start posted.
		/// </summary>
		public virtual void Cancel() => AnimationCancel?.Invoke(this, EventArgs.Empty);
		protected abstract void ApplyEnd();

	}

	public class ValueAnimator : Animator
	{
		protected object[] Values = new object[0];
		public void SetIntValues(params int[] values) { Values = Array.ConvertAll(values, v => (object)v); }
		public void SetFloatValues(params float[] values) { Values = Array.ConvertAll(values, v => (object)v); }
		protected override void ApplyEnd() { }
	}

	public class ObjectAnimator : ValueAnimator
	{
		object target;
		public string PropertyName { get; set; }
		public ObjectAnimator() { }

		public void SetTarget(Java.Lang.Object target) => this.target = target;

		public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
		{
			var animator = new ObjectAnimator { target = target, PropertyName = propertyName };
			animator.SetFloatValues(values);
			return animator;
		}

		public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values)
		{
			var animator = new ObjectAnimator { target = target, PropertyName = propertyName };
			animator.SetIntValues(values);
			return animator;
		}

		public new ObjectAnimator SetDuration(long duration) { Duration = duration; return this; }

		protected override void ApplyEnd()
		{
			if (target == null || PropertyName == null || Values.Length == 0)
				return;
			var property = target.GetType().GetProperty(PropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			// Applies only the last value, once, to a public property found by name in any case.
			// Android calls the setter method frame by frame.
			property?.SetValue(target, Convert.ChangeType(Values[Values.Length - 1], property.PropertyType));
		}
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string text;
		Uri(string text) { this.text = text; }
		public static Uri Parse(string text) => new Uri(text);
		public override string ToString() => text;
	}

	public class NetworkInfo : Java.Lang.Object
	{
		public bool IsConnected => true;
	}

	/// <summary>The phone's network: loopback, where its weather service listens; none when offline.</summary>
	public class ConnectivityManager : Java.Lang.Object
	{
		public static bool Online = true;
		public NetworkInfo ActiveNetworkInfo => Online ? new NetworkInfo() : null;
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public static class System
		{
			public const string AirplaneModeOn = "airplane_mode_on";
			/// <summary>
			/// Always returns the default, ignoring the resolver and the name.
			/// </summary>
			public static int GetInt(ContentResolver resolver, string name, int defaultValue) => defaultValue;
		}
	}
}

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		public static ISharedPreferences GetDefaultSharedPreferences(Context context) => context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
	}
}

namespace Android.Locations
{
	public class Location : Java.Lang.Object
	{
		public Location(string provider) { Provider = provider; }
		public string Provider { get; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}
}





namespace Android
{
	/// <summary>The platform's own resource ids.</summary>
	public static class Resource
	{
		public static class Id
		{
			public const int Content = 0x01020002;
			public const int Text1 = 0x01020014;
			public const int Text2 = 0x01020015;
		}
	}
}

namespace Java.Util.Zip
{
	/// <summary>Keeps the namespace the app imports; nothing of it is used.</summary>
	internal static class Namespace { }
}

namespace Android.Media
{
	/// <summary>Keeps the namespace the app imports; nothing of it is used.</summary>
	internal static class Namespace { }
}

namespace Android.Database
{
	/// <summary>Keeps the namespace the app imports; nothing of it is used.</summary>
	internal static class Namespace { }
}

namespace Android.Hardware.Display
{
	/// <summary>Keeps the namespace the app imports; nothing of it is used.</summary>
	internal static class Namespace { }
}

namespace Android.Support.V7.Widget
{
	/// <summary>Keeps the namespace the app imports; nothing of it is used.</summary>
	internal static class Namespace { }
}
