/*
 * Stores one device's last recorded battery level and when it was recorded, as a SQLite row keyed
 * by device address.
 */
using System;
using SQLite;

namespace CyviRo.Android
{
    public class BatteryRecord
    {
        [PrimaryKey]
        public String DeviceAddress { get; set; }

        public int BatteryLevel { get; set; }

        public DateTime DateInserted { get; set; }

        /// <summary>
        /// SQLite-net builds rows through this parameterless constructor when reading them back.
        /// </summary>
        public BatteryRecord()
        {
        }

        public BatteryRecord(int level, DateTime date, String deviceAddress)
        {
            BatteryLevel = level;
            DateInserted = date;
            DeviceAddress = deviceAddress;
        }
    }
}
