/*
 * Tracks whether the app has gone to the background and then disconnects the current group.
 * Activities report resume and pause: a pause starts a timer and a resume stops it, so only a
 * pause not followed by a resume within the interval marks the app as backgrounded. The
 * application also registers the firmware-update receiver. It holds shared static state such as
 * the install id, the current group and today's scan and connect records.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;

namespace CyviRo.Android
{
	[Application]
	public class RiseApplication : Application
	{
		public static bool IsInBackground = false;
		private static Timer backgroundTimer;
		private static bool wasLastDrawerMain = false;
		private static bool disconnectIfInBackground = false;
		private static Group currentGroup;
		public static volatile bool BTResolveInProgress = false;

		public static String Guid;

		public static String LastConnectingAddress = null;
		public DFUProgressReceiver DFUReceiver = null;

		public static List<ScanRecord> UniqueScannedDevices;
		public static List<ConnectRecord> UniqueConnectedDevices;

		/// <summary>
		/// Runs once per process when Android creates the application, before any activity starts.
		/// </summary>
		public RiseApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
			backgroundTimer = new Timer();
			backgroundTimer.Elapsed += BackgroundOnTimedEvent;
			backgroundTimer.Interval = Constants.MaxActivityTransitionTimeMS;
			IsInBackground=false;
			wasLastDrawerMain=false;
			BTResolveInProgress=false;

			if(DFUReceiver==null) {
				DFUReceiver=new DFUProgressReceiver();
			}
			// The same receiver instance is registered for both actions, so one object handles
			// progress and errors.
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(DFUReceiver, new IntentFilter(DfuLibraryAndroid.DfuValues.BroadcastProgress));
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(DFUReceiver, new IntentFilter(DfuLibraryAndroid.DfuValues.BroadcastError));
		}

		public static void ActivityResumed(Activity current)
		{
			if(wasLastDrawerMain) {
				wasLastDrawerMain=false;
			}

			if(current is IProvideCurrentGroup) {
				currentGroup=((current as IProvideCurrentGroup).GetCurrentGroup());
				disconnectIfInBackground=true;
			}

			if(backgroundTimer!=null) {
				backgroundTimer.Enabled=false;
			}

			if(IsInBackground) {
				IsInBackground=false;
			}
		}

		public static void ActivityPaused(Activity current)
		{
			if(DrawerMainActivity.WasBackPressed) {
				// After back was pressed on the drawer, the app counts as backgrounded after 1 s
				// instead of the normal transition allowance.
				backgroundTimer.Interval=1000;
			} else {
				backgroundTimer.Interval=Constants.MaxActivityTransitionTimeMS;
			}

			if(current is IProvideCurrentGroup) {
				currentGroup=((current as IProvideCurrentGroup).GetCurrentGroup());
				disconnectIfInBackground=true;
			}

			if(!wasLastDrawerMain&&backgroundTimer!=null) {
				backgroundTimer.Enabled=true;
			}

			// The drawer's own pause still starts the timer; the flag only stops a second pause
			// that arrives before any resume.
			if(current.LocalClassName.Contains("Drawer")) {
				wasLastDrawerMain=true;
			}
		}

		static void BackgroundOnTimedEvent(Object source, ElapsedEventArgs e)
		{
			// A tick already on its way when an activity resumed and stopped the timer is dropped.
			if(!backgroundTimer.Enabled) {
				return;
			}
			// While the wizard runs the timer keeps ticking and this check repeats. During a
			// firmware update the app is marked as backgrounded but stays connected.
			if(!WizardActivity.IsWizardRunning) {
				backgroundTimer.Enabled=false;
				IsInBackground=true;

				if(!DrawerMainActivity.IsFirmwareUpdateInProgress) {
					DisconnectDevices();
				}
			}
		}

		private static void DisconnectDevices()
		{
			// disconnectIfInBackground limits this to once until an activity providing a group
			// pauses or resumes again.
			if(currentGroup!=null&&currentGroup.IsConnected&&disconnectIfInBackground)
            {
				currentGroup.Disconnect();
				disconnectIfInBackground=false;
			}
		}

		/// <summary>
		/// Returns 0 while the wizard runs, -1 when there is no current group, and otherwise the
		/// device count.
		/// </summary>
		public static int DevicesInCurrentGroup {
			get {
				if(WizardActivity.IsWizardRunning) {
					return 0;
				}

				try {
					return currentGroup.Peripherals.Count;
				} catch {
					// Nullpointer ex
					return -1;
				}
			}
		}
	}
}
