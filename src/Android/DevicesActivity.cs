/*
 * Runs the screen that edits one group's devices, chosen by the "group_name" extra, around a
 * DeviceAdapter list. Adding a device disconnects the group and starts the wizard. On its return
 * the group is reloaded by name, and any trigger strings the wizard sent are parsed and held until
 * the group reports Connected. They then replace the group's triggers behind a progress dialog
 * that the Bluetooth queue's Empty event closes. Group connection events, received only between
 * OnResume and OnPause, refresh the list and the snackbar and recheck connections after a failure.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Preferences;
using Android.Graphics.Drawables;

namespace CyviRo.Android
{
	[Activity (ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]			
	public partial class DevicesActivity : CustomActivity
	{
		/// <summary>
		/// Replaced in OnActivityResult after the wizard, and shared with the adapter through
		/// adapter.Group.
		/// </summary>
		Group Group;

		DeviceAdapter adapter;
		ListView mListViewDevices;
		TextView mTextViewTitle;
		ImageButton mImageButtonLeft;
		ImageButton mImageButtonRight;

		ConnectionChecker mConnectionChecker;

		/// <summary>
		/// Triggers parsed from the wizard result that wait for the group to connect; set to null
		/// once they have been written.
		/// </summary>
		List<Trigger> mTriggersToAddFromWizard;

		ProgressDialog mSyncDialog;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			Group = Groups.GetGroupByName (this.Intent.GetStringExtra ("group_name"));
			mConnectionChecker = new ConnectionChecker (this);

			SetContentView (Resource.Layout.Devices);
			mImageButtonLeft = FindViewById<ImageButton> (Resource.Id.imageButtonLeft);
			mImageButtonLeft.SetImageResource (Resource.Drawable.arrow_left);

			mTextViewTitle = FindViewById<TextView> (Resource.Id.textViewActionBarTitle);
			mTextViewTitle.Text = GetString (Resource.String.Editgroup);

			mImageButtonRight = FindViewById<ImageButton> (Resource.Id.imageButtonRight);
			mImageButtonRight.SetImageResource (Resource.Drawable.devices_plus);


			adapter = new DeviceAdapter (this, Group);
			mListViewDevices = FindViewById<ListView> (Resource.Id.listViewForDevices);
			// The header and footer are added before the adapter is set, which Android versions
			// older than 4.4 require. They shift ListView positions by one relative to adapter
			// positions.
			mListViewDevices.AddHeaderView (new View (this), null, true);
			mListViewDevices.AddFooterView (new View (this), null, true);
			mListViewDevices.Adapter = adapter;
			mListViewDevices.LongClickable = true;

			mImageButtonLeft.Click += Back;
			mImageButtonRight.Click += AddDevice; 
		}

		protected override void OnResume ()
		{
			GAHelper.TrackScreenChange ("Devices");
			base.OnResume ();
			// This also refreshes the snackbar through the adapter's override.
			adapter.NotifyDataSetChanged ();

			if (IsBluetoothEnabled ()) {
				// The connection check is skipped while a snackbar is showing.
				if (snackbar == null || !snackbar.IsShown) {
					mConnectionChecker.CheckGroupConnections ();
				}
			} else if (!IsBluetoothEnabled ()) {
				RequestEnableBluetooth ();
			}

			// Removing before adding keeps a single subscription however often OnResume runs.
			// OnPause drops it, so events do not reach a paused screen.
			Group.ConnectionStateChanged -= OnGroupConnectionStateChanged;
			Group.ConnectionStateChanged += OnGroupConnectionStateChanged;
		}

		protected override void OnPause ()
		{
			base.OnPause ();

			Group.ConnectionStateChanged -= OnGroupConnectionStateChanged;
		}

		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);

			// Any OK result that carries data has its trigger strings parsed, not only the
			// wizard's; a missing array yields an empty list.
			if (resultCode == Result.Ok && data != null) {
				var triggerStrings = data.GetStringArrayExtra ("trigger_strings_array_key");
				mTriggersToAddFromWizard = GetTriggersAsList (triggerStrings);
			}

			// PossibleGroupChange is the wizard request started by AddDevice. The group is reloaded
			// by name, and the name is passed back to this screen's own caller.
			if (requestCode == Constants.PossibleGroupChange && resultCode == Result.Ok) {
				// The activity's own result becomes the reloaded name. OnResume runs after this
				// and subscribes to the new group object.
				Group = Groups.GetGroupByName (data.GetStringExtra ("group_name"));
				mConnectionChecker = new ConnectionChecker (this);

				adapter.Group = Group;
				adapter.NotifyDataSetChanged ();

				var resultIntent = new Intent ();
				resultIntent.PutExtra ("group_name", Group.Name);
				SetResult (Result.Ok, resultIntent);
			} else if (requestCode == Constants.EnableBT) {
				// A refusal shows a toast and repeats the request, so the user is asked again
				// until Bluetooth is enabled.
				RiseApplication.BTResolveInProgress = false;

				if (resultCode == Result.Ok) {
					if (snackbar == null || !snackbar.IsShown) {
						mConnectionChecker.CheckGroupConnections ();	
					}
				} else {
					Toast.MakeText (this, Resource.String.ConnectionFailedPleaseEnableBluetooth, ToastLength.Long).Show ();
					RequestEnableBluetooth ();
				}
			}
		}

		void Back (object sender, EventArgs e)
		{
			OnBackPressed ();
		}

		void AddDevice (object sender, EventArgs e)
		{
			if (!IsDeviceLimitReached (Group)) {
				// The group is disconnected and its scan stopped before the wizard starts.
				Group.Disconnect ();
				BTManager.StopScanningForDevices ();
				this.StartActivityForResult (typeof (WizardActivity), Constants.PossibleGroupChange);
			}
		}

		void OnGroupConnectionStateChanged (object sender, ConnectionEventArgs e)
		{
			// Disconnecting has no case; every state, handled or not, ends with a snackbar update.
			switch (e.Device.ConnectionState) {
			case ConnectionState.Connected:
				OnGroupConnected ();
				break;
			case ConnectionState.Disconnected:
				OnGroupDisconnected ();
				break;
			case ConnectionState.Connecting:
				break;
			case ConnectionState.Reconnecting:
				break;
			}

			UpdateConnectionSnack ();
		}

		void OnGroupConnected ()
		{
			// The adapter and the dialogs are touched on the UI thread through RunOnUiThread.
			RunOnUiThread (() => {
				adapter.NotifyDataSetChanged ();
				// Timers the wizard brought back are written once the group is connected.
				if (mTriggersToAddFromWizard != null && Group.IsConnected) {
					AddNewTriggersToGroup (mTriggersToAddFromWizard);
					// Clearing the field means the triggers are written on the first connection
					// only.
					mTriggersToAddFromWizard = null;
				}
			});
		}

		void OnGroupDisconnected ()
		{
			RunOnUiThread (() => {
				adapter.NotifyDataSetChanged ();
				// Reconnects only when RecheckConnectionsAfterFailure's conditions hold.
				RecheckConnectionsAfterFailure ();
			});
		}

		public override Group GetCurrentGroup ()
		{
			return Group;
		}

		bool IsDeviceLimitReached (Group group)
		{
			// Android 4.3 (JellyBeanMr2) has its own cap, and every other version uses the other
			// constant. A count equal to the cap already counts as reached: the dialog is shown
			// and true is returned, so AddDevice starts nothing.
			if (Build.VERSION.SdkInt == BuildVersionCodes.JellyBeanMr2) {
				if (group.Peripherals.Count < Constants.MAX_DEVICES_JELLYBEAN) {
					return false;
				} else {
					ShowDeviceLimitDialog (group, Constants.MAX_DEVICES_JELLYBEAN);
					return true;
				}
			} else {
				if (group.Peripherals.Count < Constants.MAX_DEVICES_ABOVE_JELLYBEAN) {
					return false;
				} else {
					ShowDeviceLimitDialog (group, Constants.MAX_DEVICES_ABOVE_JELLYBEAN);
					return true;
				}
			}
		}

		/// <summary>
		/// The device limit (4 or 6) is formatted into the message.
		/// </summary>
		void ShowDeviceLimitDialog (Group group, int deviceLimit)
		{
			var builder = new AlertDialog.Builder (this);
			builder.SetTitle (Resource.String.Error);
			builder.SetMessage (Resources.GetString (Resource.String.DeviceLimitReachedDialogMessage, group.Name
				, deviceLimit));
			builder.SetPositiveButton (Resource.String.Ok, (o, e) => {
			});
			builder.SetCancelable (false);
			// The dialog is shown on the UI thread, and not at all while the activity is
			// finishing.
			if (!this.IsFinishing) {
				RunOnUiThread (() => {
					builder.Show ();			
				});
			}
		}

		Trigger GetTriggerFromString (string triggerString)
		{
			// Fields split on ';' are read as id, time and target state, plus, in the four-field
			// form, a schedule number cast to Schedule; a three-field string gets Schedule.Never.
			// Fewer than three fields, or numbers and times that fail to parse, throw out of this
			// method and out of OnActivityResult.
			var triggerFields = triggerString.Split (';');

			if (triggerFields.Length == 4) { // check for V2 trigger
				return new Trigger {
					Id = int.Parse (triggerFields [0]),
					Time = DateTime.Parse (triggerFields [1]),
					TargetState = int.Parse (triggerFields [2]),
					Schedule = (Schedule)int.Parse (triggerFields [3]),
					IsEnabled = true
				};
			} else {
				return new Trigger {
					Id = int.Parse (triggerFields [0]),
					Time = DateTime.Parse (triggerFields [1]),
					TargetState = int.Parse (triggerFields [2]),
					Schedule = Schedule.Never,
					IsEnabled = true
				};

			}
		}

		List<Trigger> GetTriggersAsList(string[] triggerStrings)
		{
			var triggerList = new List<Trigger> ();
			if (triggerStrings == null) {
				return triggerList;
			}

			foreach (var triggerString in triggerStrings) {
				triggerList.Add (GetTriggerFromString (triggerString));
			}

			return triggerList;
		}

		void AddNewTriggersToGroup(List<Trigger> triggersToAdd)
		{
			// The check uses the wizard field rather than the triggersToAdd parameter. The Empty
			// handler removes itself the first time the queue empties.
			if (mTriggersToAddFromWizard.Count > 0) {
				EventHandler<EventArgs> dismissSyncDialog = null;
				dismissSyncDialog = (o, e) => {
					BTQueue.Empty -= dismissSyncDialog;
					if (mSyncDialog != null && mSyncDialog.IsShowing) {
						mSyncDialog.Dismiss ();
					}
				};
				BTQueue.Empty += dismissSyncDialog;
				ShowSyncingTriggersDialog ();
				Group.RemoveAllTriggers ();
				Group.AddTriggers (triggersToAdd);
			}
		}

		void ShowSyncingTriggersDialog()
		{
			RunOnUiThread (() => {
				mSyncDialog = new ProgressDialog (this);
				mSyncDialog.SetMessage (GetString (Resource.String.SyncingTriggers));
				mSyncDialog.SetCancelable (false);
				mSyncDialog.Indeterminate = true;

				if (!this.IsFinishing) {
					mSyncDialog.Show ();	
				}
			});
		}

		public override View GetRootView ()
		{
			return FindViewById (Resource.Id.devicesMainLayout);
		}

		public void UpdateConnectionSnack()
		{
			// Acts only when a snackbar exists and no scan is running.
			if (snackbar != null && !BTManager.IsScanning) {
				RunOnUiThread (() => {
					ConnectOrScanSnack ();
				});
			}
		}


		void RecheckConnectionsAfterFailure()
		{
			// Connections are rechecked only while the connecting-failed dialog is showing and
			// DontReconnect is false.
			if (!DontReconnect && ConnectingFailedDialog != null && ConnectingFailedDialog.IsShowing) {
				mConnectionChecker.CheckGroupConnections ();
			}
		}
	}
}
