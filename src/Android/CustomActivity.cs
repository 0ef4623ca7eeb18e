/*
 * Keeps the current device group's Bluetooth connection going while an activity is in the
 * foreground, and reports connection or scan progress in one indefinite snackbar. OnResume
 * subscribes to the Bluetooth queue and scan-failure events and registers a Bluetooth state
 * receiver; OnPause removes them again, so these handlers run only for the resumed activity.
 * ConnectOrScanSnack picks either the connecting or the scanning snackbar, and the two button
 * handlers rebuild its actions, toggling between a reconnect and a stop action. For location,
 * SaveLocationByServices builds a Google API client, OnConnected may call CheckLocationSettings,
 * and OnResult may then request one low-power fix, which OnLocationChanged stores in preferences.
 */
using System;
using System.Collections.Generic;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CyviRo;
using Debug = System.Diagnostics.Debug;
using Android.Gms.Location;
using Android.Gms.Common.Apis;
using Android.Gms.Common;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace CyviRo.Android
{
	/// <summary>
	/// Subclasses supply GetCurrentGroup and GetRootView. Most methods here use the GetCurrentGroup
	/// result directly with no null check, so it must return a Group instance.
	/// </summary>
	public abstract class CustomActivity : Activity, IBTEnabler, IResultCallback, IProvideRootView,
	ILocationListener, GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener, IProvideCurrentGroup
	{
		/// <summary>
		/// One snackbar is shared by the connecting and scanning variants. It is created on first
		/// use and after that only re-labelled and given new actions.
		/// </summary>
		public CustomSnackBar snackbar;
		public BTStatusBroadcastReceiver mBTStatusBroadcastReceiver;
		/// <summary>
		/// SaveLocationByServices sets this. When it is true, OnConnected rechecks the location
		/// settings even if a location is already saved, and then clears it.
		/// </summary>
		private bool mLocationOverrideRequested;
		protected AlertDialog ConnectingFailedDialog;
		protected AlertDialog enableLocationDialog;
		protected EventHandler LocationSettingEnabledEvent;
		protected EventHandler LocationSettingDisabledEvent;
		protected GoogleApiClient mGAC;
		protected ScanManager scanManager;
		public abstract Group GetCurrentGroup();
		/// <summary>
		/// While true, OnQueueEmpty skips reconnecting peripherals, and OnQueueTimeout neither
		/// clears the queue nor reconnects. The stop snackbar action sets it and the reconnect
		/// action clears it.
		/// </summary>
		public bool DontReconnect { get; set; }
		/// <summary>
		/// True only between OnResume and OnPause; nothing in this class reads it.
		/// </summary>
		public bool ShowScanDialog { get; set; }
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			WizardActivity.RequestedWizardStart = false;
			// Registers this activity and its group with the shared ScanManager instance; OnResume
			// repeats this so the newest resumed activity is the one recorded.
			scanManager = ScanManager.INSTANCE;
			scanManager.Update(this, GetCurrentGroup());
			mBTStatusBroadcastReceiver = new BTStatusBroadcastReceiver(this);
			BackgroundManager.ManageBackground(this, null);
			DontReconnect = false;
		}
		public abstract View GetRootView();
		protected override void OnPause()
		{
			base.OnPause();
			// Unsubscribes so that the static queue and scan events stop calling into a paused
			// activity.
			BTQueue.Timeout -= OnQueueTimeout;
			BTQueue.Empty -= OnQueueEmpty;
			ScanManager.ScanFailed -= OnScanFailed;
			ShowScanDialog = false;
			RiseApplication.ActivityPaused(this);
			try
			{
				// Unregistering a receiver that is not registered throws IllegalArgumentException;
				// that case is only logged.
				UnregisterReceiver(mBTStatusBroadcastReceiver);
			}
			catch (Java.Lang.IllegalArgumentException) // no broadcastreceiver to unregister
			{
				DebugInfo.Log(Class.SimpleName, "No broadcastreceiver to unregister");
			}
		}

		protected override void OnResume()
		{
			base.OnResume();
			// Removing each handler before adding it keeps a single subscription, even if OnResume
			// runs again without an OnPause in between.
			BTQueue.Timeout -= OnQueueTimeout;
			BTQueue.Timeout += OnQueueTimeout;
			BTQueue.Empty -= OnQueueEmpty;
			BTQueue.Empty += OnQueueEmpty;
			ShowScanDialog = true;
			scanManager.Update(this, GetCurrentGroup()); // update the active activity and its current group
			ScanManager.ScanFailed -= OnScanFailed;
			ScanManager.ScanFailed += OnScanFailed;
			RiseApplication.ActivityResumed(this); // updates the current activity
			RegisterReceiver(mBTStatusBroadcastReceiver, new IntentFilter(global::Android.Bluetooth.BluetoothAdapter.ActionStateChanged));
			// Auto-connects on resume only when Bluetooth is on, no location-settings resolution
			// is pending, and the group is non-empty and unconnected, with no scan and no firmware
			// update running.
			if (IsBluetoothEnabled() && !DrawerMainActivity.RequestedLocationResolution)
			{
				Group currentGroup = GetCurrentGroup();
				if (!currentGroup.IsEmpty && !currentGroup.IsConnected
					&& !BTManager.IsScanning && !DrawerMainActivity.IsFirmwareUpdateInProgress)
					RunOnUiThread(() => { currentGroup.Connect(); });
			}
			ConnectOrScanSnack();
		}
		public string GetLastSelectedGroupName()
		{
			// The fallback text is the name that Groups.GetGroupByName turns into an empty Group.
			return PreferenceManager.GetDefaultSharedPreferences(this).GetString("last_selected_group_name", "No Groups Added");
		}
		public void RequestEnableBluetooth()
		{
			RunOnUiThread(() =>
			{
				// BTResolveInProgress is set before the system prompt opens, so repeated calls
				// while the prompt is up do nothing. The prompt is also skipped while the wizard
				// runs or has been requested. The result comes back under Constants.EnableBT.
				if (RiseApplication.BTResolveInProgress == false && !WizardActivity.IsWizardRunning && WizardActivity.RequestedWizardStart == false)
				{
					RiseApplication.BTResolveInProgress = true;
					StartActivityForResult(new Intent(global::Android.Bluetooth.BluetoothAdapter.ActionRequestEnable), Constants.EnableBT);
				}
			});
		}

		// Checks if the task queue is empty.
		private void OnQueueEmpty(object sender, EventArgs e)
		{
			// Runs when the Bluetooth queue drains while the group is not connected. It connects
			// each peripheral that needs to be connected and is neither connected nor connecting.
			if (!GetCurrentGroup().IsConnected && !DrawerMainActivity.IsFirmwareUpdateInProgress && !DontReconnect)
			{
				Group g = GetCurrentGroup();
				DebugInfo.Log("Queue empty. Group IsConnected = " + g.IsConnected.ToString());
					if (!WizardActivity.IsWizardRunning)
					{
						// DontReconnect is raised around the loop, so a queue event handled while
						// the connects are issued does not start a second reconnect.
						DontReconnect = true;
					foreach (Device d in g.Peripherals)
					{
						if (d.NeedsToBeConnected && d.ConnectionState != ConnectionState.Connected && d.ConnectionState != ConnectionState.Connecting)
						{
							d.Connect();
						}
					}
					DontReconnect = false;
					}
			}
		}

		// Checks if the task takes too long.
		private void OnQueueTimeout(object sender, EventArgs e)
		{
			RunOnUiThread(() => {
				// If tasks are still queued when the timeout fires, and no firmware update is
				// running, the stuck queue is dropped and the whole group reconnects. This is
				// skipped while reconnection is suspended or the wizard is running.
				if (BTQueue.Count > 0 && !DrawerMainActivity.IsFirmwareUpdateInProgress)
			{
				Group g = GetCurrentGroup();
				DebugInfo.Log("Queue timed out. Group IsConnected = " + g.IsConnected.ToString());
					if (!DontReconnect && !WizardActivity.IsWizardRunning)
					{
					BTQueue.Clear();
					g.Connect();
				}
					
			}
			});
		}
		// Handles connectionSnackbar button clicks
		private void HandleSnackbarButton(string currentButton)
		{
			// The snackbar toggles between two action sets: the label passed in is the button to
			// offer, and pressing it offers the opposite one.
			if (currentButton == GetString(Resource.String.snackbar_reconnect))
			{
				// Reconnect action: clears DontReconnect. If Bluetooth is on, it connects the
				// group and resubscribes to its state changes; if not, it asks for Bluetooth.
				// Either way it then switches to the stop set. The second action in both sets
				// opens the help dialog unless the activity is finishing.
				snackbar.SetActions(new List<string> { GetString(Resource.String.snackbar_reconnect), GetString(Resource.String.snackbar_help) },
					new List<Action> { delegate {DontReconnect = false;
                            Group g = GetCurrentGroup();
                            if (IsBluetoothEnabled())
                            {
                                g.Connect();
                                g.ConnectionStateChanged -= OnConnectionStateChanged;
                                g.ConnectionStateChanged += OnConnectionStateChanged;
                            }
                            else
                            {
                                RequestEnableBluetooth();
                            }
                            HandleSnackbarButton(GetString(Resource.String.snackbar_disable));
                        }, delegate{if (!IsFinishing) { ConnectingFailedDialog = ConnectionFailedDialog().Show(); }} });
			}
			else // current button is disonnect
			{
				snackbar.SetActions(new List<string>{GetString(Resource.String.snackbar_disable), GetString(Resource.String.snackbar_help)},
					new List<Action>{delegate{DontReconnect = true; BTQueue.Clear();
								HandleSnackbarButton(GetString(Resource.String.snackbar_reconnect));

							}, delegate{if (!IsFinishing) { ConnectingFailedDialog = ConnectionFailedDialog().Show(); }}});
			}
		}
		// Builds the connection help dialog.
		public AlertDialog.Builder ConnectionFailedDialog()
		{
			// Returns a builder that has not been shown; callers show it and keep the dialog in
			// ConnectingFailedDialog. Because it is not cancelable, only the Cancel button closes
			// it.
			AlertDialog.Builder builder = new AlertDialog.Builder(this);
			builder.SetTitle(Resource.String.ConnectionTimeoutHelpTitle);
			Group currentlySelectedGroup = GetCurrentGroup();
			builder.SetMessage(Resources.GetString(Resource.String.ConnectionTimeoutHelp, currentlySelectedGroup.Name));
			builder.SetNegativeButton(Resource.String.Cancel, delegate { });
			builder.SetCancelable(false);
			return builder;
		}

		public void HideSnackbar()
		{
			// Dismisses only an existing, visible snackbar, so this may be called before any
			// snackbar has been made.
			if (snackbar != null && snackbar.IsShown)
				snackbar.Dismiss();
		}

		void OnConnectionStateChanged(object sender, EventArgs e)
		{
			// Only Group senders whose ShouldBeConnecting is true cause a snackbar refresh, and
			// that refresh runs through RunOnUiThread.
			if (sender.GetType() == typeof(Group))
			{
				Group g = sender as Group;
				if (g.ShouldBeConnecting)
					OnGroupConnectionStateChanged();
			}
		}
		void OnGroupConnectionStateChanged()
		{
			RunOnUiThread(() =>
			{
				ConnectOrScanSnack();
			});
		}
		public void CreateOrUpdateConnectingSnack(Group g)
		{
			// The group's connected-device count and total device count are the format arguments
			// of the text.
			String snackbarText = GetString(Resource.String.snackbar_connected_devices, g.ConnectedDevicesCount, g.Count);
			if (snackbar == null)
				snackbar = CustomSnackBar.Make(GetRootView(), snackbarText, BaseTransientBottomBar.LengthIndefinite);
			else
				snackbar.SetText(snackbarText);
			string buttontext = GetString(Resource.String.snackbar_disable);
			// Offers reconnect only when the group is fully idle: not connecting, connected or
			// reconnecting. Otherwise it offers stop.
			if (!GetCurrentGroup().IsConnecting() && !GetCurrentGroup().IsConnected && !GetCurrentGroup().IsReconnecting)
				buttontext = GetString(Resource.String.snackbar_reconnect);
			HandleSnackbarButton(buttontext);
		}
		public void ConnectOrScanSnack()
		{
			Group g = GetCurrentGroup();
			// Example: a group of 3 with 2 needed devices, both connected, gets the scanning
			// snackbar for the optional third device. If every device is needed, it shows scanning
			// only while a scan runs; otherwise it updates the connecting snackbar and hides it.
			// If not all needed devices are connected, the connecting snackbar is shown.
			if (g.NeededDevicesConnected) //If all connected, scan
			{
				if (g.Count != g.NeedToBeConnectedCount)
				{
					CreateOrUpdateScanningSnack(g);
				}
				else
				{
					if (BTManager.IsScanning)
					{
						CreateOrUpdateScanningSnack(g);
					}
					else
					{
						// Updating before hiding leaves the snackbar created and its text current
						// for the next time it is shown.
						CreateOrUpdateConnectingSnack(g);
						HideSnackbar();
					}
				}
			}
			else //Not all devices connected
			{
				ShowConnectedDevicesSnack(); //shows snackbar, if not shown, and connect/reconnect logic;
			}
		}
		public void CreateOrUpdateScanningSnack(Group g)
		{
			if (g != null)
			{
				//get devices foundetc
				String snackbarText = GetString(Resource.String.snackbar_missing_devices, ScanManager.GetGroupsFoundDevicesCount(g), g.Count);
				if (snackbar == null)
					snackbar = CustomSnackBar.Make(GetRootView(), snackbarText, BaseTransientBottomBar.LengthIndefinite);
				else
					snackbar.SetText(snackbarText);
				string buttontext = GetString(Resource.String.snackbar_disable);
				// While a scan runs the button offers stop; otherwise it offers reconnect, which
				// starts an in-range scan.
				if (!BTManager.IsScanning)
					buttontext = GetString(Resource.String.snackbar_reconnect);
				HandleSnackbarButtonMissingDevices(buttontext);
			}
		}
		public void ShowConnectedDevicesSnack()
		{
			Group g = GetCurrentGroup();
			// The group is read on the calling thread and the snackbar work runs on the UI thread.
			// CreateOrUpdateConnectingSnack makes sure the snackbar exists before IsShown is read.
			RunOnUiThread(() =>
			{
				CreateOrUpdateConnectingSnack(g);
				if (!IsFinishing && !snackbar.IsShown)
				{
					snackbar.Show();
				}
			});
		}
		public void ShowScanningDevicesSnack()
		{
			Group g = GetCurrentGroup();
			RunOnUiThread(() =>
			{
				CreateOrUpdateScanningSnack(g);
				if (!IsFinishing && !snackbar.IsShown)
				{
					snackbar.Show();
				}
			});
		}
		// Handles connectionSnackbar button clicks. 
		private void HandleSnackbarButtonMissingDevices(string currentButton)
		{
			RunOnUiThread(() =>
			{
				// Same toggling as HandleSnackbarButton, except that reconnect starts an in-range
				// scan through TryScanInRangeRises and stop ends the scan.
				if (currentButton == GetString(Resource.String.snackbar_reconnect))
				{
					snackbar.SetActions(new List<string> { this.GetString(Resource.String.snackbar_reconnect), GetString(Resource.String.snackbar_help) },
						new List<Action> { delegate {TryScanInRangeRises();
							HandleSnackbarButtonMissingDevices(GetString(Resource.String.snackbar_disable));
                        }, delegate {if(!IsFinishing){ ConnectingFailedDialog =	ConnectionFailedDialog().Show(); }} });
				}
				else // current button is disonnect
				{
					snackbar.SetActions(new List<string> { this.GetString(Resource.String.snackbar_disable), GetString(Resource.String.snackbar_help) },
						new List<Action> {
                        delegate { StopScanning(); HandleSnackbarButtonMissingDevices(GetString(Resource.String.snackbar_reconnect));},
							delegate {if(!IsFinishing){ ConnectingFailedDialog = ConnectionFailedDialog().Show();}}
					});
				}
			});

		}
		private void StopScanning()
		{
			BTManager.StopScanningForDevices();
			// After stopping, this raises ScanCompleted itself with a null sender, so its
			// listeners react as they do when a scan ends normally.
			BTManager.ScanCompleted?.Invoke(null, EventArgs.Empty);
		}

		private void OnScanFailed(object src, EventArgs e)
		{
			// A failed scan sets the buttons back to reconnect and re-shows the snackbar; if no
			// snackbar exists yet, nothing happens.
			if (snackbar != null)
			{
				HandleSnackbarButtonMissingDevices(GetString(Resource.String.snackbar_reconnect));
				if (!IsFinishing && !snackbar.IsShown)
					snackbar.Show();
			}
		}

		#region LOCATION (Not sure if this belongs in here).
		/// <summary>
		/// Handles <c>IResultCallback.onResult();</c> Location Settings state result.
		/// The result should tell you if the location overrides are enabled (LocationRequest).
		/// </summary>
		/// <param name="result">The location settings result.</param>
		public void OnResult(Java.Lang.Object result)
		{
			// The cast expects a LocationSettingsResult, which is what CheckLocationSettings
			// registers this object to receive.
			LocationSettingsResult locationSettingsResult = (LocationSettingsResult)result;
			Statuses status = locationSettingsResult.Status;
			ISharedPreferencesEditor editor;
			switch (status.StatusCode)
			{
				// Location settings are enabled. Please continue normally.
				case (LocationSettingsStatusCodes.Success):
					// On success, Android 6.0 (API 23) exactly raises LocationSettingEnabledEvent
					// for its subscribers; every other version requests a one-shot location fix.
					if (Build.VERSION.SdkInt == BuildVersionCodes.M)
					{
						LocationSettingEnabledEvent?.Invoke(this, EventArgs.Empty);
					}
					else
					{
						RequestUserLocation();
					}
					break;
				// Location settings are not satisfied, show the user a dialog to fix them. -> fix it
				case (LocationSettingsStatusCodes.ResolutionRequired):
					try
					{
						// The flag is set before the system dialog opens, and OnResume skips
						// auto-connect while it is set. The outcome arrives under
						// Constants.RequestCheckSettings. Exceptions from starting the resolution
						// are caught and ignored.
						DrawerMainActivity.RequestedLocationResolution = true;
						status.StartResolutionForResult(this, Constants.RequestCheckSettings);
					}
					catch (Exception) { }
					break;
				// Location settings are not satisfied, however no go-around (dialog window, Intent) exists to fix it.
				case (LocationSettingsStatusCodes.SettingsChangeUnavailable):
					// Location services are off due to Airplane mode enabled. Manual correction required.
					if (Build.VERSION.SdkInt == BuildVersionCodes.M
						&& global::Android.Provider.Settings.System.GetInt(ContentResolver, global::Android.Provider.Settings.System.AirplaneModeOn, 0) != 0)
					{
						AlertDialog.Builder builder = new AlertDialog.Builder(this);
						builder.SetTitle(Resource.String.Location_Error_Title);
						builder.SetMessage(Resource.String.AirplaneModeOn);
						builder.SetPositiveButton("OK", delegate{OnBackPressed();});
						if (!IsFinishing)
							RunOnUiThread(() => builder.Show());
					}
					editor = PreferenceManager.GetDefaultSharedPreferences(this).Edit();
					editor.PutBoolean("user_clicked_never", true);
					editor.Commit();
					if (this.GetType() == typeof(DrawerMainActivity))
						(this as DrawerMainActivity).UpdateWeatherViews();
					break;
			}
		}

		/// <summary>
		/// Check the device's current location settings, and gives the (optional) opportunity
		/// to upgrade the location requests to satisfy the <c>LocationRequest</c>(s) from the client
		/// (LocationRequest).
		/// </summary>
		protected void RequestUserLocation()
		{
			LocationServices.FusedLocationApi.RequestLocationUpdates(mGAC, BuildLocationRequest(), this);
		}

		/// <summary>
		/// Builds the location request.
		/// </summary>
		/// <returns>The location request.</returns>
		protected LocationRequest BuildLocationRequest()
		{
			LocationRequest request = new LocationRequest();
			// Low-power priority with a single update: the listener receives at most one location,
			// and then the request ends.
			request.SetPriority(LocationRequest.PriorityLowPower);
			request.SetNumUpdates(1);
			return request;
		}

		/// <summary>
		/// Scans for in-range rises. This requires Bluetooth and Location to be Enabled
		/// </summary>
		public void TryScanInRangeRises()
		{
			// From API 23, scanning needs coarse location permission. If it is granted, a scan
			// starts unless one is already running. If a rationale should be shown, an indefinite
			// snackbar asks first; otherwise the permission is requested directly. The result
			// comes back under Constants.LocationPermScanRequest.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
			{
				if (CheckSelfPermission(Manifest.Permission.AccessCoarseLocation) == global::Android.Content.PM.Permission.Granted)
				{
					if (!BTManager.IsScanning)
					{
						ScanInRangeRises();
					}
				}
				else if (ShouldShowRequestPermissionRationale(Manifest.Permission.AccessCoarseLocation))
				{
					if (!IsFinishing)
					{
						Snackbar.Make(this.Window.DecorView.RootView, Resource.String.PermissionSnack, BaseTransientBottomBar.LengthIndefinite)
							.SetAction("OK", new Action<View>((v) =>
							 RequestPermissions(new string[] { Manifest.Permission.AccessCoarseLocation }, Constants.LocationPermScanRequest))).Show();
					}
				}
				else
				{
					RequestPermissions(new string[] { Manifest.Permission.AccessCoarseLocation }, Constants.LocationPermScanRequest);
				}
			}
			else if (!BTManager.IsScanning)
			{
				ScanInRangeRises();
			}
		}

		/// <summary>
		/// Ensures that Bluetooth is enabled and then continues scan using activity manager
		/// </summary>
		private void ScanInRangeRises()
		{
			if (!IsBluetoothEnabled())
			{
				RequestEnableBluetooth();
				return;
			}
			// Clears the firmware-update flag, which otherwise blocks auto-connect and queue
			// recovery in this class.
			DrawerMainActivity.IsFirmwareUpdateInProgress = false;
			scanManager.ScanInRangeRises(GetCurrentGroup());
		}

		/// <summary>
		/// Starts scanning for in range rises on location enable.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void StartScanningOnLocationEnabled(object sender, EventArgs args)
		{
			// The handler unsubscribes itself first, so each subscription triggers at most one
			// scan.
			LocationSettingEnabledEvent -= StartScanningOnLocationEnabled;
			if (!BTManager.IsScanning)
			{
				ScanInRangeRises();
			}
		}

		/// <summary>
		/// Handles the location connected event (looks for saved overrides then requests
		///   the user's location via <c>RequestUserLocation</c>).
		/// </summary>
		/// <param name="connectionHint">Connection hint.</param>
		public void OnConnected(Bundle connectionHint)
		{
			ISharedPreferences settings = PreferenceManager.GetDefaultSharedPreferences(this);
			string lastLocation = "location not set";
			string userDeniedGPSOverride = settings.GetString("negative_location_key", "no negative response");
			if (settings.Contains("user_location"))
			{
				lastLocation = settings.GetString("user_location", "location not set");
			}
			// && binds tighter than ||, so a requested override alone forces the check. Otherwise
			// the check runs only when no location is saved and the user has not declined.
			if (lastLocation.Equals("location not set") && userDeniedGPSOverride.Equals("no negative response") || mLocationOverrideRequested)
			{
				CheckLocationSettings();
				mLocationOverrideRequested = false;
			}
		}

		/// <summary>
		/// Handles location connection suspended events.
		/// </summary>
		/// <param name="cause">Cause.</param>
		public void OnConnectionSuspended(int cause)
		{
		}

		/// <summary>
		/// Handles location connection failed events
		/// </summary>
		/// <param name="result">Result.</param>
		public void OnConnectionFailed(ConnectionResult result)
		{
		}

		/// <summary>
		/// Checks the user's location settings for override requirements
		/// (<c>RequestUserLocation</c> / <c>OnResult</c>).
		/// </summary>
		protected void CheckLocationSettings()
		{
			// Without a client, SaveLocationByServices creates and connects one; its OnConnected
			// may then call back here with mGAC set.
			if (mGAC != null)
			{
				// set up the request builder
				LocationSettingsRequest.Builder builder = new LocationSettingsRequest.Builder();
				builder.AddLocationRequest(BuildLocationRequest());
				LocationSettingsRequest request = builder.Build();
				LocationServices.SettingsApi.CheckLocationSettings(mGAC, request).SetResultCallback(this);
			}
			else
			{
				SaveLocationByServices();
			}
		}

		protected void SaveLocationByServices(bool overridePrevLoc = false)
		{
			mLocationOverrideRequested = overridePrevLoc;
			// This activity acts as the context, the connection callback and the failure listener;
			// any earlier client is replaced.
			mGAC = new GoogleApiClient.Builder(this, this, this)
			.AddApi(LocationServices.API)
			.Build();
			mGAC.Connect();
		}

		/// <summary>
		/// Handles location changed events; updates the location saved in app memory.
		/// </summary>
		/// <param name="location">Location.</param>
		public void OnLocationChanged(global::Android.Locations.Location location)
		{
			ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(this).Edit();
			// Stored as lat=…&lon=…, the form LocationActivity.GetLocationFromPrefs parses.
			editor.PutString("user_location", "lat=" + location.Latitude + "&" + "lon=" + location.Longitude);
			editor.Commit();
			if (this.GetType() == typeof(DrawerMainActivity))
				(this as DrawerMainActivity).UpdateWeatherViews();
		}

		/// <summary>
		/// Determines whether the Bluetooth adapter is enabled.
		/// </summary>
		/// <returns><c>true</c> if is bluetooth enabled; otherwise, <c>false</c>.</returns>
		public bool IsBluetoothEnabled()
		{
			// Reads the adapter state on every call; nothing is cached.
			global::Android.Bluetooth.BluetoothManager btManager = Application.Context.GetSystemService(Context.BluetoothService) as global::Android.Bluetooth.BluetoothManager;
			return btManager.Adapter.IsEnabled;
		}
		#endregion
	}
}
