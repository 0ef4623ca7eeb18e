/*
 * Holds the app-wide Bluetooth LE state and starts and stops scans. The first scan lazily sets up
 * the adapter and a single scan callback chosen by Android version, and every scan is started on a
 * thread-pool thread. The callbacks read the public mode flags to decide how to handle each
 * advertisement, and call back into InitialiseDevice, NotifyDeviceDiscovered and
 * StopScanningForDevices. Group-device events from the callback are forwarded through
 * GroupsDeviceFound, and a non-wizard scan ends after ScanDuration unless it was stopped earlier.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using System.Threading;
using System.Text;
using System.Linq;

namespace CyviRo.Android
{
    public static class BTManager
    {
        /// <summary>
        /// Set once Initialise has run; both scan entry points check it before touching Adapter or
        /// the callbacks.
        /// </summary>
        private static bool initialised;

        /// <summary>
        /// The wizard's target Device: passed in by BeginScanningForNewDevices, filled by
        /// InitialiseDevice(peripheral, id) and sent as the sender of DeviceDiscovered.
        /// </summary>
        private static Device device;
        /// <summary>
        /// Devices that may be connected to while IsConnecting is set; ShouldInitialiseDevice and
        /// InitialiseDevice(address, ...) search this list.
        /// </summary>
        private static List<Device> devices;

        /// <summary>
        /// True from a Begin call until the next stop; both Begin methods ignore calls while it is
        /// set.
        /// </summary>
        public static bool IsScanning { get; private set; }
        public static bool IsConnecting { get; private set; }
        /// <summary>
        /// Set by the non-wizard scan's worker after the platform scan starts, and cleared by the
        /// wizard start and by the timeout.
        /// </summary>
        public static bool IsNonWizardScanning { get; private set; }

        /// <summary>
        /// How long, in milliseconds, a non-wizard scan runs before its worker stops it.
        /// </summary>
        const int ScanDuration = 10000;
        // Counts the stops, so a scan's worker only ends the scan it started.
        private static int scanStops;

        /// <summary>
        /// Set when the wizard accepts a device; BTCallback ignores further wizard advertisements
        /// while it is true.
        /// </summary>
        public static bool HasFoundDeviceInRange { get; set; }

        public static BluetoothAdapter Adapter { get; private set; }
        public static BluetoothManager Manager { get; private set; }

        public static DrawerMainActivity DrawerMainActivity { get; set; }

        public static List<BluetoothDevice> DiscoveredDevices { get; private set; }
        public static Dictionary<BluetoothDevice, BluetoothGatt> ConnectedDevices { get; private set; }
        public static Dictionary<BluetoothDevice, IList<BluetoothGattService>> Services { get; private set; }

        /// <summary>
        /// Addresses of a group's devices not yet seen in the current scan, or null for a scan with
        /// no group. BTCallback removes entries under its lock as the devices appear.
        /// </summary>
        public static HashSet<string> AddressesToDiscover;
        static BTCallback callback;
        static BTLollipopCallback lollipopCallback;

        public static EventHandler<EventArgs> DeviceDiscovered;
        public static EventHandler<EventArgs> ScanCompleted;
        public static EventHandler<EventArgs> GroupsDeviceFound;

        /// <summary>
        /// Creates the collections, fetches the system BluetoothManager and its adapter, and
        /// creates only the callback that matches the running Android version, subscribing to its
        /// group event. It must run before any scan, and both Begin methods ensure that it does.
        /// </summary>
        private static void Initialise()
        {
            device = new Device();
            DiscoveredDevices = new List<BluetoothDevice>();
            ConnectedDevices = new Dictionary<BluetoothDevice, BluetoothGatt>();
            Services = new Dictionary<BluetoothDevice, IList<BluetoothGattService>>();

            Manager = (BluetoothManager)Application.Context.GetSystemService(Context.BluetoothService);
            Adapter = Manager.Adapter;

            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                callback = new BTCallback();
                callback.GroupsDeviceFound += OnGroupsDeviceFound;
            }
            else
            {
                lollipopCallback = new BTLollipopCallback();
                lollipopCallback.GroupsDeviceFound += OnGroupsDeviceFound;
            }

            initialised = true;
        }

        /// <summary>
        /// Starts an open-ended wizard scan for the given Device. No timeout is queued, so the scan
        /// runs until a callback accepts a device and stops it, or until StopScanningForDevices is
        /// called.
        /// </summary>
        public static void BeginScanningForNewDevices(Device device) // Wizard
        {
            if (!IsScanning)
            {
                if (!initialised)
                    Initialise();

                BTManager.device = device;

                IsScanning = true;
                // Cleared so that a previous non-wizard scan's flag does not carry over into this
                // scan.
                IsNonWizardScanning = false;

                DiscoveredDevices = new List<BluetoothDevice>();

                // The platform scan call runs on a pool thread rather than on the caller's thread.
                ThreadPool.QueueUserWorkItem(a =>
                {
                    if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
                        Adapter.StartLeScan(callback);
                    else
                        Adapter.BluetoothLeScanner.StartScan(lollipopCallback);
                });
            }
        }

        /// <summary>
        /// Starts a timed scan. With a group, it tracks only that group's devices not already in
        /// DeviceList.RisesInRange and can end early once all of them are seen. Without a group, it
        /// only fills DeviceList until the timeout.
        /// </summary>
        public static void BeginScanningForDevices(Group group = null)
        {
            if (!IsScanning)
            {
                if (group != null)
                {
                    AddressesToDiscover = new HashSet<string>();
                    var peripherals = group.Peripherals.ToList();
                    foreach (Device d in peripherals)
                    {
                        if (!DeviceList.RisesInRange.Contains(d))
                            AddressesToDiscover.Add(d.Address);
                    }
                }
                else
                    AddressesToDiscover = null;

                if (!initialised)
                    Initialise();

                IsScanning = true;

                DiscoveredDevices = new List<BluetoothDevice>();

                // Snapshot of the stop counter. Example: the counter is 3 when this scan starts; a
                // group completes early, StopScanningForDevices raises it to 4, and a new scan
                // starts. When this worker wakes it sees 3 ≠ 4 and leaves the newer scan running.
                var scan = scanStops;
                ThreadPool.QueueUserWorkItem(a =>
                {
                    if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
                        Adapter.StartLeScan(callback);
                    else
                        Adapter.BluetoothLeScanner.StartScan(lollipopCallback);
                    IsNonWizardScanning = true;

                    // Blocks the pool thread for the whole scan duration.
                    Thread.Sleep(ScanDuration);
                    // The timeout also does nothing while the wizard is running.
                    if (IsScanning && scan == scanStops && !WizardActivity.IsWizardRunning)
                    {
                        StopScanningForDevices();
                        IsNonWizardScanning = false;
                        ScanCompleted?.Invoke(null, null);
                    }
                });
            }
        }

        /// <summary>
        /// Used when in the wizard and a blind has been found and had
        /// its information populated.
        /// </summary>
        public static void NotifyDeviceDiscovered()
        {
            // The sender is the wizard Device set by BeginScanningForNewDevices, and the event
            // args are null.
            DeviceDiscovered?.Invoke(device, null);
        }

        // Called from OnLeScan when an advertised device is found to be part of the group being searched for
        private static void OnGroupsDeviceFound(object source, EventArgs args)
        {
            GroupsDeviceFound?.Invoke(source, args);
        }

        /// <summary>
        /// Stops the scan through whichever callback Initialise created, and increments the stop
        /// counter so that a pending timeout from an earlier scan does nothing. Calling it when no
        /// scan is running still clears IsScanning and increments the counter.
        /// </summary>
        public static void StopScanningForDevices()
        {
            IsScanning = false;
            scanStops++;

            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                if (callback != null)
                {
                    try
                    {
                        // Any exception from stopping the legacy scan is swallowed.
                        Adapter?.StopLeScan(callback);
                    }
                    catch { }
                }
            }
            else
            {
                if (lollipopCallback != null)
                {
                    // The call is skipped if either the adapter or its scanner is null.
                    Adapter?.BluetoothLeScanner?.StopScan(lollipopCallback);
                }
            }
        }

        public static void InitialiseDevice(BluetoothDevice peripheral, string manufacturerID)
        {
            device.Initialise(peripheral, manufacturerID);
        }

        /// <summary>
        /// Connects to the first entry in the devices list with this address that is neither
        /// Connected nor Discovered and has not yet asked to connect. The connect runs on
        /// DrawerMainActivity's UI thread, so DrawerMainActivity must be set. HasRequestedConnect
        /// is set right after the connect is posted, so later advertisements from the same device
        /// during the scan do not start a second connect.
        /// </summary>
        public static void InitialiseDevice(string address, BluetoothDevice peripheral, string manufacturerID)
        {
            foreach (var d in devices)
            {
                if ((d.Address == address) && (d.ConnectionState != ConnectionState.Connected) && (d.ConnectionState != ConnectionState.Discovered) && !d.HasRequestedConnect)
                {
                    d.Initialise(peripheral, manufacturerID);
                    DrawerMainActivity.RunOnUiThread(() =>
                    {
                        d.Connect();
                    });
                    d.HasRequestedConnect = true;
                    return;
                }
            }
        }

        public static bool ShouldInitialiseDevice(string address)
        {
            // Checks the address only; the connection state is checked inside InitialiseDevice.
            return devices.Any(d => d.Address == address);
        }

        /// <summary>
        /// Performs the wizard acceptance steps from a raw scan record. It sets the found flag
        /// first so further wizard advertisements are ignored, stops the scan, parses the ID, fills
        /// the wizard Device and raises DeviceDiscovered.
        /// </summary>
        public static void WizardFound(BluetoothDevice device, byte[] scanRecord)
        {
            HasFoundDeviceInRange = true;
            StopScanningForDevices();
            var deviceId = ParseManufacturerSpecificData(scanRecord);
            InitialiseDevice(device, deviceId);
            NotifyDeviceDiscovered();
        }

        /// <summary>
        /// Uses the same walk as BTCallback's parser: it copies type 0xFF payloads into a 32-byte
        /// buffer and returns the ID cut from it, or null when there is no such entry. Null input
        /// is not handled.
        /// </summary>
        private static string ParseManufacturerSpecificData(byte[] advertisedData)
        {
            var i = 0;
            const int dataLength = 32;
            var length = 0;
            var dataIndex = 0;
            var data = new byte[dataLength];
            string manufacturerSpecificID = null;
            while (i < (advertisedData.Length - 2))
            {
                length = advertisedData[i++];
                var type = advertisedData[i++];
                if (length == 0x00)
                    break;
                if (type != 0xFF)
                {
                    // ignore advertising data types other than manufacturer specific data
                    i += (length - 1);
                }
                else
                {
                    // the length parameter includes the type byte itself:
                    while (length > 1 && i < advertisedData.Length)
                    {
                        if (dataIndex < dataLength)
                            data[dataIndex++] = advertisedData[i++];
                        length--;
                    }

                    manufacturerSpecificID = ParseManufacturerID(data);
                }
            }
            return manufacturerSpecificID;
        }

        /// <summary>
        /// Returns hex characters 4 to 9 of the 32-byte buffer, which are the third to fifth
        /// payload bytes; for example, 01 02 0a 0b 0c gives "0a0b0c".
        /// </summary>
        private static string ParseManufacturerID(byte[] ba)
        {
            var hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString().Substring(4, 6);
        }

    }
}
