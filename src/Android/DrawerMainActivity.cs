/*
 * This activity is the main screen for the selected group of Bluetooth devices. It shows the group
 * with a seek bar that sets the group's state, a left drawer for picking groups, a right drawer
 * for the devices and triggers screens, and a weather panel. The selected group is kept in the
 * `group` field and saved in preferences under "last_selected_group_name"; every switch detaches
 * the old group's handlers and attaches the new one's. Firmware updates run through a static queue
 * that is consumed from its last element: each completed transfer removes that device, and the
 * collection-changed handler starts the next device until the queue is empty. Weather is fetched
 * from a location string stored in preferences, and the result fills the panel and saves sunrise
 * and sunset times.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Net;
using Android.Support.V4.Widget;
using Android.Content;
using Android.Views;
using Android.Preferences;
using System.Json;
using System.IO;
using Android.Runtime;
using Android.Support.V7.App;
using LinearLayout = Android.Widget.LinearLayout;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Android.Gms.Maps;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Support.V4.Content;
using Uri = System.Uri;
using Android.Locations;
using System.Collections.Generic;
using Android.Bluetooth;
using Android.Database;
using System.Collections.ObjectModel;
using EventArgs = System.EventArgs;
using Java.Util;
using System.Collections.Specialized;
using Android.Provider;
using Android.Media;
using Android.Graphics.Drawables.Shapes;
using Android.Animation;
using Java.Interop;
using Android.Support.Design.Widget;
using Version = System.Version;
using Java.Util.Zip;
using Android.Util;
using TaskStackBuilder = Android.Support.V4.App.TaskStackBuilder;

namespace CyviRo.Android
{
	[Activity(ScreenOrientation=ScreenOrientation.Portrait, LaunchMode=global::Android.Content.PM.LaunchMode.SingleTask)]
	public partial class DrawerMainActivity : CustomActivity, SeekBar.IOnSeekBarChangeListener
	{

		/// <summary>
		/// Minutes that must pass before OnResume fetches weather again; lastWeatherUpdate starts
		/// at DateTime.MinValue, so the first resume always fetches.
		/// </summary>
		const int WEATHER_UPDATE_TIME = 15;
		/// <summary>
		/// Offset between seek bar progress and group state. With Max set to 104, state 0..100 maps
		/// to progress 4..104; for example, state 50 shows as 54, and releasing the thumb at 54
		/// calls MoveTo(50).
		/// </summary>
		const int SEEKBAR_EXTRA = 4;


		/// <summary>
		/// openDebugCounter counts taps on the title, and the fifth tap opens the debug screen.
		/// mUsersChoiceLocDialog holds the index picked in the location dialog, where 0 means the
		/// map picker; it is reset to 0 after every use.
		/// </summary>
		int openDebugCounter = 0, mUsersChoiceLocDialog = 0;
		/// <summary>
		/// timesStateChangedCalled counts group StateChanged events so the bar moves once per round
		/// of device reports. initialDevicesToUpdateCount is the size of the firmware batch when it
		/// started, is used for "n of m" titles, and survives recreation through the saved bundle.
		/// </summary>
		int timesStateChangedCalled = 0, initialDevicesToUpdateCount = 0;
		/// <summary>
		/// returnFromDeny marks a refused storage permission, so OnResume reconnects instead of
		/// showing update progress. mReconnectRequested blocks repeated DisconnectAndReconnect
		/// calls until a Connected event clears it.
		/// </summary>
		bool returnFromDeny = false, mReconnectRequested = false;

		/// <summary>
		/// Static, so their values outlive this instance; IsFirmwareUpdateInProgress suppresses the
		/// connection snack and the automatic reconnect while devices disconnect for an update.
		/// </summary>
		public static bool WasBackPressed, IsFirmwareUpdateInProgress, RequestedLocationResolution;

		/// <summary>
		/// The currently selected group; when no group exists this is a placeholder named "No
		/// Groups Added" that is not in Groups.List.
		/// </summary>
		Group group;
		DateTime lastWeatherUpdate;

		LeftDrawerAdapter leftDrawerAdapter;
		RightDrawerAdapter rightDrawerAdapter;

		View rightDrawerClickConsumer;
		Button deleteGroupButton;
		SeekBar seekBar;
		ListView leftDrawerListView;
		ListView rightDrawerListView;
		TextView temperature, date, weatherError, textViewTitle;
		ImageView weatherIcon, bgPhoto;
		ImageButton imageButtonLeft, imageButtonRight, lowBatteryButton;
		DrawerLayout drawerLayout;
		LinearLayout leftDrawer;
		LinearLayout rightDrawer;
		LinearLayout weatherLayout;
		/// <summary>
		/// Kept as fields so IsAnyDialogShowing can check them before a reconnect or a new prompt.
		/// </summary>
		AlertDialog sameGroupDialog, updateAvailableDialog, dfuErrorDialog, DFUAbortedDialog;
		public ProgressDialog UpdatingFirmwareDialog;

		BatteryOperations batOps;

		/// <summary>
		/// Holds the devices chosen for update across the asynchronous storage-permission request;
		/// OnRequestPermissionsResult reads it back.
		/// </summary>
		List<Device> DevicesToUpdate;

		/// <summary>
		/// Static queue of devices still to update, so a batch survives activity recreation; the
		/// last element is always the device being updated.
		/// </summary>
		static ObservableCollection<Device> waitingToUpdateCollection;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			// Created before anything else, so a later permission result never finds this list
			// null.
			DevicesToUpdate = new List<Device>();
			base.OnCreate (savedInstanceState);
			BTManager.DrawerMainActivity = this;
			SetContentView (Resource.Layout.MainLayout);

			imageButtonLeft = FindViewById<ImageButton> (Resource.Id.menu_left);
			imageButtonLeft.SetImageResource (Resource.Drawable.group_indicator_white);
			imageButtonRight = FindViewById<ImageButton> (Resource.Id.menu_right);
			imageButtonRight.SetImageResource (Resource.Drawable.settingsdrawerbutton);
			lowBatteryButton = FindViewById<ImageButton>(Resource.Id.low_battery_button);

			// Resolved before the title is set; this may be the placeholder group when nothing is
			// stored.
			group = GetLastSelectedGroup ();
			textViewTitle = FindViewById<TextView> (Resource.Id.group_name_text);
			textViewTitle.Text = group.Name;
			// Computed once from the screen metrics and used to stretch both drawer shadow images
			// to the same width.
			var width = CalculateDrawerShadowWidth ();
			drawerLayout = FindViewById<DrawerLayout> (Resource.Id.my_drawer_layout);
			drawerLayout.SetScrimColor (ContextCompat.GetColor (this, Resource.Color.customBlackTransparent));
			drawerLayout.SetDrawerShadow (GetScaledBitmapDrawable (Resource.Drawable.leftshadow, width), (int)GravityFlags.Left);
			drawerLayout.SetDrawerShadow (GetScaledBitmapDrawable (Resource.Drawable.rightshadow, width), (int)GravityFlags.Right);
			leftDrawerAdapter = new LeftDrawerAdapter (this);	
			leftDrawer = FindViewById<LinearLayout> (Resource.Id.left_drawer);
			leftDrawerListView = leftDrawer.FindViewById<ListView> (Resource.Id.list_view);
			leftDrawerListView.Adapter = leftDrawerAdapter;	
			rightDrawer = FindViewById<LinearLayout> (Resource.Id.right_drawer);
			rightDrawerAdapter = new RightDrawerAdapter (this);	
			rightDrawerListView = rightDrawer.FindViewById<ListView> (Resource.Id.list_view2);
			rightDrawerListView.Adapter = rightDrawerAdapter;
			rightDrawerListView.AddFooterView (new View (this));
			deleteGroupButton = rightDrawer.FindViewById<Button> (Resource.Id.delete_button);
			weatherLayout = FindViewById<LinearLayout> (Resource.Id.weather_layout_horizontal);
			weatherError = FindViewById<TextView> (Resource.Id.weather_error);
			temperature = FindViewById<TextView> (Resource.Id.temperature_text);
			date = FindViewById<TextView> (Resource.Id.date_text);
			weatherIcon = FindViewById<ImageView> (Resource.Id.weather_image);
			bgPhoto = FindViewById<ImageView> (Resource.Id.sun_background);
			BackgroundManager.ManageBackground (this, bgPhoto);

			seekBar = FindViewById<SeekBar> (Resource.Id.seekBar1);
			seekBar.SetOnSeekBarChangeListener (this);
			// Max is 100 plus the offset, and the thumb starts at the offset, which is group state
			// 0.
			seekBar.Max = 100 + SEEKBAR_EXTRA;
			seekBar.Progress = SEEKBAR_EXTRA;
			rightDrawerClickConsumer = FindViewById (Resource.Id.right_drawer_click_consumer);
			// An empty handler makes the view clickable, so taps on it are consumed instead of
			// reaching the views beneath.
			rightDrawerClickConsumer.Click += (a, b) => { };
			timesStateChangedCalled = 0;


			// Each subscription made here is removed in OnDestroy; keep the two lists matched when
			// adding handlers.
			imageButtonLeft.Click += DrawerToggleItemClick;
			imageButtonRight.Click += DrawerToggleItemClick;
			lowBatteryButton.Click += OnLowBatteryButtonClick;
			deleteGroupButton.Click += DeleteDialog;
			textViewTitle.Click += OpenDebugLog;

			leftDrawerListView.ItemClick += OnLeftMenuSelect;
			rightDrawerListView.ItemClick += OnRightMenuSelect;
			weatherLayout.Click += CheckLocation;
			weatherError.Click += CheckLocation;

			batOps = new BatteryOperations();

			// Only the batch size is restored here; the queue itself is static and is not stored
			// in the bundle.
			RestoreOTAStateValues(savedInstanceState);
		}

			
		protected override void OnDestroy ()
		{
			base.OnDestroy ();

			// Mirrors the subscriptions made in OnCreate one for one.
			imageButtonLeft.Click -= DrawerToggleItemClick;
			imageButtonRight.Click -= DrawerToggleItemClick;
			lowBatteryButton.Click -= OnLowBatteryButtonClick;
			deleteGroupButton.Click -= DeleteDialog;
			textViewTitle.Click -= OpenDebugLog;

			leftDrawerListView.ItemClick -= OnLeftMenuSelect;
			rightDrawerListView.ItemClick -= OnRightMenuSelect;
			weatherLayout.Click -= CheckLocation;
			weatherError.Click -= CheckLocation;
		}
			

		protected override void OnResume ()
		{
			GAHelper.TrackScreenChange ("Main");
			base.OnResume ();

			// With no peripherals stored at all, the setup wizard opens. It uses request code
			// PossibleGroupChange, like the devices screen, and its result can switch the group.
			if (Groups.TotalPeripherals == 0) {
				// RequestedWizardStart is set just after the activity is requested.
				StartActivityForResult (typeof(WizardActivity), Constants.PossibleGroupChange);
				WizardActivity.RequestedWizardStart = true;
			} else {
				// Reads the device location only when permission is already granted; it never
				// prompts here.
				TrySaveLocationByServices ();
			}

			WasBackPressed = false;
			// A scan starts only when the group is not connected, no scan is running, the location
			// dialog is not up, and none of the group's devices are known to be in range.
			if(!GetCurrentGroup().IsConnected && !BTManager.IsScanning)
			{
				if (enableLocationDialog == null || !enableLocationDialog.IsShowing) 
				{
					if (!DeviceList.AreGroupsDevicesInRange (GetCurrentGroup ())) 
					{
						TryScanInRangeRises ();
					}
				}
			}

			base.OnResume ();
			WasBackPressed = false;
			DontReconnect = false;

			// A non-empty queue with Bluetooth on means a batch started earlier, possibly by
			// another instance, is still pending.
			if (waitingToUpdateCollection != null) {
				if (waitingToUpdateCollection.Count > 0 && IsBluetoothEnabled()) {
					IsFirmwareUpdateInProgress = true;
				}
			}
			// Aborted, Error and Idle all end the update; the first two also show their dialog
			// here, since their events may have arrived while the handlers were detached during
			// pause.
			if (DFUProgressReceiver.LastKnownState == DFUProgressReceiver.ProgressState.Aborted || DFUProgressReceiver.LastKnownState == DFUProgressReceiver.ProgressState.Error ||  DFUProgressReceiver.LastKnownState == DFUProgressReceiver.ProgressState.Idle)
			{             
				IsFirmwareUpdateInProgress = false;
				if (DFUProgressReceiver.LastKnownState == DFUProgressReceiver.ProgressState.Aborted)
				{
					OnOTAAborted (this, EventArgs.Empty);
				} else if (DFUProgressReceiver.LastKnownState == DFUProgressReceiver.ProgressState.Error)
				{
					OnOTAError (this, new IntEventArg(DFUProgressReceiver.PossibleErrorCode));
				}
			} else if (IsFirmwareUpdateInProgress && !returnFromDeny) {
				ShowUpdatingFirmwareDialog (this.initialDevicesToUpdateCount);
				AddOTAHandlers ();
				if (DFUProgressReceiver.LastKnownState == DFUProgressReceiver.ProgressState.Completed && waitingToUpdateCollection.Count > 0) {
					waitingToUpdateCollection.Remove (waitingToUpdateCollection.Last ());
				}
			}
			else if (IsFirmwareUpdateInProgress && returnFromDeny) {
				// After a refused storage permission, the group is reconnected if Bluetooth is on;
				// otherwise Bluetooth is requested.
				if (IsBluetoothEnabled ()) {
					group.Connect ();
				} else {
					RequestEnableBluetooth ();
				}
			}

			// Re-attached on every resume because OnPause removes them.
			AddGroupsHandlers ();
			RunOnUiThread (UpdateSeekbarPosition);
			if (ShouldDisableSeekbar ()) {
				seekBar.Enabled = false;
			} else {
				seekBar.Enabled = true;
			}

			if (IsBluetoothEnabled ()) {
				// A pending location-resolution request skips this UpdateGroups call once; the
				// flag is cleared a few lines below.
				if (!RequestedLocationResolution) {
					UpdateGroups ();
				}
			} else {
				IsFirmwareUpdateInProgress = false;
				RequestEnableBluetooth ();
			}

			// For example, with the last fetch at 10:00, a resume at 10:14 keeps the old data and
			// a resume at 10:15 fetches again.
			if ((DateTime.Now - lastWeatherUpdate).TotalMinutes >= WEATHER_UPDATE_TIME) {
				UpdateWeatherViews ();
			}
			RequestedLocationResolution = false;

			if (GetCurrentGroup () != null) {
				UpdateBatteryImage (GetCurrentGroup ());
			}

			leftDrawerAdapter.NotifyDataSetChanged ();
		}

		protected override void OnPause ()
		{
			base.OnPause ();
			// The progress dialog is dropped on pause; OnResume or the next progress event builds
			// a new one.
			if (UpdatingFirmwareDialog != null && UpdatingFirmwareDialog.IsShowing) {
				UpdatingFirmwareDialog.Dismiss ();
			}
			// OTA and group events are not handled while paused;
			// DFUProgressReceiver.LastKnownState lets OnResume catch up on what happened
			// meanwhile.
			RemoveOTAHandlers ();
			drawerLayout.CloseDrawers ();

			RiseApplication.ActivityPaused (this);
			RemoveGroupsHandlers ();
		}

		public override void OnBackPressed ()
		{
			// Set before the base call so other code can see that the activity is closing by back
			// navigation; OnResume clears it.
			WasBackPressed = true;
			base.OnBackPressed ();
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			// Stores the firmware batch size so the "n of m" titles stay right after recreation.
			SaveOTAStateValues (outState);
			base.OnSaveInstanceState (outState);
		}

		/// <summary>
		/// Called when the group begins asynchronous connects
		/// </summary>
		void OnGroupConnecting ()
		{
			// The connection snack is skipped during a firmware update, because devices connect
			// and disconnect deliberately then.
			RunOnUiThread (() => {
				if (!IsFirmwareUpdateInProgress) {
					ShowConnectedDevicesSnack ();
				}
			});
		}

		/// <summary>
		/// When the connection state of one of the devices belonging to the group changes
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event args.</param>
		void OnGroupConnectionStateChanged (object sender, ConnectionEventArgs e)
		{
			// The switch uses the state of the device that raised the event, not a group-wide
			// state; Disconnecting and Reconnecting are ignored.
			var state = e.Device.ConnectionState;
			switch (state) {
			case ConnectionState.Connected:
				OnGroupConnected (sender as Group);
				break;
			case ConnectionState.Connecting:
				OnGroupConnecting ();
				break;
			case ConnectionState.Disconnecting:
			case ConnectionState.Reconnecting:
				break;
			case ConnectionState.Disconnected:
				OnGroupDisconnected (sender, e);
				break;
			}
		}

		/// <summary>
		/// Decides from all peripherals, connected or not; resource id 0 clears the image.
		/// </summary>
		void UpdateBatteryImage (Group g)
		{
			// To display batter level image once group is connected
			if (batOps.ShouldDisplayLowBatteryIndicator (g.Peripherals.ToList ())) {
				RunOnUiThread (() => {
					lowBatteryButton.SetImageResource(Resource.Drawable.low_battery);
				});
				
			} else {
				RunOnUiThread (() => {
					// To remove low battery image
					lowBatteryButton.SetImageResource(0);
				});
			}
		}

		void OnGroupConnected (Group g)
		{
			// Clears the reconnect guard so the next disconnection may trigger a reconnect again.
			mReconnectRequested = false;

			RunOnUiThread (() => {
				ConnectOrScanSnack();
			});
			UpdateBatteryImage(g);
			RunOnUiThread (() => {
				seekBar.Enabled = true;
			});
			UpdateSeekbarPosition ();
			AddGroupsHandlers ();
			// The battery alert covers only connected devices, and the firmware prompt appears
			// only when the group reports that the devices it needs are connected.
			if (g.NeededDevicesConnected) {
				batOps.ShowBatteryAlertIfNeeded (this, g.Peripherals.Where (d => d.ConnectionState == ConnectionState.Connected).ToList ());
				List<Device> outOfDateDevices = g.GetOutOfDateDevices ();
				if (outOfDateDevices.Count > 0) {
					AskForFirmwareUpdate (outOfDateDevices);
				}
			}
		}


		/// <summary>
		/// When the group ends disconnecting
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event args.</param>
		void OnGroupDisconnected (object sender, EventArgs e)
		{
			RunOnUiThread (() => {
				// An update prompt for a group that just dropped is closed.
				if (updateAvailableDialog != null && updateAvailableDialog.IsShowing) {
					updateAvailableDialog.Dismiss();
				}

				if (ShouldDisableSeekbar ()) {
					seekBar.Enabled = false;
				}
				// Reconnects once, and only when none of these holds: reconnect disabled, firmware
				// update running, a tracked dialog showing, or a reconnect already requested.
				if (!DontReconnect && !IsFirmwareUpdateInProgress && !IsAnyDialogShowing() && !mReconnectRequested) {
					mReconnectRequested = true;
					group.DisconnectAndReconnect ();
				}
			});
		}

		/// <summary>
		/// When the state of the group has changed
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event args.</param>
		void OnGroupStateChanged (object sender, EventArgs e)
		{
			RunOnUiThread (() => {
				// The counter changes only on the UI thread. The bar is moved once per group.Count
				// events; for example, with 3 devices it moves on the 3rd, 6th and later
				// multiples.
				timesStateChangedCalled++;
				if (timesStateChangedCalled >= group.Count) {
					timesStateChangedCalled = 0;
					UpdateSeekbarPosition ();
				}
			});
		}

		/// <summary>
		/// Updates the seekbar position based off the current state of the group
		/// </summary>
		void UpdateSeekbarPosition ()
		{
			// Adds the seek bar offset, so state 0 lands on progress 4.
			UpdateSeekbarPosition (group.State + SEEKBAR_EXTRA);
		}

		/// <summary>
		/// Updates the the seekbar by animating it from its current position to that given by the parameter
		/// </summary>
		/// <param name="position">Position.</param>
		void UpdateSeekbarPosition (int position)
		{
			// Animates the "Progress" property from where the thumb is now to the target over 100
			// ms; the animation itself is started on the UI thread.
			var animator = ObjectAnimator.OfInt (seekBar, "Progress", seekBar.Progress, position);
			animator.SetDuration (100);
			RunOnUiThread (() => {
				animator.Start ();
			});
		}			

		/// <summary>
		/// Opens the delete dialog for removing the current group
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		void DeleteDialog (object sender, EventArgs args)
		{
			var builder = new AlertDialog.Builder (this);
			builder.SetTitle (Resource.String.alert_dialog_delete_group_title);
			// The message is the resource text followed by the group name in quotes and a question
			// mark.
			builder.SetMessage (this.Resources.GetString (Resource.String.alert_dialog_delete_group_message) 
				+ " \"" + group.Name + "\"?");
			builder.SetPositiveButton (Resource.String.alert_dialog_delete_button, (o, e) => {
				DeleteGroup ();
			});
			builder.SetNegativeButton (Resource.String.buttonTextNo, (o, e) => {
			});
			// No dialog is shown while the activity is finishing; other dialogs in this activity
			// follow the same check.
			if (!IsFinishing) {
				builder.Create().Show ();
			}
		}

		/// <summary>
		/// Opens the debug log
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Arguments.</param>
		void OpenDebugLog (object sender, EventArgs e)
		{
			// The fifth tap opens the debug screen and restarts the count.
			openDebugCounter += 1;
			if (openDebugCounter >= 5) {
				StartActivity (typeof(DebugActivity));
				openDebugCounter = 0;
			}
		}

		/// <summary>
		/// Called when a selection is made in the left side menu
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Arguments.</param>
		void OnLeftMenuSelect (object sender, AdapterView.ItemClickEventArgs e)
		{
			// Both drawers route to SelectItem, which uses the open drawer to decide what the
			// position means.
			SelectItem (e.Position);
		}

		/// <summary>
		/// Called when a selection is made in the right side menu
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Arguments.</param>
		void OnRightMenuSelect (object sender, AdapterView.ItemClickEventArgs e)
		{
			SelectItem (e.Position);
		}

		/// <summary>
		/// Deletes the group from the database and the current Groups list
		/// </summary>
		void DeleteGroup ()
		{
			// The group is removed from storage and from the list before anything disconnects, so
			// the finishing step picks the next group only from the ones that remain.
			RiseDB.DeleteGroupFromDb (group);
			Groups.Delete (group);

			//We need to disconnect all devices. Removing it from the list does not do this
			if (group.IsConnected) {
				// Connected case: the group-level handler completes the deletion once the group
				// reports disconnection; removing it before adding keeps it to a single
				// subscription.
				RemoveGroupsHandlers ();
				group.ConnectionStateChanged -= OnDeleteGroupDisconnected;
				group.ConnectionStateChanged += OnDeleteGroupDisconnected;
				group.Disconnect ();
			} else
			{
				// Not connected: each device that still holds a Gatt is disconnected on its own,
				// and the last one to reach Disconnected finishes the deletion. With no such
				// device, deletion finishes at once.
				group.ConnectionStateChanged -= OnGroupDisconnected;
				bool awaitingDisconnect = false;
				if (group != null)
				{
					foreach (var device in group.Peripherals)
					{
						if (device.Gatt != null)
						{ // FW update may be happening on this device's Gatt
							awaitingDisconnect = true;
							// The firmware handler is detached so this disconnect does not start a
							// device update.
							device.ConnectionStateChanged -= updateDisconnectingDeviceFirmware;
							device.ConnectionStateChanged += AttemptOnDeleteGroupDisconnected;
							device.Disconnect();
						}
					}
					if (!awaitingDisconnect)
					{
						OnDeleteGroupDisconnected(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Opens and/or closes a drawer with a sliding animation
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Arguments.</param>
		void DrawerToggleItemClick(object sender, EventArgs e)
		{
			// Opening one drawer always closes the other, so at most one is open and SelectItem
			// can tell them apart.
			if (sender == imageButtonRight) {
				drawerLayout.CloseDrawer (leftDrawer);
				if (drawerLayout.IsDrawerOpen (rightDrawer)) {
					drawerLayout.CloseDrawer (rightDrawer);
				} else {
					drawerLayout.OpenDrawer (rightDrawer);
				}
			}
			else if (sender == imageButtonLeft) {
				drawerLayout.CloseDrawer (rightDrawer);
				if (drawerLayout.IsDrawerOpen (leftDrawer)) {
					drawerLayout.CloseDrawer (leftDrawer);
				} else {
					drawerLayout.OpenDrawer (leftDrawer);
				}
			}
		}

		void OnLowBatteryButtonClick(object sender, EventArgs e)
		{
			OpenDevicesActivity ();
		}

		void OpenDevicesActivity()
		{
			Intent intent = new Intent(this, typeof(DevicesActivity));
			intent.PutExtra ("group_name", "No Groups Added");
			intent.PutExtra ("group_name", group.Name);
			// The list entry with this name is replaced by the current instance, so the opened
			// screen sees the same object; a result with code PossibleGroupChange may then switch
			// groups.
			int groupIndex = Groups.List.FindIndex (x => x.Name == group.Name);
			// The placeholder shown when no group exists is not in the list.
			if (groupIndex >= 0) {
				Groups.List [groupIndex] = group;
			}
			StartActivityForResult (intent, Constants.PossibleGroupChange);
		}

		void AttemptOnDeleteGroupDisconnected (object source, EventArgs args)
		{
			// Each device unsubscribes once it reaches Disconnected, and the deletion finishes
			// only when every peripheral is disconnected. For example, with two devices, the first
			// event returns early because the second is still connected, and the second event
			// finishes the deletion.
			Device device = source as Device;
			if (device.ConnectionState == ConnectionState.Disconnected)
			{
				device.ConnectionStateChanged -= AttemptOnDeleteGroupDisconnected;
			}
			foreach (var dev in group.Peripherals)
			{
				if (dev.ConnectionState != ConnectionState.Disconnected)
				{
					return;
				}
			}

			OnDeleteGroupDisconnected(this, EventArgs.Empty);
		}

		/// <summary>
		/// When the group has disconnected when deleting it
		/// </summary>
		/// <param name="source">Source.</param>
		/// <param name="args">Arguments.</param>
		void OnDeleteGroupDisconnected (object source, EventArgs args)
		{
			// Runs on the UI thread because it replaces the group and updates views.
			RunOnUiThread (() => {
                group.ConnectionStateChanged -= OnDeleteGroupDisconnected;
				// The next group is the first remaining one; with none left, the "No Groups Added"
				// placeholder is used, which GetLastSelectedGroup and SelectItem treat specially.
				if (Groups.List.Count > 0) {
					group = Groups.List.First ();
					AddGroupsHandlers ();
				} else {
					group = new Group ();
					group.Name = "No Groups Added";
				}
				// Also saves the new group's name as the last selected.
				UpdateGroups ();

				drawerLayout.CloseDrawer (rightDrawer);

				// With no peripherals left at all, the wizard starts, as in OnResume.
				if (Groups.TotalPeripherals == 0) {
					StartActivityForResult (typeof(WizardActivity), Constants.PossibleGroupChange);
					WizardActivity.RequestedWizardStart = true;
				} else {
					group.ConnectionStateChanged -= OnGroupDisconnected;
					group.ConnectionStateChanged += OnGroupDisconnected;
				}
			});
		}

		/// <summary>
		/// Saves the name of the current group as the last selected one
		/// </summary>
		void SaveLastSelectedGroupNameToPrefs()
		{
			// Commit writes synchronously, so the name is stored before the next read.
			ISharedPreferencesEditor edit = PreferenceManager.GetDefaultSharedPreferences (this).Edit ();
			edit.PutString ("last_selected_group_name", group.Name);
			edit.Commit ();
		}

		/// <summary>
		/// Shows the current group in the title and the left drawer, and keeps it as the last selected
		/// </summary>
		void UpdateGroups ()
		{
			textViewTitle.Text = group.Name;
			leftDrawerAdapter.NotifyDataSetChanged ();
			SaveLastSelectedGroupNameToPrefs ();
		}

		/// <summary>
		/// Gets the last selected group, the first group if none was saved, or an empty placeholder group
		/// </summary>
		/// <returns>The last selected group.</returns>
		Group GetLastSelectedGroup()
		{
			string lastGroupName = GetLastSelectedGroupName ();
			// "No Groups Added" is the saved name of the placeholder; any other saved name is
			// looked up in the group list.
			if (!lastGroupName.Equals ("No Groups Added")) {
				return Groups.GetGroupByName (lastGroupName);
			}
			// The placeholder is created only when the list is empty.
			if (Groups.List.Count > 0) {
				return Groups.List.First ();
			}
			Group emptyGroup = new Group ();
			emptyGroup.Name = "No Groups Added";
			return emptyGroup;
		}

		/// <summary>
		/// When a selection is made in one of the side drawers menu
		/// </summary>
		/// <param name="itemPos">Item position.</param>
		void SelectItem (int itemPos)
		{
			// Right drawer rows: position 0 opens the devices screen and position 1 opens
			// triggers.
			if (drawerLayout.IsDrawerOpen (rightDrawer)) {
				if (itemPos == 0) {
                    OpenDevicesActivity();
				} else if (itemPos == 1) {
					// Triggers cannot be opened for the placeholder group.
					if (group != null && group.Name != null && !group.Name.Equals ("No Groups Added")) {
						Intent intent = new Intent (this, typeof(TriggersActivity));

						intent.PutExtra ("group_name", group.Name);
						int groupIndex = Groups.List.FindIndex (x => x.Name == group.Name);
						Groups.List [groupIndex] = group;
						this.StartActivity (intent);
					}
				}
			} else if (drawerLayout.IsDrawerOpen(leftDrawer))
			{
				// The row at Count-2 adds a group. Group rows start at position 1, so position 3,
				// for example, selects Groups.List[2].
				if (itemPos == leftDrawerAdapter.Count - 2) 
				{ //Add new group
					StartActivity(typeof(GardelorConnectActivity));
				}
				else if (group != Groups.List[itemPos - 1]) //if user selects a different group
					{ 
						// Reference comparison: tapping the already selected group does nothing.
						SwitchGroup(Groups.List[itemPos - 1]);
					}
				drawerLayout.CloseDrawer(leftDrawer);
				// The choice is saved after every left drawer selection, even when the group did
				// not change.
				SaveLastSelectedGroupNameToPrefs();
			}
		}

		/// <summary>
		/// Adds the handlers for the current selected group
		/// </summary>
		void AddGroupsHandlers()
		{
			// Removing before adding keeps each handler subscribed once, however many times this
			// runs (OnResume, OnGroupConnected, group deletion).
			RemoveGroupsHandlers ();
			group.ConnectionStateChanged += OnGroupConnectionStateChanged;
			group.StateChanged += OnGroupStateChanged;
		}

		/// <summary>
		/// Removes the handlers for the current selected group
		/// </summary>
		void RemoveGroupsHandlers()
		{
			group.ConnectionStateChanged -= OnGroupConnectionStateChanged;
			group.StateChanged -= OnGroupStateChanged;
		}

		/// <summary>
		/// This handles changing the current group, may be moved to an aggragator class
		/// </summary>
		/// <param name="newGroup">The new group</param>
		void SwitchGroup(Group newGroup)
		{
			// The old group is detached and disconnected before it is replaced, so its events no
			// longer reach this screen.
			RemoveGroupsHandlers ();
			group.Disconnect ();
			group = newGroup;
			AddGroupsHandlers ();

			// Allows the new group to reconnect automatically after it drops.
			DontReconnect = false;

			textViewTitle.Text = group.Name;
			// Three cases: a disconnected non-empty group is scanned for; a connected one shows
			// the low-battery image if needed; anything else clears the image.
			if (!group.IsEmpty && !group.IsConnected) {
				TryScanInRangeRises ();					
			}
			//Group is already connected so we should look to see if battery indicator needs to appear
            else if (!group.IsEmpty && batOps.ShouldDisplayLowBatteryIndicator(group.Peripherals.ToList()))
            {
				RunOnUiThread (() => {
					lowBatteryButton.SetImageResource(Resource.Drawable.low_battery);
				});
            }
			else {
				// The previous group's low-battery image is removed.
				RunOnUiThread (() => lowBatteryButton.SetImageResource(0));
			}
			SaveLastSelectedGroupNameToPrefs ();
		}      

		// Location Permissions and services below
		void ResolveScanningOnLocationDisabled(object sender, EventArgs args)
		{
			// One-shot handler that unsubscribes itself. Enable retries the settings check and
			// cancel leaves the screen; since the dialog cannot be cancelled, one of the two must
			// be chosen.
			LocationSettingDisabledEvent -= ResolveScanningOnLocationDisabled;
			AlertDialog.Builder builder = new AlertDialog.Builder (this);
			builder.SetTitle (Resource.String.allow_locations_title);
			builder.SetMessage (Resource.String.allow_locations_message);
			builder.SetPositiveButton (Resource.String.enable_button, (o, e) => {
				CheckLocationSettings();
			});
			builder.SetNegativeButton (Resource.String.cancel_button, (o,e) => {
				OnBackPressed();
			});
			builder.SetCancelable(false);
			if (!IsFinishing) {
				RunOnUiThread (() => {
					// Stored so OnResume and IsAnyDialogShowing can see that it is up.
					enableLocationDialog = builder.Show ();
				});
			}
		}

		void UpdateLocationOnLocationEnabled(object sender, EventArgs args)
		{
			// One-shot: it removes itself before reading the location.
			LocationSettingEnabledEvent -= UpdateLocationOnLocationEnabled;
			RequestUserLocation();
		}

		// SeekBar callbacks go here
		public void OnStartTrackingTouch (SeekBar seekBar)
		{
			// Stops device state reports from moving the thumb while the user drags.
			// OnStopTrackingTouch subscribes it again.
			group.StateChanged -= OnGroupStateChanged;
		}

		public void OnProgressChanged (SeekBar seekBar, int progress, bool fromUser)
		{
			// Progress below the offset is pushed back to it, so the lowest state the user can
			// pick is 0.
			if (progress < SEEKBAR_EXTRA) {
				seekBar.Progress = SEEKBAR_EXTRA;
			}
		}

		public void OnStopTrackingTouch (SeekBar seekBar)
		{
			// Resubscribed before MoveTo, so the state reports it causes move the bar again.
			group.StateChanged += OnGroupStateChanged;
			group.MoveTo (seekBar.Progress - SEEKBAR_EXTRA);
		}

		/// <summary>
		/// Calculates the shadow needed to cast when opening a menu
		/// </summary>
		/// <returns>The drawer shadow width.</returns>
		int CalculateDrawerShadowWidth()
		{
            // Width is the screen width minus the inset; it is multiplied by density unless
            // density is exactly 2.0. For example, 1080 px minus a 100 px inset at density 3.0
            // gives 2940, while at density 2.0 it stays 980.
            int leftInset = (int)Resources.GetDimension(Resource.Dimension.drawer_left_inset);
            DisplayMetrics displayMetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
			int shadowDesiredWidth = displayMetrics.WidthPixels - leftInset;
			if (displayMetrics.Density != 2.0f) {
				shadowDesiredWidth = (int)(shadowDesiredWidth * displayMetrics.Density);
			}
			return shadowDesiredWidth;
		}
			
		/// <summary>
		/// Turns a desired drawable and width into a bitmap drawable
		/// </summary>
		/// <returns>The scaled bitmap drawable.</returns>
		/// <param name="drawableResID">Drawable resid.</param>
		/// <param name="desiredWidth">Desired width.</param>
		BitmapDrawable GetScaledBitmapDrawable(int drawableResID, int desiredWidth)
		{
			Bitmap bitmapOrig = BitmapFactory.DecodeResource(Resources, drawableResID);
			// Only the width is scaled; the image keeps its original height, and no filtering is
			// applied.
			Bitmap bitmapResized = Bitmap.CreateScaledBitmap(bitmapOrig, desiredWidth, bitmapOrig.Height, false);
			return new BitmapDrawable(bitmapResized);
		}			

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			switch (requestCode)
			{
				// PossibleGroupChange comes from the wizard or the devices screen and returns
				// "group_name".
				case Constants.UserLocationRequest: //request code for location activity, getting location data from LocationActivity
					UpdateWeatherViews ();
					break;
				case Constants.EnableBT: //request code for enabling Bluetooth
					RiseApplication.BTResolveInProgress = false;
					// A refusal shows a toast and asks again, so the request repeats until
					// Bluetooth is enabled; on success the group is scanned for if it is not
					// connected and no dialog is up.
					if (resultCode == Result.Canceled) {
						Toast.MakeText (this, Resource.String.rise_requires_bluetooth, ToastLength.Long).Show ();
						RequestEnableBluetooth ();
					} else if (!group.IsConnected && !IsAnyDialogShowing ()) {
						TryScanInRangeRises ();
					}
					break;
				case Constants.RequestCheckSettings: //"never" was not clicked when asking for resolving location
					// Ok: on API level 23 exactly, the enabled event runs its one-shot handler; on
					// other levels the location is read directly.
					if (resultCode == Result.Ok) {
						//For Android M, ask for location settings
						if (global::Android.OS.Build.VERSION.SdkInt == global::Android.OS.BuildVersionCodes.M)
						{
							if(LocationSettingEnabledEvent != null)
							{
								LocationSettingEnabledEvent (this, EventArgs.Empty);
							}
						}
						else
						{
							RequestUserLocation();
						}
					} else {

						//Fire an event saying that location wasn't granted to do scanning
						if (LocationSettingDisabledEvent != null) {
							// On refusal: subscribers are told, a toast appears if a location is
							// already stored, otherwise the weather panel is refreshed to show the
							// missing location, and the refusal is recorded under
							// "negative_location_key".
							LocationSettingDisabledEvent (this, EventArgs.Empty);
						}	

						var locationFromPreference = PreferenceManager.GetDefaultSharedPreferences (this).GetString ("user_location", "not set");
						if (!locationFromPreference.Equals ("not set")) {
							Toast.MakeText (this, Resource.String.could_not_resolve_user_location, ToastLength.Long).Show ();
						} else {
							UpdateWeatherViews ();
						}
						var preferenceEdit = PreferenceManager.GetDefaultSharedPreferences (this).Edit();
						preferenceEdit.PutString("negative_location_key", "negative_location");
						preferenceEdit.Commit ();
					}
					break;
				case Constants.ResolveGoogleServices:
					if (resultCode == Result.Ok) {
						CheckLocation ();
					}
					break;
				case Constants.PossibleGroupChange:
					if (resultCode == Result.Ok) {
						// The group switches only when the returned name differs from the current
						// one.
						if (data.GetStringExtra ("group_name") != group.Name) {
							SwitchGroup (Groups.GetGroupByName (data.GetStringExtra ("group_name")));
						}
					}
					break;
			}
		}

		public override Group GetCurrentGroup()
		{
			return group;
		}
			
		void CheckLocation(object sender, EventArgs e)
		{
			// Tapping the weather panel always shows the dialog, even when a location is already
			// stored.
			CheckLocation (true);
		}
			
		/// <summary>
		/// Request to get coordinates from Google API, shows location option dialog
		/// </summary>
		void CheckLocation(bool forceDialog = false)
		{
			ISharedPreferences shareP = PreferenceManager.GetDefaultSharedPreferences (this);
			//play service check
			if (IsGooglePlayServicesInstalled ()) {
				// The dialog appears when no location is stored or when it is forced; otherwise
				// only the weather is refreshed.
				var lastLocation = shareP.GetString ("user_location", "not set");
				if (lastLocation == "not set" || forceDialog) {
					AlertDialog.Builder alert = new AlertDialog.Builder (this);
					alert.SetTitle (this.Resources.GetString (Resource.String.alert_dialog_title));

					// Until "user_clicked_never" exists in preferences the full option list is
					// offered; after that only the services option is offered. Index 0 is
					// preselected and matches the reset value of mUsersChoiceLocDialog.
					if (!shareP.Contains ("user_clicked_never")) {
						alert.SetSingleChoiceItems (this.Resources.GetStringArray (Resource.Array.CheckLocation), 0, (sender, e)=> {
							mUsersChoiceLocDialog = e.Which;
						});
					} else {
						alert.SetSingleChoiceItems (new String[]{ this.Resources.GetString(Resource.String.android_services)}, 0, (sender, e)=> {
							mUsersChoiceLocDialog = e.Which;
						});
					}

					// The positive button runs GetLocation with the recorded choice.
					alert.SetPositiveButton (this.Resources.GetString (Resource.String.alert_dialog_positive), GetLocation);
					alert.SetNegativeButton (this.Resources.GetString (Resource.String.alert_dialog_negative), (a, e)=> {
					});
					if (!IsFinishing) {
						alert.Create().Show ();
					}
				} 
				else 
				{
					UpdateWeatherViews ();
				}
			}
		}

		void GetLocation(object sender, DialogClickEventArgs e)
		{
			
			//Check for internet connection
			ConnectivityManager cm = (ConnectivityManager)GetSystemService (Context.ConnectivityService);
			NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
			// Connectivity here only means an active network exists; it does not prove the service
			// is reachable.
			bool isConnected = activeNetwork != null;
			
			if (isConnected) {
				// Choice 0 opens the map screen; any other choice uses the device's location
				// services.
				if (mUsersChoiceLocDialog == 0) {
					SaveLocationWithGMaps ();
				} else {
					//For Android M, ask for location settings
					if (global::Android.OS.Build.VERSION.SdkInt == global::Android.OS.BuildVersionCodes.M) {
						// On API level 23 only, a one-shot handler is attached before the settings
						// check, whose result arrives in OnActivityResult with code
						// RequestCheckSettings.
						LocationSettingEnabledEvent -= UpdateLocationOnLocationEnabled;
						LocationSettingEnabledEvent += UpdateLocationOnLocationEnabled;
						CheckLocationSettings ();
					} else {
						SaveLocationByServices (true);
					}
				}
				mUsersChoiceLocDialog = 0;
			} else {
				Toast.MakeText (this, Resource.String.no_internet, ToastLength.Short).Show ();
				UpdateWeatherViews ();
			}
		}

		void TrySaveLocationByServices()
		{
			// From API level 23, location is read only with coarse location permission already
			// granted; below that, permissions are granted at install.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
				{ // Check if version is higher or equal to Marshmallow
					var permission = CheckSelfPermission(global::Android.Manifest.Permission.AccessCoarseLocation);
					if (permission == global::Android.Content.PM.Permission.Granted)
					{
						SaveLocationByServices(false);
					}
				}
				else
				{
					SaveLocationByServices(false);
				}
		}

		void SaveLocationWithGMaps()
		{
			StartActivityForResult (typeof(LocationActivity), Constants.UserLocationRequest);
		}

		bool IsGooglePlayServicesInstalled()
		{
			// Returns true only on success; otherwise it may show the resolution dialog, and it
			// returns false in every other case.
			int queryResult = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable (this);
			if (queryResult == ConnectionResult.Success) {
				return true;
			}
			// A user-resolvable problem opens the Play Services dialog, whose result returns with
			// code ResolveGoogleServices. Either way this returns false.
			if (GoogleApiAvailability.Instance.IsUserResolvableError (queryResult)) { //Update Google Play Services
				GooglePlayServicesUtil.ShowErrorDialogFragment (queryResult, this, Constants.ResolveGoogleServices);
			}

			return false;
		}
			
		Uri GetWeatherUri ()
		{
			ISharedPreferences sharedPreferences = PreferenceManager.GetDefaultSharedPreferences (this);
			// The stored location string is appended to the query as it stands, so it must already
			// be in query-parameter form; "not set" makes this return null.
			var locationFromPreference = sharedPreferences.GetString ("user_location", "not set");

			if (!locationFromPreference.Equals ("not set")) {
				// Metric units give Celsius, which matches the "°C" suffix added in
				// UpdateWeatherViews.
				string weatherUrl = "http://api.openweathermap.org/data/2.5/weather?" + locationFromPreference 
				                + "&units=metric&APPID=YOUR_OPENWEATHERMAP_APP_ID";
				return new Uri (weatherUrl);
			} else {
				return null;
			}
		}

		/// <summary>
		/// Stops with a status text when there is no network or no stored location. A null
		/// response, or a "cod" field other than 200 (for example 404), shows the retry message
		/// instead of data.
		/// </summary>
		public async void UpdateWeatherViews ()
		{
			 ConnectivityManager cm =
				(ConnectivityManager)GetSystemService (Context.ConnectivityService);
			NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
			if (activeNetwork == null) {
				SetWeatherStatus(Resources.GetText (Resource.String.no_internet));
				return;
			}
			Uri myUri = GetWeatherUri ();
			if (myUri == null) {
				SetWeatherStatus (Resources.GetText (Resource.String.user_location_not_set));
				return;
			}

			SetWeatherStatus ("Fetching weather data...");

			var jsonValue = await Networking.GetWeatherJson (myUri);
			if (jsonValue == null || (jsonValue.ContainsKey ("cod") && (int)jsonValue ["cod"] != 200)) {
				SetWeatherStatus ("Error fetching weather data. Tap here to retry.");
				return;
			}
			// Sunrise and sunset are saved first, so the background can be recomputed from the new
			// times.
			if (jsonValue.ContainsKey ("sys")) {
				SaveSunriseAndSunset ((int)jsonValue ["sys"] ["sunrise"], (int)jsonValue ["sys"] ["sunset"]);

				BackgroundManager.ManageBackground (this, null);
				if (bgPhoto != null) {
					BackgroundManager.ManageBackground (this, bgPhoto);
				}
			}

			if (jsonValue.ContainsKey ("main")) {
				// The temperature is cast to an integer before "°C" is appended.
				var temp = (int)jsonValue ["main"] ["temp"];
                temperature.Text = temp + "°C";
			}
			if (jsonValue.ContainsKey ("weather")) {
				// Only the icon of the first entry in the "weather" array is used.
				SetWeatherIcon ((string)jsonValue ["weather"] [0] ["icon"]);
			}

			// The date reads as short weekday, short month, day and year.
			date.Text = DateTime.Now.ToString ("ddd MMM d, yyyy");
			// The timestamp is set only on success, so a failed fetch is retried on the next
			// resume.
			lastWeatherUpdate = DateTime.Now;
			// The status text fades out and the weather data fades in.
			FadeOutView (weatherError, weatherLayout);
		}

		void SaveSunriseAndSunset(int sunrise, int sunset)
		{
			ISharedPreferencesEditor edit = PreferenceManager.GetDefaultSharedPreferences (this).Edit ();
			edit.PutInt ("sunrise_key", sunrise);
			edit.PutInt ("sundown_key", sunset);
			edit.Commit ();


		}

		void SetWeatherIcon(string iconCode)
		{
			//Information is here: http://openweathermap.org/weather-conditions
			switch (iconCode) 
			{
				// Codes not listed here leave the previous icon in place.
				case "01d":
					weatherIcon.SetImageResource (Resource.Drawable.clear01d);
					break;
				case "01n":
					weatherIcon.SetImageResource (Resource.Drawable.clear01n);
					break;
				case "02d":
					weatherIcon.SetImageResource (Resource.Drawable.few02d);
					break;
				case "02n":
					weatherIcon.SetImageResource (Resource.Drawable.few02n);
					break;
				case "03d":
					weatherIcon.SetImageResource (Resource.Drawable.sct03d);
					break;
				case "03n":
					weatherIcon.SetImageResource (Resource.Drawable.sct03n);
					break;
				case "04d":
					weatherIcon.SetImageResource (Resource.Drawable.brkn04d);
					break;
				case "04n":
					weatherIcon.SetImageResource (Resource.Drawable.brkn04n);
					break;
				case "09d":
					weatherIcon.SetImageResource (Resource.Drawable.shra09d);
					break;
				case "09n":
					weatherIcon.SetImageResource (Resource.Drawable.shra09n);
					break;
				case "10d":
					weatherIcon.SetImageResource (Resource.Drawable.rain10d);
					break;
				case "10n":
					weatherIcon.SetImageResource (Resource.Drawable.rain10n);
					break;
				case "11d":
					weatherIcon.SetImageResource (Resource.Drawable.tsra11d);
					break;
				case "11n":
					weatherIcon.SetImageResource (Resource.Drawable.tsra11n);
					break;
				case "13d":
					weatherIcon.SetImageResource (Resource.Drawable.snow13d);
					break;
				case "13n":
					weatherIcon.SetImageResource (Resource.Drawable.snow13n);
					break;
				case "50d":
					weatherIcon.SetImageResource (Resource.Drawable.mist50d);
					break;
				case "50n":
					weatherIcon.SetImageResource (Resource.Drawable.mist50n);
					break;
			}
		}

		void SetWeatherStatus(string text)
		{
			// The error view fades into itself with the new text; if the weather panel is up, it
			// fades out and the error view fades in; if neither is visible, the text simply fades
			// in.
			if (weatherError.Visibility == ViewStates.Visible) //If the error is visible, then fade between statuses
			{
				FadeOutView(weatherError, weatherError, text);
			}
			else if (weatherLayout.Visibility == ViewStates.Visible) //Vice versa
			{
				FadeOutView(weatherLayout, weatherError, text);
			}
			else FadeInView (weatherError, text); //Otherwise, just fade in the status (first run)
		}

		void FadeInView(View v, string text = null)
		{
			// The type must match TextView exactly, so a subclass of TextView does not receive the
			// text.
			if (v.GetType () == typeof(TextView) && text != null) {
				((TextView)v).Text = text;
			}
			// Alpha is set to 0 before the view becomes visible, so it does not flash at full
			// opacity before the fade.
			v.Alpha = 0;
			v.Visibility = ViewStates.Visible;
			v.Animate ().Alpha (1).SetDuration (Constants.FadeDuration);
		}

		void FadeOutView(View fromView, View toView, string text = null)
		{
			var animator = ObjectAnimator.OfFloat (fromView, "Alpha", 1, 0);
			animator.SetDuration (Constants.FadeDuration);
			// When the fade ends, the old view is hidden and the new one fades in; when both are
			// the same view, it fades out and back in with the new text.
			animator.AnimationEnd += (a,b) => {
				fromView.Visibility = ViewStates.Invisible;
				FadeInView(toView, text);
			};
			animator.Start ();
		}			

		/// <summary>
		/// Checks to see if any one of the main dialogs are showing
		/// </summary>
		/// <returns><c>true</c>, if any dialog is showing, <c>false</c> otherwise.</returns>
		public bool IsAnyDialogShowing()
		{
			// Null entries are skipped, and any one of these seven showing counts.
			Dialog[] dialogs = {sameGroupDialog, UpdatingFirmwareDialog, updateAvailableDialog, ConnectingFailedDialog, dfuErrorDialog, DFUAbortedDialog, enableLocationDialog};

			foreach (var d in dialogs)
			{
				if (d != null && d.IsShowing) {
					return true;
				}
			}
			return false;
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
		{
			switch (requestCode)
			{
				// The storage request goes on with the firmware update and the scan request resumes
				// scanning. Only the first result is checked.
				case Constants.ExternalStoragePermRequest: 
					// Only the first grant result is checked. Granting continues with the stored
					// DevicesToUpdate; refusing sets returnFromDeny, so OnResume reconnects
					// instead.
					if (grantResults.Length > 0 && grantResults[0] == global::Android.Content.PM.Permission.Granted) {
						returnFromDeny = false;
						StartFirmwareUpdates(DevicesToUpdate);
					} else {
						returnFromDeny = true;
					}
					break;
				case Constants.LocationPermRequest:
					if (grantResults.Length > 0 && grantResults [0] == global::Android.Content.PM.Permission.Granted) {
						SaveLocationByServices (false);
					}
					break;
				case Constants.LocationPermScanRequest:
					if (grantResults.Length > 0 && grantResults [0] == global::Android.Content.PM.Permission.Granted) {
						// The update flag is cleared before scanning so it cannot block later
						// reconnects.
						IsFirmwareUpdateInProgress = false;
						TryScanInRangeRises ();
					}
					break;
			}
		}

		void AskForFirmwareUpdate(List<Device> devicesToUpdate)
		{
			RunOnUiThread (() => {
                if (!IsAnyDialogShowing()) {
                    string message;
                    // With more than one device the count is also passed as a format argument; a
                    // single device uses the plural form without arguments.
                    if (devicesToUpdate.Count > 1)
                    {
                        message = this.Resources.GetQuantityString(Resource.Plurals.machine_outdated, devicesToUpdate.Count, devicesToUpdate.Count);
                    }
                    else
                    {
                        message = this.Resources.GetQuantityString(Resource.Plurals.machine_outdated, devicesToUpdate.Count);
                    }

                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetTitle(Resource.String.dfu_dialog_title);
                    builder.SetMessage(message);
                    builder.SetPositiveButton(Resource.String.alert_dialog_delete_button, (o, e) =>
                    {
                        // Accepting first checks storage permission, then starts the batch.
                        WriteExternalIfRequired(devicesToUpdate);
                    });
                    builder.SetNegativeButton(Resource.String.maybe_later, (o, e) =>
                    {

                    });

                    // Only one update prompt exists at a time; a new one replaces the reference
                    // only when the old one is not showing.
                    if (updateAvailableDialog == null)
                    {
                        if (!IsFinishing)
                        {
                            updateAvailableDialog = builder.Show();
                        }
                    }
                    else
                    {
                        if (!updateAvailableDialog.IsShowing && !IsFinishing)
                        {
                            updateAvailableDialog = builder.Show();
                        }
                    }
                }
			});
		}

		void WriteExternalIfRequired(List<Device> devicesToUpdate)
		{
			// Kept so the update can go on after the asynchronous permission result with code ExternalStoragePermRequest.
			DevicesToUpdate = devicesToUpdate;

			//Check for Android M external storage permissions...
			if(Build.VERSION.SdkInt >= BuildVersionCodes.M) { // Check if version is higher or equal to Marshmallow
				// From API level 23, write permission must be granted before the firmware file can
				// be saved; without it the request is made and the batch waits for the result.
				var permission  = CheckSelfPermission (global::Android.Manifest.Permission.WriteExternalStorage);
				if (permission != global::Android.Content.PM.Permission.Granted) {
					GetExternalStoragePermission();
				} else {
					StartFirmwareUpdates(DevicesToUpdate);
				}
			}
			else
			{
				StartFirmwareUpdates(DevicesToUpdate);
			}
		}

		void StartFirmwareUpdates(List<Device> devicesToUpdate)
		{
			// The flag is set before the queue is built, so disconnects caused by the update do
			// not trigger a reconnect.
			IsFirmwareUpdateInProgress = true;

			// The queue is a copy of the list and is updated from the end. For example, [A, B, C]
			// updates C, then B, then A, shown as 1, 2 and 3 of 3.
			waitingToUpdateCollection = new ObservableCollection<Device>(devicesToUpdate);
			initialDevicesToUpdateCount = devicesToUpdate.Count;
			if (waitingToUpdateCollection.Count > 0) {
				ShowUpdatingFirmwareDialog (devicesToUpdate.Count);
				UpdateDevice (waitingToUpdateCollection.Last ());
			}
			AddOTAHandlers ();	
			// The screen stays on during the update; completion, error and abort clear the flag.
			Window.AddFlags (WindowManagerFlags.KeepScreenOn);
		}


		void UpdateDevice(Device deviceToUpdate) {
			// Preparing marks the update as started, so OnResume does not treat it as idle.
			DFUProgressReceiver.LastKnownState = DFUProgressReceiver.ProgressState.Preparing;

			// Device-side firmware activation is started by this handler once the device
			// disconnects.
			deviceToUpdate.ConnectionStateChanged += updateDisconnectingDeviceFirmware;

			// A device with no Gatt or no connection makes the group reconnect, and the progress
			// dialog is dismissed; a connected device starts its update directly.
			if (deviceToUpdate.Gatt == null || deviceToUpdate.ConnectionState != ConnectionState.Connected){
				if (UpdatingFirmwareDialog != null && UpdatingFirmwareDialog.IsShowing) {
					UpdatingFirmwareDialog.Dismiss();
				}
				group.DisconnectAndConnect();
			} else {
				deviceToUpdate.IsFirmwareUpToDate = true;
				deviceToUpdate.InitFirmwareUpdate();
			}
		}

		void OnDeviceFirmwareUpdateTriggered(object sender, EventArgs e) {
			// One-shot: the handler detaches itself after the service is started.
			ActivateFirmwareUpdateService (sender as Device);
			(sender as Device).FirmwareUpdateTriggered -= OnDeviceFirmwareUpdateTriggered;
		}

		void ActivateFirmwareUpdateService(Device device)
		{ //Uses Nordic OTA stuff to push new firmware
			string filePath = Util.SaveFirmwareFileToSdCard (device.FirmwareFile);
			var deviceName = Constants.FirmwarePeripheralName;
			if (!String.IsNullOrEmpty (device.DeviceName)) {
				deviceName = device.DeviceName;
			}
			if (!filePath.Equals ("not set")) {
				Intent service = new Intent (this, typeof(DfuLibraryAndroid.DfuBaseService));
				service.PutExtra (DfuLibraryAndroid.DfuValues.ExtraDeviceAddress, device.Peripheral.Address);
				service.PutExtra (DfuLibraryAndroid.DfuValues.ExtraDeviceName, deviceName);
				service.PutExtra (DfuLibraryAndroid.DfuValues.ExtraFileMimeType, DfuLibraryAndroid.DfuValues.MimeTypeOctetStream);
				service.PutExtra (DfuLibraryAndroid.DfuValues.ExtraFilePath, filePath);
				StartService (service);
			}
		}

		void GetExternalStoragePermission()
		{
			if (ShouldShowRequestPermissionRationale(global::Android.Manifest.Permission.WriteExternalStorage))
			{
				// Provide an additional rationale to the user if the permission was not granted
				// and the user would benefit from additional context for the use of the permission.
				if (!IsFinishing) {
					// When the system asks for a rationale, a dialog that cannot be cancelled
					// explains the need first, and its OK button makes the request.
					AlertDialog.Builder builder = new AlertDialog.Builder (this);
					builder.SetTitle (Resource.String.permission_title);
					builder.SetMessage (Resource.String.grant_permission_write_message);
					builder.SetPositiveButton (Resource.String.buttonTextOk, (o, e) => {
						RequestPermissions (new String[]{ global::Android.Manifest.Permission.WriteExternalStorage }, Constants.ExternalStoragePermRequest);
					});
					builder.SetCancelable(false);
					RunOnUiThread (() => {
						builder.Show ();
					});
				
				}
			}
			else
			{
				RequestPermissions(new String[] { global::Android.Manifest.Permission.WriteExternalStorage }, Constants.ExternalStoragePermRequest);
			}
		}

		void updateDisconnectingDeviceFirmware(object sender, EventArgs e) {
			Device device = sender as Device;
			// Acts only on disconnection: a device flagged for update starts its firmware service
			// and has its flag cleared. The handler is removed on any disconnection, so it runs
			// once per UpdateDevice call.
			if (device.ConnectionState == ConnectionState.Disconnected) {
				if (device.IsPerformingFirmwareUpdate) {
					DebugInfo.Log("ActivateFirmWareUpdateService with device address " + device.Address);
					device.FirmwareUpdateTriggered += OnDeviceFirmwareUpdateTriggered;
					device.ActivateFirmWareUpdateService ();		
					device.IsPerformingFirmwareUpdate = false;
				}
				device.ConnectionStateChanged -= updateDisconnectingDeviceFirmware;
			}
		}
			
		async void OnWaitingToUpdateCollectionChanged(object src, NotifyCollectionChangedEventArgs args)
		{
			// Nothing happens after an error. Otherwise the removed device is OldItems[0], and its
			// Gatt is disconnected if one is still held.
			if (DFUProgressReceiver.LastKnownState != DFUProgressReceiver.ProgressState.Error) {
				Device device = (Device)args.OldItems[0];
				if (device.Gatt != null) {
					device.Disconnect();
				}
				if (waitingToUpdateCollection.Count > 0) {
					// Position counts from 1; for example, with 3 devices at the start and 2 still
					// queued, this is 3 - 2 + 1 = 2, shown as "2 of 3".
					var currentPos = initialDevicesToUpdateCount - waitingToUpdateCollection.Count + 1;
					UpdatingFirmwareDialog.SetTitle(Resources.GetString(Resource.String.updating_firmware, currentPos, initialDevicesToUpdateCount));
					UpdatingFirmwareDialog.SetMessage(Resources.GetQuantityString(Resource.Plurals.do_not_close_this_app, initialDevicesToUpdateCount, currentPos, initialDevicesToUpdateCount));

					// The next device is again the last element of the queue.
					UpdateDevice(waitingToUpdateCollection.Last());
				} else {
					//Last call to OnDeviceOTACompleted will dismiss the dialog for updating fw
					if (UpdatingFirmwareDialog != null && UpdatingFirmwareDialog.IsShowing) {
						// After a 2-second pause the dialog is checked again, since it may have
						// been closed meanwhile. The group then reconnects and the update flag is
						// cleared.
						await Task.Delay (2000);
						if (UpdatingFirmwareDialog != null && UpdatingFirmwareDialog.IsShowing) {
							UpdatingFirmwareDialog.Dismiss ();
						}
						RemoveOTAHandlers ();
						group.DisconnectAndReconnect ();
						IsFirmwareUpdateInProgress = false;
						if (snackbar != null && !snackbar.IsShown) {
							ShowConnectedDevicesSnack ();
						}
					}
				}
			}
		}

		void ShowUpdatingFirmwareDialog(int totalDevicesToUpdateCount)
		{
			// Uses the same formula as the collection handler; at the start of a batch the queue
			// is full, so for 3 devices the position is 3 - 3 + 1 = 1.
			var currentPos = totalDevicesToUpdateCount - waitingToUpdateCollection.Count + 1;

			if (UpdatingFirmwareDialog != null && UpdatingFirmwareDialog.IsShowing) {
				UpdatingFirmwareDialog.Dismiss ();
			}
			var updatingFirmwareMessage = "";
			// A single device uses the plural form without position arguments.
			if (totalDevicesToUpdateCount == 1 ) 
			{
				updatingFirmwareMessage = this.Resources.GetQuantityString(Resource.Plurals.do_not_close_this_app, totalDevicesToUpdateCount);
			}
			else
			{
				updatingFirmwareMessage = this.Resources.GetQuantityString(Resource.Plurals.do_not_close_this_app, totalDevicesToUpdateCount, currentPos, totalDevicesToUpdateCount);
			}
			UpdatingFirmwareDialog = new ProgressDialog (this);
			UpdatingFirmwareDialog.SetTitle(Resources.GetString(Resource.String.updating_firmware, currentPos, totalDevicesToUpdateCount));
			UpdatingFirmwareDialog.SetMessage(updatingFirmwareMessage);
			UpdatingFirmwareDialog.Indeterminate = true;
			// The dialog cannot be cancelled, so it stays up until code dismisses it.
			UpdatingFirmwareDialog.SetCancelable(false);
			if (!IsFinishing) {
				UpdatingFirmwareDialog.Show ();
			}
		}

		void OnDeviceOTACompleted(object src, EventArgs args) {
			// The finished device is refreshed and then removed; the removal fires
			// OnWaitingToUpdateCollectionChanged, which starts the next device.
			waitingToUpdateCollection.Last().RefreshCache();
			waitingToUpdateCollection.Remove(waitingToUpdateCollection.Last());
			Window.ClearFlags (WindowManagerFlags.KeepScreenOn);
		}

		void OnOTAProgressUpdate(object src, IntEventArg arg) {
			// Recreates the dialog if progress arrives after it was dismissed, for example after a
			// pause.
			if (UpdatingFirmwareDialog == null || !UpdatingFirmwareDialog.IsShowing) {
				ShowUpdatingFirmwareDialog (initialDevicesToUpdateCount);
			}

			string message;
			// Values below 10 get two leading spaces so the text keeps a steady width: 7 becomes "
			// 7" and 42 stays "42".
			if (arg.Value > 9) {
				message = arg.Value.ToString ();
			} else {
				message = "  " + arg.Value;
			}

			if (UpdatingFirmwareDialog != null && UpdatingFirmwareDialog.IsShowing) {
				UpdatingFirmwareDialog.SetMessage (Resources.GetString (Resource.String.upload_progress, message));
			}
		}

		void OnOTAError(object src, IntEventArg arg) {
			RunOnUiThread(() => {
				// Only one error dialog is shown at a time, and it includes the error code.
				if(dfuErrorDialog == null || !dfuErrorDialog.IsShowing) {
					AlertDialog.Builder builder = new AlertDialog.Builder(this);
					builder.SetTitle(Resource.String.error_dialog_title);
					builder.SetMessage(this.Resources.GetString(Resource.String.dfu_error_code, arg.Value));
					builder.SetPositiveButton(Resource.String.buttonTextOk, (o, e) => {

					});
					builder.SetCancelable(false);
					if (!IsFinishing) {
						RunOnUiThread(() =>
						{
							dfuErrorDialog = builder.Show();
						});
						
					}
				}
			});
			Window.ClearFlags (WindowManagerFlags.KeepScreenOn);
		}

		void OnOTAAborted(object src, EventArgs args) {
			RunOnUiThread(() => {
				// Only one aborted dialog is shown at a time.
				if(DFUAbortedDialog == null || !DFUAbortedDialog.IsShowing) {
					AlertDialog.Builder builder = new AlertDialog.Builder(this);
					builder.SetTitle(Resource.String.dfu_aborted_title);
					builder.SetMessage(Resource.String.dfu_aborted_message_main);
					builder.SetPositiveButton(Resource.String.buttonTextOk, (o, e) => {

					});
					builder.SetCancelable(false);
					if (!IsFinishing) {
						DFUAbortedDialog = builder.Show();
					}
				}
			});
			// An aborted transfer stops the update, so the screen is allowed to turn off again.
			Window.ClearFlags (WindowManagerFlags.KeepScreenOn);
		}

		void AddOTAHandlers() {
			var app = (RiseApplication)this.Application;
			// Removing first keeps each handler subscribed once; the queue handler is attached
			// only when a queue exists.
			RemoveOTAHandlers ();
			app.DFUReceiver.OTAProgressUpdate += OnOTAProgressUpdate;
			app.DFUReceiver.OTAAborted += OnOTAAborted;
			app.DFUReceiver.OTACompleted += OnDeviceOTACompleted;
			app.DFUReceiver.OTAError += OnOTAError;
			if (waitingToUpdateCollection != null) {
				waitingToUpdateCollection.CollectionChanged += OnWaitingToUpdateCollectionChanged;
			}
		}

		void RemoveOTAHandlers() {
			var app = (RiseApplication)this.Application;
			app.DFUReceiver.OTAProgressUpdate -= OnOTAProgressUpdate;
			app.DFUReceiver.OTAAborted -= OnOTAAborted;
			app.DFUReceiver.OTACompleted -= OnDeviceOTACompleted;
			app.DFUReceiver.OTAError -= OnOTAError;
			if (waitingToUpdateCollection != null) {
				waitingToUpdateCollection.CollectionChanged -= OnWaitingToUpdateCollectionChanged;
			}
		}

		void SaveOTAStateValues(Bundle outState)
		{
			// Only the batch size is stored; the queue is static and lives outside the bundle.
			outState.PutInt("count_at_dfu_start_key", initialDevicesToUpdateCount);
		}

		void RestoreOTAStateValues(Bundle savedInstanceState) {
			if (savedInstanceState != null) {
				// A missing key yields 0.
				initialDevicesToUpdateCount = savedInstanceState.GetInt("count_at_dfu_start_key");
			}
		}

		public override View GetRootView ()
		{
			return FindViewById (Resource.Id.root_element);
		}

		bool ShouldDisableSeekbar()
		{
			// The bar is disabled when no device in the current group is connected;
			// OnGroupConnected enables it again.
			if (GetCurrentGroup ().ConnectedDevicesCount > 0) {
				return false;
			}
			return true;
		}
	}
}
