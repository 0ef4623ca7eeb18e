/*
 * Launcher screen that prepares process-wide state, then hands over to the main screen. On create,
 * it loads or creates the install id and starts analytics and crash reporting, falling back to
 * analytics exception reporting if crash setup throws. It then creates and updates database tables
 * and rebuilds the in-memory group list from stored groups and devices. On resume, it shows a
 * banner activity the first time and the drawer screen afterwards; NoHistory keeps the splash off
 * the back stack.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Content.PM;
using Android.Content;
using Android.Preferences;

namespace CyviRo.Android
{
	[Activity(MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait,
		Theme = "@style/Theme.Splash", LaunchMode = LaunchMode.SingleInstance)]
	public class SplashScreen : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			SetUpGuid();

			GAHelper.Init(this);

			try {
				InitialiseHockeyapp();
			} catch {
				GAHelper.TrackHockeyAppInitFailEvent();
				GAHelper.EnableUnhandledExceptionReporting();
			}
			base.OnCreate(savedInstanceState);

			RequestWindowFeature(WindowFeatures.NoTitle);

			SetUpDbTables();

			CheckForDbUpdates();

			SetUpModel();
		}

		protected override void OnResume()
		{
			GAHelper.TrackScreenChange("Splash");
			base.OnResume();

			ISharedPreferences prefs = GetPreferences(FileCreationMode.Private);

			bool bannerShown = prefs.GetBoolean("gardelor_banner_shown", false);

			if(bannerShown) {
				StartActivity(typeof(DrawerMainActivity));
			} else {
				// The flag is written before the banner starts, so the banner appears once even if
				// the user leaves it early.
				prefs.Edit().PutBoolean("gardelor_banner_shown", true).Commit();
				StartActivity(typeof(GardelorBannerActivity));
			}
		}

		private void InitialiseHockeyapp()
		{
			HockeyApp.Android.CrashManager.Register(this, "YOUR_HOCKEYAPP_APP_ID", new CrashListener());
			HockeyApp.Android.CrashManager.TerminateOnUnobservedTaskException = false;
		}

		private void SetUpDbTables()
		{
			RiseDB.SetUpTables();
		}

		private void CheckForDbUpdates()
		{
			RiseDB.CheckForUpdates();
		}

		private void SetUpModel()
		{
			var dbGroups = RiseDB.GetAllGroups();
			var dbDevices = RiseDB.GetAllDevices();

			// Clearing first stops a repeated creation from duplicating groups; each group
			// receives the devices whose GroupName matches, and AddDevice also computes its State.
			Groups.List.Clear();

			foreach (var group in dbGroups) {
				foreach (var device in dbDevices) {
					if (device.GroupName == group.Name) {
						group.AddDevice(device);
					}
				}
				Groups.Add(group);
			}

			RiseApplication.UniqueScannedDevices=RiseDB.GetTodaysScanRecords();
			RiseApplication.UniqueConnectedDevices=RiseDB.GetTodaysConnectRecords();

			BatteryOperations.InitBatteryRecords();
		}

		private void SetUpGuid()
		{
			string guid = PreferenceManager.GetDefaultSharedPreferences(this).GetString("uuid_key", "");

			// An empty stored value means no id yet; the new GUID is saved so later launches reuse
			// it.
			if (guid.Length == 0) {
				guid = System.Guid.NewGuid().ToString();
				PreferenceManager.GetDefaultSharedPreferences(this).Edit().PutString("uuid_key", guid).Commit();
			}

			RiseApplication.Guid = guid;
		}

		/// <summary>
		/// Reports include device data and are uploaded without asking the user.
		/// </summary>
		class CrashListener : HockeyApp.Android.CrashManagerListener
		{
			public override bool IncludeDeviceData()
			{
				return true;
			}

			public override bool ShouldAutoUploadCrashes()
			{
				return true;
			}

			public override void OnCrashesSent()
			{
				DebugInfo.Log("Crash report sent to hockeyapp.");
			}
		}
	}
}
