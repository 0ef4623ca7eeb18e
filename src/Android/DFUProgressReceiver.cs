/*
 * Turns firmware-update broadcasts into a coarse progress state and per-instance events. A
 * progress extra of -7 is treated as aborted, -6 as finishing, and positive values as progress
 * updates. Error broadcasts record the error type. LastKnownState and PossibleErrorCode are
 * static, so every instance shares them and other code can read them without a receiver reference.
 */
using System;
using Android.App;
using Android.Content;
using DfuLibraryAndroid;
using HockeyApp;
using Android.Support.V4.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Hardware.Display;
using Android.Bluetooth;

namespace CyviRo.Android
{
    public class DFUProgressReceiver: BroadcastReceiver
	{
		public static ProgressState LastKnownState=ProgressState.NotStarted;
		public static int PossibleErrorCode = 0;
        public EventHandler < EventArgs > OTACompleted;
		public EventHandler< EventArgs > OTAAborted;
		public EventHandler< IntEventArg > OTAProgressUpdate;
		public EventHandler< IntEventArg > OTAError;

		static System.Timers.Timer resetTimer;

		public enum ProgressState
		{
			NotStarted,
			Preparing,
			Updating,
			Finishing,
			Completed,
			Aborted,
			Error,
			Idle
		}		

		public override void OnReceive(Context context, Intent intent)
		{
			if(intent.Action == DfuValues.BroadcastProgress) {
				var progress = intent.GetIntExtra(DfuValues.ExtraData, 0);

				if(progress==-7) {
					Console.WriteLine("!! aborted!");
                    LastKnownState = ProgressState.Aborted;
					if (OTAAborted != null) {
                        OTAAborted(this, EventArgs.Empty);
					}
					return;
				}

				if(progress==-6) {
					DebugInfo.Log("Firmware update completed.");
					LastKnownState=ProgressState.Finishing;
					
					//stop resetTimer if running
					if(resetTimer!=null) {
						resetTimer.Stop();
					}

					// Replacing the static timer restarts the 2.5 s delay; the previous one was
					// stopped above so it cannot mark Completed early.
					resetTimer= new System.Timers.Timer();

					//after some time, clear update layout
					resetTimer.Interval=2500; //2.5s
					// Elapsed runs on a thread-pool thread, so LastKnownState changes to Completed
					// off the UI thread.
					resetTimer.Elapsed+=(sender,e)=>{
						resetTimer.Stop();
						LastKnownState=ProgressState.Completed;
					};

					resetTimer.Start();

					if (OTACompleted != null) {
                        OTACompleted(this, EventArgs.Empty);
					}

					return;
				}

				// Zero and negative values other than -6 and -7 fall through with no state change
				// and no event.
				if (progress > 0) {
					// show progress
					DebugInfo.Log("Firmware update progress: " + progress + ".");
					LastKnownState=ProgressState.Updating;

					if (OTAProgressUpdate != null) {
						OTAProgressUpdate(this, new IntEventArg(progress));
					}
				}

			} else if(intent.Action == DfuValues.BroadcastError) {
				LastKnownState=ProgressState.Error;
				// 999 is used when the broadcast carries no error type extra.
				PossibleErrorCode=intent.GetIntExtra(DfuValues.ExtraErrorType, 999);

				if (OTAError != null) {
					OTAError(this, new IntEventArg(PossibleErrorCode));
				}
			}
		}
	}
}
