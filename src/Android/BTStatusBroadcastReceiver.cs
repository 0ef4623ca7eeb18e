/*
 * Watches Bluetooth adapter state broadcasts. When the adapter turns off, it waits one second and
 * then asks the supplied enabler to turn Bluetooth back on, but only while the app or the wizard
 * is in the foreground. If a later broadcast reports connecting, connected, turning on or on, the
 * pending timer is disposed so the request is normally dropped.
 */
using System;
using System.Threading;
using Android.Bluetooth;
using Android.Content;
using Android.Util;

namespace CyviRo.Android
{
	public class BTStatusBroadcastReceiver : BroadcastReceiver
	{
		private IBTEnabler mBTEnabler;
		private Timer timer;

		public static EventHandler<EventArgs> AdapterTurnedOff = null;

		public BTStatusBroadcastReceiver(IBTEnabler BTEnabler)
		{
			mBTEnabler = BTEnabler;
		}

		public override void OnReceive(Context context, Intent intent)
		{
			if (intent.Action.Equals(BluetoothAdapter.ActionStateChanged)) {
				State state = (State)intent.GetIntExtra(BluetoothAdapter.ExtraState, -1);

				DebugInfo.Log("Bluetooth status: " + state + ".");

				if (state == State.Connecting || state == State.Connected || state == State.TurningOn || state == State.On) {
					if (timer != null) {
						timer.Dispose();
					}
				} else if (state.Equals(State.Off)) {
					// One-shot timer 1s after the adapter turns off; an infinite period means it does
					// not repeat.
					timer = new Timer(new TimerCallback(TimerCallback), null, 1000, Timeout.Infinite);
				}
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread, not the UI thread, which is why the thread id is logged.
		/// </summary>
		private void TimerCallback(Object state)
		{
			if (!RiseApplication.IsInBackground || (mBTEnabler is WizardActivity && !(mBTEnabler as WizardActivity).IsInBackground)) {
				DebugInfo.Log("mBTenabler called from: " + Thread.CurrentThread.ManagedThreadId);
				mBTEnabler.RequestEnableBluetooth();
			}
		}
	}
}
