/*
 * Runs the screen that lists one group's timer triggers, picked by the "group_name" extra, through
 * a TriggersAdapter. While resumed it listens to the group's connection events and to the
 * Bluetooth queue's Empty event, and it detaches both in OnPause. A Disconnected event reconnects
 * the group unless DontReconnect is set or a snackbar is showing. Each event updates a snackbar
 * that stays up while fewer devices are connected than need to be. The plus button opens
 * TriggerSettingActivity for the same group while fewer than eight triggers exist.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Content.Res;
using Java.Interop;
using Android.Views;

namespace CyviRo.Android
{
	[Activity(ScreenOrientation=global::Android.Content.PM.ScreenOrientation.Portrait )]			
	public class TriggersActivity : CustomActivity
	{
		Group group;
		ListView mTriggersLV;
		TextView mTextViewTitle;
		ImageButton mImageButtonLeft;
		ImageButton mImageButtonRight;

		ProgressDialog mSyncDialog;

		TriggersAdapter adapter;

		ConnectionChecker mConnectionChecker;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			group = Groups.GetGroupByName (this.Intent.GetStringExtra ("group_name"));
			SetContentView (Resource.Layout.Triggers);

			mImageButtonLeft = FindViewById<ImageButton> (Resource.Id.imageButtonLeft);
			mImageButtonLeft.SetImageResource (Resource.Drawable.arrow_left);

			mTextViewTitle = FindViewById<TextView> (Resource.Id.textViewActionBarTitle);
			mTextViewTitle.Text = GetString (Resource.String.Triggers);

			mImageButtonRight = FindViewById<ImageButton> (Resource.Id.imageButtonRight);
			mImageButtonRight.SetImageResource (Resource.Drawable.devices_plus);

			adapter = new TriggersAdapter (this, group);
			mTriggersLV = FindViewById<ListView> (Resource.Id.triggersLV);
			mTriggersLV.AddHeaderView (new View (this), null, true);
			mTriggersLV.AddFooterView (new View (this), null, true);
			mTriggersLV.Adapter = adapter;

			mImageButtonLeft.Click += Back;
			mImageButtonRight.Click += AddTrigger;

			mConnectionChecker = new ConnectionChecker (this);
		}

		protected override void OnRestart ()
		{
			base.OnRestart ();

			// Refreshes the list after a return from TriggerSettingActivity; OnResume, which
			// follows, refreshes it again.
			adapter.NotifyDataSetChanged ();
		}

		protected override void OnResume ()
		{
			GAHelper.TrackScreenChange ("Triggers");
			base.OnResume ();

			adapter.NotifyDataSetChanged ();

			if (IsBluetoothEnabled ()) {
				// Unlike the devices screen, this checks connections on every resume, whatever the
				// snackbar shows.
				mConnectionChecker.CheckGroupConnections ();
			} else {
				RequestEnableBluetooth ();
			}

			group.ConnectionStateChanged -= OnConnectionStateChanged;
			group.ConnectionStateChanged += OnConnectionStateChanged;

			// Nothing is removed first, so the subscription stays single only because OnPause
			// removes it each time.
			BTQueue.Empty += OnQueueEmpty;
		}

		protected override void OnPause ()
		{
			base.OnPause ();

			group.ConnectionStateChanged -= OnConnectionStateChanged;

			BTQueue.Empty -= OnQueueEmpty;
		}

		void Back(object sender, EventArgs e)
		{
			OnBackPressed ();
		}

		void AddTrigger (object sender, EventArgs e)
		{
			// Eight is the cap: with 8 rows a toast is shown instead of opening the editor.
			if (adapter.Count < 8) {
				var intent = new Intent (this, typeof(TriggerSettingActivity));
				intent.PutExtra ("group_name", group.Name);
				StartActivity (intent);
			} else {
				Toast.MakeText (this, Resource.String.Max8alert, ToastLength.Long).Show ();
			}
		}

		void OnGroupDisconnected(object sender, EventArgs e)
		{
			RunOnUiThread (() => {

				if (!DontReconnect) {
					if (snackbar == null || !snackbar.IsShown) {
						group.Connect ();
					}
				}

				// The flag is cleared on every disconnect, so it suppresses a single reconnect.
				DontReconnect = false;
			});
		}

		List<Trigger> GetTriggersToBeAdded (List<Trigger> allUniqueTriggers)
		{	
			if (allUniqueTriggers.Count > 8) {
				// The first eight are taken before sorting, so which ones remain depends on input
				// order; e.g. 10 triggers keep indexes 0 to 7.
				return Util.SortTriggers (allUniqueTriggers.GetRange (0, 8));
			} else {
				return Util.SortTriggers (allUniqueTriggers);
			}
		}


		public void OnQueueEmpty (Object source, EventArgs e)
		{
			// Closes whichever dialog ShowDialog last stored in mSyncDialog.
			if (mSyncDialog != null && mSyncDialog.IsShowing) {
				mSyncDialog.Dismiss ();
			}
		}

		void ShowDialog (int stringId)
		{
			mSyncDialog = new ProgressDialog (this);
			mSyncDialog.Indeterminate = true;
			mSyncDialog.SetMessage (Resources.GetString (stringId));
			mSyncDialog.SetCanceledOnTouchOutside (false);
			if (!this.IsFinishing) {
				mSyncDialog.Show ();
			}
		}

		public override Group GetCurrentGroup()
		{
			return group;
		}

		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);

			if (requestCode == Constants.EnableBT) {
				RiseApplication.BTResolveInProgress = false;

				if (resultCode == Result.Ok) {
					mConnectionChecker.CheckGroupConnections ();
				} else {
					// A refusal shows a toast and asks again.
					Toast.MakeText (this, Resource.String.ConnectionFailedPleaseEnableBluetooth, ToastLength.Long).Show ();
					RequestEnableBluetooth ();
				}
			}
		}

		public override View GetRootView ()
		{
			return FindViewById (Resource.Id.triggersMainLayout);
		}

		void OnConnectionStateChanged (object sender, ConnectionEventArgs e)
		{
			switch (e.Device.ConnectionState) {
			case ConnectionState.Disconnected:
				OnGroupDisconnected (sender, e);
				break;
			case ConnectionState.Connecting:
				break;
			case ConnectionState.Connected:
				break;
			case ConnectionState.Disconnecting:
				break;
			case ConnectionState.Reconnecting:
				break;
			}

			UpdateConnectionSnack ();
		}

		public void UpdateConnectionSnack ()
		{
			if (snackbar == null) {
				return;
			}

			// E.g. with 2 of 3 required devices connected the connecting snackbar stays shown;
			// with 3 of 3 it is hidden.
			if ((group.ConnectedDevicesCount != group.NeedToBeConnectedCount)) {
				RunOnUiThread (() => {
					CreateOrUpdateConnectingSnack (GetCurrentGroup ());
					if (!this.IsFinishing && !snackbar.IsShown) 
						snackbar.Show ();
				});
			} else {
				RunOnUiThread (() => {
					HideSnackbar ();
				});
			}
		}
	}
}
