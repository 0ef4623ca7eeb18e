/*
 * Decides whether a group's devices need a Bluetooth scan, then turns the result into a connect or
 * a not-found dialog. Update must run first: it binds the activity and group, resets the
 * found-devices list and subscribes to BTManager's device-found event, whose handler refreshes the
 * scanning snackbar. ScanInRangeRises asks for Bluetooth to be enabled if it is off, and connects
 * at once when every group device is already in DeviceList.RisesInRange. Otherwise it starts a
 * scan. When the scan completes outside the wizard, the group is connected if all devices were
 * found, or a dialog names the missing ones and offers buttons that depend on how many were found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.App;
using Android.Content;

namespace CyviRo.Android
{
    public class ScanManager
    {
        CustomActivity mActivity;
        CustomSnackBar snackbar;
        AlertDialog mNotFoundDialog;
        Group mGroup;
        List<Device> mFoundDevices;
        /// <summary>
        /// One shared instance, whose activity, group and snackbar stay set until Update or a later
        /// scan replaces them.
        /// </summary>
        public static readonly ScanManager INSTANCE = new ScanManager();
        /// <summary>
        /// Raised with a null sender and null arguments when a completed scan missed at least one
        /// group device.
        /// </summary>
        public static EventHandler<EventArgs> ScanFailed;

        /// <summary>
        /// Must be called before ScanInRangeRises, which uses mActivity and mFoundDevices. Removing
        /// and then adding keeps exactly one GroupsDeviceFound handler.
        /// </summary>
        public void Update(CustomActivity activity, Group g)
        {
            mActivity = activity;
            mGroup = g;

            mFoundDevices = new List<Device>();

            BTManager.GroupsDeviceFound -= OnDeviceFound;
            BTManager.GroupsDeviceFound += OnDeviceFound;
        }

        /// <summary>
        /// mGroup is replaced even on the early return. When Bluetooth is off, the method only asks
        /// for it to be enabled and returns without scanning, so the caller must call again.
        /// </summary>
        public void ScanInRangeRises(Group group)
        {
            mGroup = group;

            if(mActivity != null && !mActivity.IsBluetoothEnabled())
            {
                mActivity.RequestEnableBluetooth();
                return;
            }

            // Only scan if we don't have all the devices found
            if (mGroup != null && mActivity != null)
            {
                // Example: a group of 3 with one device missing from RisesInRange sets needsScan
                // and stops the loop. An empty group never scans and goes straight to the connect
                // branch.
                bool needsScan = false;
                for (int i = 0; i < group.Count; i++)
                {
                    if (!DeviceList.RisesInRange.Contains(group.GetDevice(i)))
                    {
                        needsScan = true;
                        break;
                    }
                }

                if (needsScan)
                {
                    StartBluetoothService();
                    mFoundDevices.Clear();

                    mActivity.ShowScanningDevicesSnack();
                    // The snackbar is captured so that OnBLEScanCompleted can tell whether a
                    // scanning snackbar already exists.
                    snackbar = mActivity.snackbar;
                }
                else
                {
                    // When every device is already in range, the group connects on the UI thread,
                    // but not while a firmware update is running.
                    mActivity.RunOnUiThread(() => 
                    {
                        if (!DrawerMainActivity.IsFirmwareUpdateInProgress)
                            mGroup.Connect();
                    });
                }   
            }
        }

        void StartBluetoothService()
        {
            // When a scan is already running, nothing is started and no completion handler is
            // added. Removing before adding keeps exactly one handler.
            if (!BTManager.IsScanning)
            {
                BTManager.BeginScanningForDevices(mGroup);

                BTManager.ScanCompleted -= OnBLEScanCompleted;
                BTManager.ScanCompleted += OnBLEScanCompleted;
            }
        }

        void OnBLEScanCompleted(object sender, EventArgs e)
        {
            // The whole completion step is skipped while the wizard runs, so neither a connect nor
            // a dialog happens then.
            if (!WizardActivity.IsWizardRunning)
            {
                // If ScanInRangeRises captured no scanning snackbar, one is created here.
                if (snackbar == null)
                {
                    mActivity.RunOnUiThread(() =>
                        {
                            mActivity.CreateOrUpdateScanningSnack(mGroup);
                        });
                }

                // The connect or failure step runs only when the activity asks for a scan dialog.
                if (mActivity.ShowScanDialog)
                {
                    if (FoundAllDevices())
                    {
                        mGroup.Connect();
                    }
                    else
                    {
                        ScanFailed?.Invoke(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// This is not a pure query: when any device is missing, it also shows the not-found dialog
        /// before returning false.
        /// </summary>
        bool FoundAllDevices()
        {
            List<Device> notFoundDevices = new List<Device>();

            for (int i = 0; i < mGroup.Count; i++)
            {
                if (!DeviceList.RisesInRange.Contains(mGroup.GetDevice(i)))
                {
                    notFoundDevices.Add(mGroup.GetDevice(i));
                }
            }

            if (notFoundDevices.Count > 0)
            {
                ShowNotFoundDialog(notFoundDevices);
                return false;
            }
            else
            {
                return true;
            }
        }

        void ShowNotFoundDialog(List<Device> notFoundDevices)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(mActivity);

            string message;

            // When every device is missing, the dialog offers Retry and Cancel. When only some are
            // missing, it offers OK to connect the group anyway, Retry and Cancel. Retry rescans
            // only if no scan is running, and otherwise does nothing.
            if (mGroup.Count == notFoundDevices.Count)
            {
                builder.SetPositiveButton(Resource.String.AlertDialogRetry, (a, b) =>
                {
                    if (!BTManager.IsScanning)
                    {
                        ScanInRangeRises(mGroup);
                    }
                });

                builder.SetNegativeButton(Resource.String.AlertDialogCancel, (a, b) =>
                {
                        
                });

                // With one missing device, its name is passed to the plural string without quotes.
                // With more, the names are passed as two quoted parts built by
                // GetJoinedNamesArray.
                if (notFoundDevices.Count == 1)
                {
                    message = mActivity.Resources.GetQuantityString(Resource.Plurals.dynamic_devices_not_found, notFoundDevices.Count, notFoundDevices[0].DeviceName);
                }
                else
                {
                    var joinedArray = GetJoinedNamesArray(notFoundDevices);
                    message = mActivity.Resources.GetQuantityString(Resource.Plurals.dynamic_devices_not_found, notFoundDevices.Count, "\"" + joinedArray[0] + "\"", "\"" + joinedArray[1] + "\"");
                }
            }
            else
            {
                var foundRises = GetFoundDevices(notFoundDevices);

                var joinedFoundArray = GetJoinedNamesArray(foundRises);
                var joinedNFArray = GetJoinedNamesArray(notFoundDevices);


                builder.SetPositiveButton("OK", (a, b) =>
                {
                    mGroup.Connect();

                    mActivity.CreateOrUpdateConnectingSnack(mGroup);
                });

                builder.SetNegativeButton(Resource.String.AlertDialogRetry, (a, b) =>
                {
                    if (!BTManager.IsScanning)
                    {
                        ScanInRangeRises(mGroup);
                    }
                });

                builder.SetNeutralButton(Resource.String.AlertDialogCancel, (a, b) =>
                {

                });

                // One of four messages is chosen by whether the missing and the found counts are 1
                // or more. This branch is reached only when both counts are at least 1.
                if (notFoundDevices.Count == 1 && foundRises.Count == 1)
                {
                    message = mActivity.Resources.GetString(Resource.String.dynamic_some_devices_not_found, "\"" + notFoundDevices[0].DeviceName + "\"", "\"" + foundRises[0].DeviceName + "\"");
                }
                else if (notFoundDevices.Count == 1 && foundRises.Count > 1)
                {
                    message = mActivity.Resources.GetString(Resource.String.dynamic_some_devices_not_found_multiple, "\"" + notFoundDevices[0].DeviceName + "\"", "\"" + joinedFoundArray[0] + "\"", "\"" + joinedFoundArray[1] + "\"");
                }
                else if (notFoundDevices.Count > 1 && foundRises.Count == 1)
                {
                    message = mActivity.Resources.GetString(Resource.String.dynamic_some_devices_not_found_multiple_1, "\"" + joinedNFArray[0] + "\"", "\"" + joinedNFArray[1] + "\"", "\"" + foundRises[0] + "\"");
                }
                else
                {
                    message = mActivity.Resources.GetString(Resource.String.dynamic_some_devices_not_found_multiple_2, "\"" + joinedNFArray[0] + "\"", "\"" + joinedNFArray[1] + "\"", "\"" + joinedFoundArray[0] + "\"", "\"" + joinedFoundArray[1] + "\"");
                }
            }

            builder.SetTitle(Resource.String.devices_not_found);
            builder.SetMessage(message);
            // The dialog cannot be cancelled with Back, so the user must pick one of its buttons.
            builder.SetCancelable(false);

            // Shown on the UI thread, and skipped if the activity is finishing. mNotFoundDialog
            // keeps the last dialog that was shown.
            mActivity.RunOnUiThread(() =>
                {
                    if (!mActivity.IsFinishing)
                        mNotFoundDialog = builder.Show();
                });
        }

        /// <summary>
        /// Returns all names but the last, joined with quote-comma-quote, followed by the last
        /// name. Example: [A, B, C] gives "A\", \"B" and "C", which callers wrap in quotes to read
        /// "A", "B" and "C". The list must not be empty, or indexing throws.
        /// </summary>
        string[] GetJoinedNamesArray(List<Device> devices)
        {
            string joinedString = "";
            string lastItem = "";

            lastItem = devices[devices.Count - 1].DeviceName;

            if (devices.Count == 2)
            {
                joinedString = devices[0].DeviceName;
            }
            else
            {
                var names = new string[devices.Count - 1];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = devices[i].DeviceName;
                }
                joinedString = string.Join("\", \"", names);
            }

            return new string[] { joinedString, lastItem };
        }


        /// <summary>
        /// The device comes from the event sender, and the as cast yields null if the sender is not
        /// a Device. The snackbar refresh goes through the UI thread.
        /// </summary>
        void OnDeviceFound(object src, EventArgs args)
        {
            mFoundDevices.Add((src as Device));

            mActivity.RunOnUiThread(() =>
                {
                    mActivity.CreateOrUpdateScanningSnack(mGroup);
                });
        }

        /// <summary>
        /// Rebuilds the in-range devices from RisesInRange in group order.
        /// </summary>
        List<Device> GetFoundDevices(List<Device> notFoundDevices)
        {
            List<Device> foundDevices = new List<Device>();

            for (int i = 0; i < mGroup.Count; i++)
            {
                if (DeviceList.RisesInRange.Contains(mGroup.GetDevice(i)))
                {
                    foundDevices.Add(mGroup.GetDevice(i));
                }
            }

            return foundDevices;
        }

        /// <summary>
        /// Compares by address, so an address that appears twice in RisesInRange is counted twice.
        /// Example: a group [x, y] with [x, z] in range gives 1.
        /// </summary>
        public static int GetGroupsFoundDevicesCount(Group g)
        {
            int count = 0;

            foreach (var dev in g.Peripherals)
            {
                foreach (var inRange in DeviceList.RisesInRange)
                {
                    if (dev.Address.Equals(inRange.Address))
                    {
                        count++;
                    }
                }
            }

            return count;
        }
    }
}
