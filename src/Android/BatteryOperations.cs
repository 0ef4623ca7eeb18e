using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Support.V7.App;
using Android.Content;
using System;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace CyviRo.Android
{
    /// <summary>
    /// Warns about battery drops against a per-device baseline held in a static cache, which
    /// mirrors the battery table.
    /// </summary>
    public class BatteryOperations
    {
        private static Dictionary<string, BatteryRecord> BatteryRecords;

        /// <summary>
        /// Must run before the alert methods use the cache. If an address appears twice, the last
        /// record read wins.
        /// </summary>
        public static void InitBatteryRecords()
        {
            var dbRecords = RiseDB.GetBatteryRecords();
            BatteryRecords = new Dictionary<string, BatteryRecord>();

            foreach (var record in dbRecords)
            {
                BatteryRecords[record.DeviceAddress] = record;
            }
        }

        /// <summary>
        /// The sharp-drop dialog takes precedence. Low levels are checked only when no device
        /// dropped, so at most one dialog is shown.
        /// </summary>
        public AlertDialog ShowBatteryAlertIfNeeded(Activity context, List<Device> connectedDevices)
        {
            AlertDialog dialog = null;
            // A level not read yet is no reading, so such devices are left out of both checks.
            connectedDevices = connectedDevices.Where(d => d.BatteryRead).ToList();
            var problematicDevices = GetProblematicDevices(connectedDevices);
            if (problematicDevices.Count > 0)
            {
                dialog = ShowBatteryDropDialog(context, problematicDevices, connectedDevices);
            }
            else
            {
                var lowBatteryDevices = GetLowBatteryDevices(connectedDevices);
                if (lowBatteryDevices.Count > 0)
                {
                    dialog = ShowLowBatteryDialog(context, lowBatteryDevices);
                }
            }
            return dialog;
        }

        /// <summary>
        /// Uses a threshold of 30 and counts only devices whose level has been read. The
        /// low-battery dialog uses 5.
        /// </summary>
        public bool ShouldDisplayLowBatteryIndicator(List<Device> connectedDevices)
        {
            foreach (Device device in connectedDevices)
            {
                if (device.BatteryRead && device.BatteryLevel < 30)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a plural message that names each device in quotes.
        /// </summary>
        private AlertDialog ShowBatteryDropDialog(Activity context, List<Tuple<Device, int>> problematicDevices, List<Device> connectedDevices)
        {
            if (problematicDevices.Count == 0)
            {
                return null;
            }

            AlertDialog dialog = null;
            var dialogBuilder = new AlertDialog.Builder(context);
            dialogBuilder.SetTitle(Resource.String.battery_drop_dialog_title);

            if (problematicDevices.Count == 1)
            {
                var deviceName = "\"" + problematicDevices[0].Item1.DeviceName + "\"";
                dialogBuilder.SetMessage(context.Resources.GetQuantityString(Resource.Plurals.battery_drop_dialog_content, problematicDevices.Count, deviceName));
            }
            else
            {
                
                //Set the array of device names and get the last one seperate
                string[] deviceNames = new string[problematicDevices.Count - 1];
                for(int x = 0; x < problematicDevices.Count - 1; x++)
                {
                    deviceNames[x] ="\"" + problematicDevices[x].Item1.DeviceName + "\"";
                }

                //Convert the array of device names into a string seperated by commas
                String multiDevices = String.Join(", ", deviceNames);
                // For example, with A, B and C, the format gets "\"A\", \"B\"" and "\"C\"" as two
                // arguments, so the string resource can place a joining word before the last name.
                var deviceName = "\"" + problematicDevices[problematicDevices.Count - 1].Item1.DeviceName + "\"";
                dialogBuilder.SetMessage(context.Resources.GetQuantityString(Resource.Plurals.battery_drop_dialog_content, 
                                                                               problematicDevices.Count, multiDevices, deviceName));

               
            }

            // Add the OK button
            dialogBuilder.SetPositiveButton("OK", (o, e) => { });

            // RunOnUiThread runs at once when called on the UI thread. Otherwise the returned
            // dialog is still null, because Show has not run yet.
            if (!context.IsFinishing)
            {
                context.RunOnUiThread(() =>
                {
                    dialog = dialogBuilder.Show();
                });
            }

            return dialog;
        }

        private AlertDialog ShowLowBatteryDialog(Activity context, List<Device> lowBatteryDevices)
        {
            if (lowBatteryDevices.Count == 0)
            {
                return null;
            }

            AlertDialog dialog = null;
            var dialogBuilder = new AlertDialog.Builder(context);
            dialogBuilder.SetTitle(Resource.String.battery_low_dialog_title);

            if (lowBatteryDevices.Count == 1)
            {
                var deviceName = "\"" + lowBatteryDevices[0].DeviceName + "\"";
                dialogBuilder.SetMessage(context.Resources.GetQuantityString(Resource.Plurals.battery_low_dialog_content, lowBatteryDevices.Count, deviceName));
            }
            else
            {
                //Set the array of device names and get the last one seperate
                string[] deviceNames = new string[lowBatteryDevices.Count -1];
                for (int x = 0; x < lowBatteryDevices.Count - 1; x++)
                {
                    deviceNames[x] = "\"" + lowBatteryDevices[x].DeviceName + "\"";
                }

                //Convert the array of device names into a string seperated by commas
                String multiDevices = String.Join(", ", deviceNames);
                var deviceName = "\"" + lowBatteryDevices[lowBatteryDevices.Count - 1].DeviceName + "\"";
               
                dialogBuilder.SetMessage(context.Resources.GetQuantityString(Resource.Plurals.battery_low_dialog_content, lowBatteryDevices.Count, multiDevices, deviceName));
            }

            // Add the OK button
            dialogBuilder.SetPositiveButton("OK", (o, e) => { });

            if (!context.IsFinishing)
            {
                context.RunOnUiThread(() =>
                {
                    dialog = dialogBuilder.Show();
                });
            }

            return dialog;
        }

        /// <summary>
        /// Returns devices whose level fell by more than 5 points since the stored baseline, each
        /// paired with its drop. For example, stored 80 and now 72 gives 8, which is flagged.
        /// </summary>
        private List<Tuple<Device, int>> GetProblematicDevices(List<Device> connectedDevices)
        {
            var problematicDevices = new List<Tuple<Device, int>>();
            int deviceBatteryDrop;
            foreach (var device in connectedDevices)
            {
                try
                {   // difference between the battery last seen on last app use and now
                    deviceBatteryDrop = BatteryRecords[device.Address].BatteryLevel - device.BatteryLevel;
                    if (deviceBatteryDrop > Constants.MaxBatteryDrop)
                    {   // device has more than 5% battery drop since the last time it was seen on the app. Display warning!
                        problematicDevices.Add(new Tuple<Device, int>(device, deviceBatteryDrop));
                    }
                }
                catch (KeyNotFoundException)
                {   // This is a new device. We are going to insert a first record into the battery table
                    var record = new BatteryRecord(device.BatteryLevel, DateTime.Now, device.Address);
                    RiseDB.InsertOrUpdateBatteryRecord(record);
                    BatteryRecords[record.DeviceAddress] = record;
                }
            }

            // Must come after the loop. The loop guarantees every connected device is in the
            // cache, which the indexer there relies on.
            UpdateBatteryTableAndModel(connectedDevices);

            return problematicDevices;
        }

        /// <summary>
        /// Strictly below 5. A level of exactly 5 is not reported.
        /// </summary>
        private List<Device> GetLowBatteryDevices(List<Device> connectedDevices)
        {
            var lowBatteryDevices = new List<Device>();

            foreach (var device in connectedDevices)
            {
                if (device.BatteryLevel < Constants.MinBattery)
                {
                    lowBatteryDevices.Add(device);
                }
            }
            return lowBatteryDevices;
        }

        /// <summary>
        /// A baseline is replaced only after more than 7 whole days, so drops are measured against
        /// a reading up to a week old rather than the last visit.
        /// </summary>
        private void UpdateBatteryTableAndModel(List<Device> connectedDevices)
        {
            var currentDate = DateTime.Now;
            foreach (var device in connectedDevices)
            {   
                var record = BatteryRecords[device.Address];
                var timeDiff = currentDate - record.DateInserted;

                if (timeDiff.Days > 7)
                {   // It has been more than a week since the day the record was inserted
                    record.DateInserted = DateTime.Now;
                    record.BatteryLevel = device.BatteryLevel;
                    RiseDB.InsertOrUpdateBatteryRecord(record); // referencing stored record in the dict so no need to update both places
                }
            }
        }
    }
}
