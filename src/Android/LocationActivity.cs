/*
 * Lets the user pick a location on a Google map and saves it to shared preferences. OnCreate wires
 * up the toolbar and requests the map asynchronously. When the map is ready, a marker is placed at
 * the saved location if there is one, and each tap moves the marker and focuses the camera on it.
 * Confirm writes the marker position under user_location in the lat=…&lon=… form, sets the result
 * to Ok and finishes.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Gms.Maps.Model;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Widget;
using Android.Preferences;
using Android.Views;

using Android;

using CyviRo;

using Android.Gms.Maps;

namespace CyviRo.Android
{
	[Activity(ParentActivity = typeof(DrawerMainActivity))]
	public class LocationActivity : Activity, IOnMapReadyCallback
	{
		GoogleMap mMap;
		MarkerOptions mMarker;

		ImageButton mButtonBack;
		ImageButton mButtonConfirm;
		TextView mTitle;



		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.LocationLayout);

			mButtonBack = FindViewById<ImageButton>(Resource.Id.location_toolbar_back);
			mButtonConfirm = FindViewById<ImageButton>(Resource.Id.location_toolbar_confirm);
			mTitle = FindViewById<TextView>(Resource.Id.location_toolbar_title);
			mTitle.Text = Resources.GetString(Resource.String.Toolbar_Location);

			MapFragment mapFragment = FragmentManager.FindFragmentById<MapFragment>(Resource.Id.map);
			mapFragment.GetMapAsync(this);

			mButtonBack.SetImageResource(Resource.Drawable.ic_navigate_before);
			mButtonBack.Click += (a, b) => NavUtils.NavigateUpFromSameTask(this);
			mButtonConfirm.SetImageResource(Resource.Drawable.ic_confirm);


			// If the marker or its position is still null, saving throws NullReferenceException,
			// and a toast asking for a location is shown instead.
			mButtonConfirm.Click += (a, b) => {
				try
				{
					SaveLocationToPrefs();
				}
				catch (System.NullReferenceException)
				{
					Toast.MakeText(this, Resources.GetString(Resource.String.NoLocationSetError), ToastLength.Long).Show();
				}
			};
		}

		protected override void OnPause()
		{
			base.OnPause();
			RiseApplication.ActivityPaused(this);
		}

		protected override void OnResume()
		{
			GAHelper.TrackScreenChange("Location");
			base.OnResume();
			RiseApplication.ActivityResumed(this);

		}

		// this activity will implement onMapReady instead of passing an instance of OnMapReadyCallback
		public void OnMapReady(GoogleMap googleMap)
		{
			SetUpMap(googleMap);
		}

		void OnMapClick(object sender, GoogleMap.MapClickEventArgs e)
		{
			PlaceMarkerOnMap(e);
		}

		private void PlaceMarkerOnMap(GoogleMap.MapClickEventArgs e = null, LatLng location = null)
		{
			// was the map clicked?
			mMap.Clear();
			if (mMarker == null)
				mMarker = new MarkerOptions();
			if (location == null && e != null)
			{
				mMarker.SetPosition(new LatLng(e.Point.Latitude, e.Point.Longitude));
			}
			else if (location != null)
			{
				mMarker.SetPosition(location);
			}
			// if a tap was registered, or we want to place the marker at the center point
			if (mMarker.Position != null)
			{
				mMap.AddMarker(mMarker);
				// The first placed marker reveals the confirm button if it was hidden.
				if (mButtonConfirm != null && mButtonConfirm.Visibility != ViewStates.Visible)
					mButtonConfirm.Visibility = ViewStates.Visible;
				FocusCameraOnLocation(mMarker.Position);
			}
		}

		private void SetUpMap(GoogleMap map)
		{
			mMap = map;
			mMap.UiSettings.MapToolbarEnabled = false;
			mMap.UiSettings.MyLocationButtonEnabled = false;
			mMap.UiSettings.ZoomControlsEnabled = true;
			mMap.MapClick += OnMapClick;
			// place saved marker
			LatLng userLoc = GetLocationFromPrefs();
			PlaceMarkerOnMap(null, userLoc);
			// Confirm is visible at start only when a saved location exists.
			if (mMarker.Position != null)
			{
				mButtonConfirm.Visibility = ViewStates.Visible;
			}
			else
			{
				mButtonConfirm.Visibility = ViewStates.Invisible;
			}

		}

		private LatLng GetLocationFromPrefs()
		{
			ISharedPreferences settings = PreferenceManager.GetDefaultSharedPreferences(this);
			string savedLoc = settings.GetString("user_location", "not set");
			// Example: lat=48.1&lon=11.5 splits into lat=48.1 and lon=11.5, and dropping the first
			// four characters leaves 48.1 and 11.5 to parse.
			if (!savedLoc.Equals("not set")) // if it is set
			{
				string[] locSplit = savedLoc.Split(new char[] { '&' });
				double lat = double.Parse(locSplit[0].Remove(0, 4));
				double lon = double.Parse(locSplit[1].Remove(0, 4));
				return new LatLng(lat, lon);
			}
			return null;
		}

		private void SaveLocationToPrefs()
		{
			ISharedPreferences settings = PreferenceManager.GetDefaultSharedPreferences(this);
			ISharedPreferencesEditor editor = settings.Edit();
			// Same format that GetLocationFromPrefs reads and that
			// CustomActivity.OnLocationChanged writes.
			editor.PutString("user_location", "lat=" + mMarker.Position.Latitude + "&" + "lon=" + mMarker.Position.Longitude);
			editor.Commit();
			SetResult(Result.Ok);

			Finish();
		}

		private void FocusCameraOnLocation(LatLng markerPosition)
		{
			// Does nothing before the map is ready or when there is no position; otherwise it
			// animates to zoom level 12.
			if (mMap != null && markerPosition != null)
				mMap.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(markerPosition, 12f));
		}
	}
}
