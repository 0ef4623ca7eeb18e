/*
 * Keeps two app-wide records of devices seen during scans: raw Bluetooth devices keyed by
 * manufacturer ID, and app Device objects. It also checks whether every device in a group has been
 * seen.
 */
using System;
using System.Collections.Generic;
using Android.Bluetooth;

namespace CyviRo.Android
{
    public static class DeviceList
    {
        public static Dictionary<string, BluetoothDevice> DevicesInRange = new Dictionary<string, BluetoothDevice>();

        public static List<Device> RisesInRange = new List<Device>();

        public static void Add(BluetoothDevice device, string manufacturerID)
        {
            // The first device reported for an ID is kept; later devices with the same ID are
            // ignored.
            if (!DevicesInRange.ContainsKey(manufacturerID))
            {
                DevicesInRange.Add(manufacturerID, device);
                DebugInfo.Log("NewInRange: " + device.Name + "; " + manufacturerID);
            }
        }

        public static void AddRise(Device device)
        {
            if (!RisesInRange.Contains(device))
            {
                RisesInRange.Add(device);
                DebugInfo.Log("NewInRange: " + device.Peripheral.Name + " id: " + device.ManufacturerID);
            }
        }

        // Check to see if all devices in g have been found
        public static bool AreGroupsDevicesInRange(Group g)
        {
            // Counts the group's peripherals whose address matches any in-range device; a group
            // with no peripherals returns true.
            var count = 0;
            foreach (var d in g.Peripherals)
            {
                foreach (var inRange in RisesInRange)
                {
                    if(d.Address.Equals(inRange.Address))
                    {
                        count++;
                        break;
                    }
                }
            }
            return count == g.Peripherals.Count;
        }
    }
}
