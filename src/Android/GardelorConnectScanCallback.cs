/*
 * Serves both the ScanCallback API and the older ILeScanCallback interface. Each result becomes
 * the same ScanResult event, which carries only the device; the RSSI, the scan record and the
 * failure code are dropped.
 */
using System;
using Android.Bluetooth;
using Android.Bluetooth.LE;

namespace CyviRo.Android
{
	public class GardelorConnectScanCallback : ScanCallback, BluetoothAdapter.ILeScanCallback
	{
		public event Action ScanFailed;
		public event EventHandler<BluetoothDeviceEventArgs> ScanResult;

		public override void OnScanFailed(ScanFailure errorCode)
		{
			ScanFailed?.Invoke();
		}

		public override void OnScanResult(ScanCallbackType callbackType, global::Android.Bluetooth.LE.ScanResult result)
		{
			ScanResult?.Invoke(this, new BluetoothDeviceEventArgs(result.Device));
		}

		public void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord)
		{
			ScanResult?.Invoke(this, new BluetoothDeviceEventArgs(device));
		}

		public class BluetoothDeviceEventArgs : EventArgs
		{
			public BluetoothDevice Device { get; }

			public BluetoothDeviceEventArgs(BluetoothDevice device)
			{
				Device = device;
			}
		}
	}
}
