// Stand-in for Google Play services (Android.Gms): the API client, the location settings check and
// fused location (answered from the phone's location setting), the map screen's map (a view the
// phone taps with `map LAT LON`), and analytics (hits are counted, not sent).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Gms.Common
{
	public class ConnectionResult : Java.Lang.Object
	{
		public const int Success = 0;
	}

	public static class GooglePlayServicesUtil
	{
		/// <summary>
		/// Shows nothing and returns false, where Play services shows an error dialog and returns
		/// true for a resolvable error.
		/// </summary>
		public static bool ShowErrorDialogFragment(int errorCode, Android.App.Activity activity, int requestCode) => false;
	}

	public class GoogleApiAvailability : Java.Lang.Object
	{
		public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
		/// <summary>
		/// Always reports Success and no resolvable error, whatever the device, unlike Play
		/// services, which checks what is installed.
		/// </summary>
		public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
		public bool IsUserResolvableError(int errorCode) => false;
	}
}

namespace Android.Gms.Common.Apis
{
	public interface IResult { }

	public interface IResultCallback
	{
		void OnResult(Java.Lang.Object result);
	}

	public static class CommonStatusCodes
	{
		public const int Success = 0;
		public const int ResolutionRequired = 6;
	}

	public class Statuses : Java.Lang.Object
	{
		public Statuses(int statusCode) { StatusCode = statusCode; }
		public int StatusCode { get; }
		/// <summary>
		/// Delivers Result.Ok to the activity at once without showing any resolution screen, as if
		/// the user accepted it.
		/// </summary>
		public void StartResolutionForResult(Android.App.Activity activity, int requestCode) => Host.DeliverResult(activity, requestCode, Result.Ok, null);
	}

	public class PendingResult : Java.Lang.Object
	{
		readonly Func<Java.Lang.Object> result;
		internal PendingResult(Func<Java.Lang.Object> result) { this.result = result; }
		public void SetResultCallback(IResultCallback callback) => Host.Post(() => callback.OnResult(result()));
	}

	public class Api : Java.Lang.Object { }

	public class GoogleApiClient : Java.Lang.Object
	{
		readonly IConnectionCallbacks callbacks;
		GoogleApiClient(IConnectionCallbacks callbacks) { this.callbacks = callbacks; }
		public bool IsConnected { get; private set; }

		/// <summary>
		/// Always succeeds on the next posted step. The failure listener passed to Builder is
		/// dropped, so it is never called.
		/// </summary>
		public void Connect()
		{
			Host.Post(() => {
				IsConnected = true;
				callbacks?.OnConnected(null);
			});
		}

		public void Disconnect() => IsConnected = false;

		public interface IConnectionCallbacks
		{
			void OnConnected(Bundle connectionHint);
			void OnConnectionSuspended(int cause);
		}

		public interface IOnConnectionFailedListener
		{
			void OnConnectionFailed(Android.Gms.Common.ConnectionResult result);
		}

		public class Builder : Java.Lang.Object
		{
			readonly IConnectionCallbacks callbacks;
			public Builder(Context context, IConnectionCallbacks callbacks, IOnConnectionFailedListener failed) { this.callbacks = callbacks; }
			public Builder(Context context) { }
			public Builder AddApi(Api api) => this;
			public GoogleApiClient Build() => new GoogleApiClient(callbacks);
		}
	}
}

namespace Android.Gms.Location
{
	using Android.Gms.Common.Apis;

	public interface ILocationListener
	{
		void OnLocationChanged(Android.Locations.Location location);
	}

	public class LocationRequest : Java.Lang.Object
	{
		public const int PriorityLowPower = 104;
		public int Priority { get; private set; }
		public int NumUpdates { get; private set; } = int.MaxValue;
		public LocationRequest SetPriority(int priority) { Priority = priority; return this; }
		public LocationRequest SetNumUpdates(int numUpdates) { NumUpdates = numUpdates; return this; }
	}

	public class LocationSettingsRequest : Java.Lang.Object
	{
		public class Builder : Java.Lang.Object
		{
			public Builder AddLocationRequest(LocationRequest request) => this;
			public LocationSettingsRequest Build() => new LocationSettingsRequest();
		}
	}

	public static class LocationSettingsStatusCodes
	{
		public const int Success = 0;
		public const int ResolutionRequired = 6;
		public const int SettingsChangeUnavailable = 8502;
	}

	public class LocationSettingsResult : Java.Lang.Object, IResult
	{
		public LocationSettingsResult(Statuses status) { Status = status; }
		public Statuses Status { get; }
	}

	/// <summary>Location services are on; the phone's position comes from its settings.</summary>
	public static class LocationServices
	{
		public static Api API { get; } = new Api();
		public static (double lat, double lon)? PhoneLocation { get; set; }
		public static SettingsApiImpl SettingsApi { get; } = new SettingsApiImpl();
		public static FusedLocationApiImpl FusedLocationApi { get; } = new FusedLocationApiImpl();

		public class SettingsApiImpl
		{
			/// <summary>
			/// Answers Success whatever the request asks for.
			/// </summary>
			public PendingResult CheckLocationSettings(GoogleApiClient client, LocationSettingsRequest request)
				=> new PendingResult(() => new LocationSettingsResult(new Statuses(LocationSettingsStatusCodes.Success)));
		}

		public class FusedLocationApiImpl
		{
			/// <summary>One fix from the phone's position, if it has one.</summary>
			public PendingResult RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener)
			{
				// Priority and NumUpdates are ignored and no further updates follow, where the
				// fused provider keeps delivering until updates are removed. With no PhoneLocation
				// the listener is never called.
				var position = PhoneLocation;
				if (position != null)
					Host.Post(() => listener.OnLocationChanged(new Android.Locations.Location("fused") { Latitude = position.Value.lat, Longitude = position.Value.lon }));
				return new PendingResult(() => new Java.Lang.Object());
			}

		}
	}
}

namespace Android.Gms.Maps.Model
{
	public class LatLng : Java.Lang.Object
	{
		public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
		public double Latitude { get; }
		public double Longitude { get; }
		public override string ToString() => Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	public class MarkerOptions : Java.Lang.Object
	{
		public LatLng Position { get; private set; }
		public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
		/// <summary>
		/// The title is dropped.
		/// </summary>
		public MarkerOptions SetTitle(string title) => this;
	}

	public class Marker : Java.Lang.Object
	{
		internal Marker(LatLng position) { Position = position; }
		public LatLng Position { get; }
	}
}

namespace Android.Gms.Maps
{
	using Android.Gms.Maps.Model;

	public interface IOnMapReadyCallback
	{
		void OnMapReady(GoogleMap googleMap);
	}

	public class CameraUpdate : Java.Lang.Object
	{
		internal CameraUpdate(LatLng target) { Target = target; }
		public LatLng Target { get; }
	}

	public static class CameraUpdateFactory
	{
		/// <summary>
		/// Zoom is ignored, and AnimateCamera moves to the target at once with no animation.
		/// </summary>
		public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(latLng);
	}

	public class UiSettings : Java.Lang.Object
	{
		public bool MapToolbarEnabled { get; set; } = true;
		public bool MyLocationButtonEnabled { get; set; } = true;
		public bool ZoomControlsEnabled { get; set; }
	}

	public class GoogleMap : Java.Lang.Object
	{
		readonly List<Marker> markers = new List<Marker>();
		public UiSettings UiSettings { get; } = new UiSettings();
		public LatLng CameraTarget { get; private set; }
		public IReadOnlyList<Marker> Markers => markers;
		public event EventHandler<MapClickEventArgs> MapClick;

		public void Clear() => markers.Clear();
		public Marker AddMarker(MarkerOptions options) { var marker = new Marker(options.Position); markers.Add(marker); return marker; }
		public void AnimateCamera(CameraUpdate update) => CameraTarget = update.Target;

		/// <summary>The user taps a point of the map.</summary>
		public void Tap(LatLng point) => MapClick?.Invoke(this, new MapClickEventArgs(point));

		public class MapClickEventArgs : EventArgs
		{
			public MapClickEventArgs(LatLng point) { Point = point; }
			public LatLng Point { get; }
		}
	}

	/// <summary>The map on screen; the phone prints its markers.</summary>
	public class MapView : View
	{
		public MapView(Context context) : base(context) { }
		public GoogleMap Map { get; } = new GoogleMap();
		public override string Describe() => "markers: " + string.Join(" ", System.Linq.Enumerable.Select(Map.Markers, m => m.Position.ToString()));
	}

	public class MapFragment : Android.App.Fragment
	{
		MapView view;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			view = new MapView(container.Context);
			return view;
		}

		public void GetMapAsync(IOnMapReadyCallback callback) => Host.Post(() => callback.OnMapReady(view.Map));
	}
}

namespace Android.Gms.Analytics
{
	public class GoogleAnalytics : Java.Lang.Object
	{
		static readonly GoogleAnalytics instance = new GoogleAnalytics();
		public static GoogleAnalytics GetInstance(Context context) => instance;
		/// <summary>
		/// The tracking id is ignored, and each call makes a new Tracker.
		/// </summary>
		public Tracker NewTracker(string trackingId) => new Tracker();
	}

	/// <summary>Keeps the hits it is given; nothing leaves the phone.</summary>
	public class Tracker : Java.Lang.Object
	{
		public readonly List<IDictionary<string, string>> Hits = new List<IDictionary<string, string>>();
		public string ScreenName { get; private set; }
		/// <summary>
		/// Both switches are no-ops here.
		/// </summary>
		public void EnableAutoActivityTracking(bool enabled) { }
		public void EnableExceptionReporting(bool enabled) { }
		public void SetScreenName(string screenName) => ScreenName = screenName;
		public void Send(IDictionary<string, string> hit) { lock (Hits) Hits.Add(hit); }
	}

	public static class HitBuilders
	{
		public class HitBuilder : Java.Lang.Object
		{
			protected readonly Dictionary<string, string> Values = new Dictionary<string, string>();
			public IDictionary<string, string> Build() => new Dictionary<string, string>(Values);
			public void SetCustomDimension(int index, string dimension) => Values["cd" + index] = dimension;
			public void SetCustomMetric(int index, float metric) => Values["cm" + index] = metric.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public class ScreenViewBuilder : HitBuilder
		{
		}

		public class EventBuilder : HitBuilder
		{
			public EventBuilder() { }
			public EventBuilder(string category, string action) { SetCategory(category); SetAction(action); }
			public void SetCategory(string category) => Values["ec"] = category;
			public void SetAction(string action) => Values["ea"] = action;
		}

		public class TimingBuilder : HitBuilder
		{
			public void SetCategory(string category) => Values["utc"] = category;
			public void SetValue(long value) => Values["utt"] = value.ToString();
			public void SetVariable(string variable) => Values["utv"] = variable;
		}
	}
}
