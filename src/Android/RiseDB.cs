/*
 * Stores the app's groups, devices, and scan, connect and battery records in one SQLite database
 * opened once in the documents folder. SetUpTables creates any missing tables. CheckForUpdates
 * compares the stored schema version with the current one and rebuilds every table when the stored
 * version is older. SetUpTables has to run first, because CheckForUpdates reads the schema row it
 * writes. The scan and connect record getters prune entries from earlier days before returning.
 */
using System;
using System.IO;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace CyviRo.Android
{
    public static class RiseDB
    {
        static readonly string PATH = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        /// <summary>
        /// A single connection, shared by all methods, created when the class is first used.
        /// </summary>
        static readonly SQLiteConnection CONNECTION = new SQLiteConnection(Path.Combine(PATH, Constants.DatabaseName), true);

        public static void SetUpTables()
        {
            if (!Util.TableExists<Group>(CONNECTION))
                CONNECTION.CreateTable<Group>();
            if (!Util.TableExists<Device>(CONNECTION))
                CONNECTION.CreateTable<Device>();
            if (!Util.TableExists<ScanRecord>(CONNECTION))
                CONNECTION.CreateTable<ScanRecord>();
            if (!Util.TableExists<ConnectRecord>(CONNECTION))
                CONNECTION.CreateTable<ConnectRecord>();
            if (!Util.TableExists<BatteryRecord>(CONNECTION))
                CONNECTION.CreateTable<BatteryRecord>();

            // When the schema table is missing, it is created, and UpdateAllTables then rebuilds
            // the other tables and writes the current version row.
            if (!Util.TableExists<DatabaseSchema>(CONNECTION))
            {
                CONNECTION.CreateTable<DatabaseSchema>();
                UpdateAllTables();
            }
        }

        public static void CheckForUpdates()
        {
            var schemaTable = CONNECTION.Table<DatabaseSchema>();
            // Requires the schema table to hold a row, because an empty table makes this index
            // throw. The current version is the default Version of a new DatabaseSchema.
            var schema = schemaTable.ToList()[0];
            if (schema.Version < new DatabaseSchema().Version)
            {
                UpdateAllTables();
            }
        }

        public static TableQuery<Group> GetAllGroups()
        {
            return CONNECTION.Table<Group>();
        }

        public static void AddGroupToDbIfNotPresent(Group group)
        {
            // InsertOrReplace overwrites any existing row with the same primary key instead of
            // adding a duplicate.
            CONNECTION.InsertOrReplace(group);
            CONNECTION.Commit();
        }

        public static void DeleteGroupFromDb(Group group)
        {
            // The group's devices are removed first, by GroupName, and then the group row itself.
            CONNECTION.Execute("DELETE FROM Device Where GroupName = ?", group.Name);
            CONNECTION.Delete(group);
            CONNECTION.Commit();
        }

        public static TableQuery<Device> GetAllDevices()
        {
            return CONNECTION.Table<Device>();
        }

        public static void AddDeviceToDbIfNotPresent(Device device)
        {
            try
            {
                // Insert errors are swallowed, and the commit still runs.
                CONNECTION.InsertOrReplace(device);
            }
            catch { }
            CONNECTION.Commit();
        }

        public static void DeleteDeviceFromDb(Device device)
        {
            CONNECTION.Execute("DELETE FROM Device WHERE Address = ?", device.Address);
            CONNECTION.Commit();
        }

        public static void DeleteGroupFromTable(string groupsName)
        {
            // Deletes by a Group that carries only Name; unlike DeleteGroupFromDb, this leaves the
            // group's device rows in place.
            CONNECTION.Delete(new Group { Name = groupsName });
            CONNECTION.Commit();
        }

        public static bool GroupExists(string groupsName)
        {
            // Group is quoted because it is an SQL keyword; a matching row returns 1.
            int result = CONNECTION.ExecuteScalar<int>("SELECT 1 FROM 'Group' WHERE Name = ?", groupsName);
            if (result > 0)
                return true;
            return false;
        }

        public static void AddScanRecordToDbIfNotPresent(ScanRecord record)
        {
            CONNECTION.InsertOrReplace(record);
            CONNECTION.Commit();
        }

        public static void AddConnectRecordToDbIfNotPresent(ConnectRecord record)
        {
            CONNECTION.InsertOrReplace(record);
            CONNECTION.Commit();
        }

        public static List<ScanRecord> GetTodaysScanRecords()
        {
            // Records from earlier days are removed before the read, so the list normally holds
            // only today's records.
            ClearScanRecordsIfNeeded();
            var records = CONNECTION.Table<ScanRecord>();
            if (records.Count() == 0)
                return new List<ScanRecord>();
            return records.ToList<ScanRecord>();
        }

        public static List<ConnectRecord> GetTodaysConnectRecords()
        {
            ClearConnectRecordsIfNeeded();
            var records = CONNECTION.Table<ConnectRecord>();
            if (records.Count() == 0)
                return new List<ConnectRecord>();
            return records.ToList<ConnectRecord>();
        }

        /// <summary>
        /// Uses the first row returned as a probe. If that row's date is today, nothing is deleted;
        /// otherwise every row stamped before today's local midnight is deleted. Example: rows from
        /// yesterday at 23:00 and today at 08:00, with yesterday's row first, leave only today's
        /// row.
        /// </summary>
        private static void ClearScanRecordsIfNeeded()
        {
            var records = CONNECTION.Table<ScanRecord>();
            if (records.Count() > 0)
            {
                var firstRecord = records.First();
                if (firstRecord.TimeScanned.Date != DateTime.Today)
                    records.Delete(r => r.TimeScanned < DateTime.Today);
            }
        }

        private static void ClearConnectRecordsIfNeeded()
        {
            var records = CONNECTION.Table<ConnectRecord>();
            if (records.Count() > 0)
            {
                var firstRecord = records.First();
                if (firstRecord.TimeConnected.Date != DateTime.Today)
                    records.Delete(r => r.TimeConnected < DateTime.Today);
            }
        }

        public static List<BatteryRecord> GetBatteryRecords()
        {
            return CONNECTION.Table<BatteryRecord>().ToList<BatteryRecord>();
        }

        public static void InsertOrUpdateBatteryRecord(BatteryRecord br)
        {
            CONNECTION.InsertOrReplace(br);
            CONNECTION.Commit();
        }

        /// <summary>
        /// Rebuilds each table so its columns follow the current class definitions. All tables'
        /// rows are read into memory first, then each table is dropped, recreated and refilled, and
        /// the schema table gets a single row with the current version. Between the drop and the
        /// insert, the rows exist only in memory.
        /// </summary>
        static void UpdateAllTables()
        {
            var groups = CONNECTION.Table<Group>().ToList();
            var devices = CONNECTION.Table<Device>().ToList();
            var scanRecords = CONNECTION.Table<ScanRecord>().ToList();
            var connectRecords = CONNECTION.Table<ConnectRecord>().ToList();
            var batteryRecords = CONNECTION.Table<BatteryRecord>().ToList();
            CONNECTION.DropTable<Group>();
            CONNECTION.CreateTable<Group>();
            CONNECTION.InsertAll(groups, true);
            CONNECTION.DropTable<Device>();
            CONNECTION.CreateTable<Device>();
            CONNECTION.InsertAll(devices, true);
            CONNECTION.DropTable<ScanRecord>();
            CONNECTION.CreateTable<ScanRecord>();
            CONNECTION.InsertAll(scanRecords, true);
            CONNECTION.DropTable<ConnectRecord>();
            CONNECTION.CreateTable<ConnectRecord>();
            CONNECTION.InsertAll(connectRecords, true);
            CONNECTION.DropTable<BatteryRecord>();
            CONNECTION.CreateTable<BatteryRecord>();
            CONNECTION.InsertAll(batteryRecords, true);
            CONNECTION.DropTable<DatabaseSchema>();
            CONNECTION.CreateTable<DatabaseSchema>();
            CONNECTION.Insert(new DatabaseSchema());
        }

    }
}
