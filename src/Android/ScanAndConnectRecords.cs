/*
 * Defines two SQLite row types that store, per device address, a time a device was scanned and a
 * time it was connected. The address is the primary key, so each table holds at most one row per
 * device. The parameterless constructors let SQLite build rows when reading, and the others are
 * used when a record is created in code.
 */
using SQLite;
using System;

namespace CyviRo.Android
{
    public class ScanRecord
    {
        [SQLite.PrimaryKey, SQLite.Unique]
        public string DeviceAddress { get; set; }

        public DateTime TimeScanned { get; set; }

        public ScanRecord()
        {
            
        }

        public ScanRecord(string deviceAddress, DateTime timeScanned)
        {
            DeviceAddress = deviceAddress;
            TimeScanned = timeScanned;
        }
    }

    public class ConnectRecord
    {
        [SQLite.PrimaryKey, SQLite.Unique]
        public string DeviceAddress { get; set; }

        public DateTime TimeConnected { get; set; }

        public ConnectRecord()
        {

        }

        public ConnectRecord(string address, DateTime connectTime)
        {
            DeviceAddress = address;
            this.TimeConnected = connectTime;
        }
    }
}
