/*
 * Handles each BLE advertisement reported through the legacy LeScan callback, acting according to
 * BTManager's current mode flags. In wizard mode it takes the first suitable nearby device, stops
 * the scan and hands the device to BTManager for the wizard. In non-wizard scanning it records
 * every matching device in DeviceList and tracks which of a group's addresses are still unseen.
 * While connecting, it asks BTManager to connect known devices. Names come from the device or, in
 * wizard mode only, from the raw scan record, and an ID string is cut from the
 * manufacturer-specific data.
 */
using System;
using System.Text;
using Android.Bluetooth;
using Java.Nio;
using System.Collections.Generic;

namespace CyviRo.Android
{
    public class BTCallback : Java.Lang.Object, BluetoothAdapter.ILeScanCallback
    {
        /// <summary>
        /// Static, so it is shared by every instance; advertisements reported on different threads
        /// update AddressesToDiscover one at a time.
        /// </summary>
        static object mLock = new object();

        /// <summary>
        /// Holds the last ID parsed in the wizard branch, which is passed straight on to BTManager.
        /// </summary>
        string manufacturerID;
        /// <summary>
        /// Raised with the BluetoothDevice as sender when a group member's address is seen;
        /// BTManager subscribes to it and re-raises it.
        /// </summary>
        public EventHandler<EventArgs> GroupsDeviceFound;

        /// <summary>
        /// Called once per advertisement received. Exactly one branch runs, tested in this order:
        /// wizard running, non-wizard scan, connecting. With none of these set, the scan is stopped
        /// so advertisements stop arriving.
        /// </summary>
        public void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord)
        {
            if (WizardActivity.IsWizardRunning)
            {
                // Once the first device is accepted this flag is set, so advertisements arriving
                // after it are ignored while it stays set.
                if (!BTManager.HasFoundDeviceInRange)
                {
                    // An empty name from ParseName fails both tests below, so unnamed devices are
                    // skipped.
                    var deviceName = device.Name != null ? device.Name : ParseName(scanRecord);
                    if (deviceName.Contains("RISE") || deviceName == "S")
                    {
                        GAHelper.TrackAppEvent("Scanning", "UniqueScan", device.Address);
                        // A device must be stronger than Constants.MinRSSI and not already belong
                        // to a saved group. The flag is set before the scan is stopped so that any
                        // callback still in flight takes no action.
                        if (rssi > Constants.MinRSSI && !IsDeviceAlreadyInGroup(device.Address))
                        {
                            BTManager.HasFoundDeviceInRange = true;
                            BTManager.StopScanningForDevices();
                            manufacturerID = ParseManufacturerSpecificData(scanRecord);
                            DebugInfo.Log("Initialising " + deviceName + "; RSSI: " + rssi);
                            BTManager.InitialiseDevice(device, manufacturerID);
                            BTManager.NotifyDeviceDiscovered();
                        }
                    }
                }
            }
            else if (BTManager.IsNonWizardScanning)
            {
                // Unlike the wizard branch, devices without a system-reported name are ignored
                // here.
                if (device.Name != null && (device.Name.Contains("RISE") || device.Name == "S"))
                {
                    GAHelper.TrackAppEvent("Scanning", "UniqueScan", device.Address);
                    var foundDevice = new Device();
                    foundDevice.Initialise(device, ParseManufacturerSpecificData(scanRecord));

                    // A device counts as already listed when its manufacturer ID matches a listed
                    // one, even if its address differs.
                    var foundDeviceExistsInList = false;
                    foreach (Device riseInRange in DeviceList.RisesInRange)
                    {
                        if (riseInRange.ManufacturerID == foundDevice.ManufacturerID)
                            foundDeviceExistsInList = true;
                    }
                    if (!foundDeviceExistsInList)
                        DeviceList.AddRise(foundDevice);

                    // While AddressesToDiscover holds addresses, each one seen is reported once
                    // and removed, and the scan ends when the set empties. Example: for the set
                    // {A, B}, seeing A raises the event and leaves {B}; seeing B raises the event,
                    // empties the set, stops the scan and raises ScanCompleted. A null or empty
                    // set skips this block.
                    lock (mLock)
                    {
                        if (BTManager.AddressesToDiscover != null && BTManager.AddressesToDiscover.Count > 0)
                        {
                            if (BTManager.AddressesToDiscover.Contains(device.Address))
                            {
                                GroupsDeviceFound?.Invoke(device, EventArgs.Empty);
                                BTManager.AddressesToDiscover.Remove(device.Address);
                            }

                            if (BTManager.AddressesToDiscover.Count == 0)
                            {
                                BTManager.StopScanningForDevices();
                                BTManager.ScanCompleted?.Invoke(null, null);
                            }
                        }
                    }
                }
            }
            else if (BTManager.IsConnecting)
            {
                if (device.Name != null && (device.Name.Contains("RISE") || device.Name == "S"))
                {
                    // ShouldInitialiseDevice only checks that the address is known;
                    // InitialiseDevice then skips devices that are connected, discovered or
                    // already asked to connect.
                    if (BTManager.ShouldInitialiseDevice(device.Address))
                        BTManager.InitialiseDevice(device.Address, device, ParseManufacturerSpecificData(scanRecord));
                }
            }
            else
                BTManager.StopScanningForDevices();
        }

        /// <summary>
        /// Walks the advertisement's length-type-value entries and returns the text of the last
        /// entry with type 0x09. It returns an empty string when there is no such entry, when the
        /// data is null or when decoding fails. Example: a length byte of 5 followed by 0x09 and
        /// four more bytes yields a 4-byte name.
        /// </summary>
        private string ParseName(byte[] advertisedData)
        {
            var name = string.Empty;
            if (advertisedData == null)
                return name;
            var buffer = ByteBuffer.Wrap(advertisedData).Order(ByteOrder.LittleEndian);
            while (buffer.Remaining() > 2)
            {
                // Masking turns the signed byte into 0..255. A zero length, or one that runs past
                // the end, ends the walk instead of reading out of range.
                int length = buffer.Get() & 0xFF;
                if (length == 0 || length > buffer.Remaining()) break;

                sbyte type = buffer.Get();
                if (type == 0x09)
                {
                    // The length counts the type byte, so the name is length - 1 bytes.
                    byte[] localName = new byte[length - 1];
                    buffer.Get(localName);
                    // At this point `localName` is the Bluetooth name
                    // of the peripheral.
                    try
                    {
                        name = Encoding.UTF8.GetString(localName);
                    }
                    catch
                    {
                        return name;
                    }
                }
                else
                {
                    // skip
                    buffer.Position(buffer.Position() + length - 1);
                }
            }
            return name;
        }

        /// <summary>
        /// Walks the same length-type entries by index and copies the payload of each type 0xFF
        /// entry into a 32-byte buffer, then cuts the ID from that buffer. Returns null when no
        /// such entry exists. Later 0xFF payloads are appended after earlier ones, so the leading
        /// bytes come from the first entry. The argument must not be null.
        /// </summary>
        private string ParseManufacturerSpecificData(byte[] advertisedData)
        {
            var i = 0;
            const int dataLength = 32;
            var length = 0;
            var dataIndex = 0;
            var data = new byte[dataLength];
            string manufacturerSpecificID = null;
            while (i < advertisedData.Length - 2)
            {
                // The type byte is read before the zero-length check, and a zero length stops the
                // walk.
                length = advertisedData[i++];
                var type = advertisedData[i++];
                if (length == 0x00)
                    break;
                if (type != 0xFF)
                {
                    // ignore advertising data types other than manufacturer specific data
                    i += length - 1;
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
        /// Hex-encodes all 32 buffer bytes in lowercase, giving 64 characters, and returns
        /// characters 4 to 9, which are the third to fifth payload bytes. Example: a payload of 12
        /// 34 ab cd ef gives "abcdef". The buffer always has 32 bytes, so the substring is always
        /// in range.
        /// </summary>
        private string ParseManufacturerID(byte[] ba)
        {
            var hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString().Substring(4, 6);
        }

        /// <summary>
        /// Returns true when any peripheral of any saved group has exactly this address, using an
        /// ordinal, case-sensitive comparison.
        /// </summary>
        private bool IsDeviceAlreadyInGroup(string address)
        {
            foreach (var g in Groups.List)
            {
                foreach (var p in g.Peripherals)
                {
                    if (p.Address.Equals(address))
                        return true;
                }
            }
            return false;
        }

    }
}
