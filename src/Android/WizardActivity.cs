/*
 * Drives the multi-page setup flow that adds one Bluetooth peripheral to a group. A non-swipeable
 * pager shows the pages, and buttons and the back key move through them while an animated progress
 * bar tracks the step and the bottom nav area cross-fades between button sets. The shared static
 * Device is connected, reconnected on resume, disconnected on pause, and watched for state
 * changes, queue timeouts, low battery and firmware updates, each of which can raise one of
 * several cached alert dialogs. Runtime permissions and, on API 23, a location-settings check come
 * before scanning and firmware updates. FinishSetup writes the device into the selected group and
 * the database, merges triggers, sets the result and finishes once the BT queue drains.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Animation;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using DfuLibraryAndroid;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Object = Java.Lang.Object;

namespace CyviRo.Android
{
    /// <summary>
    /// Portrait only. IResultCallback receives the location-settings answer in OnResult, and the
    /// two GoogleApiClient interfaces let the activity pass itself as the client's connection
    /// listeners in InitGAC.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class WizardActivity : FragmentActivity, IBTEnabler, IResultCallback, GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener
    {
        /// <summary>
        /// Static, so it outlives this instance. It is set in OnCreate and cleared in OnDestroy,
        /// OnQueueEmpty and the exit paths from the detection page. It gates the disconnect in
        /// OnPause and the reconnect after a dropped connection.
        /// </summary>
        public static bool IsWizardRunning;
        /// <summary>
        /// Cleared in OnCreate once the wizard has actually started.
        /// </summary>
        public static bool RequestedWizardStart;
        public static bool RequestingCacheRefresh;
        /// <summary>
        /// The one device the whole wizard works on. A new instance is made on a fresh start, in
        /// OnQueueEmpty after setup completes, and when a timed-out scan restarts. Because it is
        /// static it survives activity recreation, which keeps a live connection across a restore.
        /// </summary>
        public static Device Device;
        /// <summary>
        /// Nav code currently shown. MenuChange compares against it, so repeated requests for the
        /// same menu do nothing. It starts at WizNavNoItems on a fresh start.
        /// </summary>
        public int CurrentNavCode;
        /// <summary>
        /// Public aliases of Constants nav codes that callers can pass to MenuChange.
        /// </summary>
        public const int MENU_DONE = Constants.WizNavDone;
        public const int MENU_NEXT = Constants.WizNavPrevNext;
        public const int MENU_NO_NEXT = Constants.WizNavBack;
        /// <summary>
        /// Set by the reconfigure and current-config choices. Both are written in
        /// OnSaveInstanceState, so a recreated activity keeps the chosen path.
        /// </summary>
        public bool RequestedReconfigure;
        public bool UseCurrentConfig;
        /// <summary>
        /// True when SelectedGroup did not exist before. FinishSetup then adds it to Groups and the
        /// database, and MergeTriggers picks its branch from this flag together with
        /// UseCurrentConfig.
        /// </summary>
        public bool WasNewGroupCreated;
        public bool IsRequestingEnableBT;
        /// <summary>
        /// False from OnResume until OnPause.
        /// </summary>
        public bool IsInBackground;
        /// <summary>
        /// Group the device is placed in. FinishSetup dereferences it, so it must be set before the
        /// Done button can be used.
        /// </summary>
        public Group SelectedGroup;
        /// <summary>
        /// Animates the progress bar's "progress" property. Its start and end events disable and
        /// re-enable all nav buttons, so every page change locks navigation for the animation's 250
        /// ms.
        /// </summary>
        public ObjectAnimator ProgressBarAnimator;
        public NonSwipeableViewPager ContentPager;
        public WizardContentStatePagerAdapter ContentAdapter;
        /// <summary>
        /// Bundle keys for the two restored flags.
        /// </summary>
        const string USE_CURRENT_CONFIG_KEY = "use_current_config_key";
        const string REQUESTED_RECONFIG_KEY = "requested_reconfigure_key";
        /// <summary>
        /// mCurrentNav is the nav container to show and mPreviousNav is the one being faded out.
        /// MenuChange sets both before the fade starts.
        /// </summary>
        private View mCurrentNav;
        private View mPreviousNav;
        /// <summary>
        /// Progress added per page, computed once in OnCreate from the adapter's page count.
        /// </summary>
        private int mProgressBarStepSize;
        private Button mCurrentConfigButton;
        private Button mReconfigButton;
        private Button navPrevButton, mNextButton, donePrevButton, mDoneButton;
        private ProgressBar mProgressBar;
        private LinearLayout mConfigContainer, mNavContainer, doneContainer;
        /// <summary>
        /// Both dialogs block the screen with no back or outside-touch cancel. Only
        /// ReconnectingDialog has a button of its own.
        /// </summary>
        private ProgressDialog FinishingDialog, ReconnectingDialog;
        /// <summary>
        /// Alerts are built once and reused. IsAnyAlertDialogShowing checks these five, not
        /// mEnableLocationDialog, so most flows avoid stacking one alert over another.
        /// </summary>
        private AlertDialog mBatteryAlert;
        private AlertDialog mConnectingFailedAlert;
        private AlertDialog mDFUErrorAlert;
        private AlertDialog mDFUAbortedAlert;
        private AlertDialog mHorriblyWrongDialog;
        private AlertDialog mEnableLocationDialog;

        private BTStatusBroadcastReceiver mBTStatusBroadcastReceiver;
        /// <summary>
        /// Result returned to the caller. It carries the group name and, when the current
        /// configuration joins an existing group, the merged trigger strings.
        /// </summary>
        private Intent mResultIntent;
        private bool isFreshStart = false;
        /// <summary>
        /// Set by MergeTriggers when triggers are handed back to the caller. While it is true,
        /// OnQueueEmpty does nothing.
        /// </summary>
        private bool gonnaSyncTriggersLater = false;
        /// <summary>
        /// Latch that lets FinishSetup run once per activity instance. It is never cleared.
        /// </summary>
        private bool isFinishSetupPressed = false;
        /// <summary>
        /// Static. True while the system location-settings resolution dialog is pending, and
        /// cleared when its result arrives in OnActivityResult.
        /// </summary>
        public static bool RequestedLocationResolution = false;
        /// <summary>
        /// Location API client. It is created only on API 23 and is otherwise null, which turns
        /// CheckLocationSettings into a no-op.
        /// </summary>
        private GoogleApiClient mGAC;
        /// <summary>
        /// Address of the device whose firmware update is waiting on the storage permission, kept
        /// so OnRequestPermissionsResult can retry with it.
        /// </summary>
        private string DeviceAddress;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The client is built only when the running version equals M (API 23), not on later
            // versions.
            if (global::Android.OS.Build.VERSION.SdkInt == BuildVersionCodes.M)
            {
                InitGAC();
            }

            // These static flags are reset here because they keep values from earlier wizard
            // instances.
            IsWizardRunning = true;
            IsInBackground = false;
            RequestedWizardStart = false;

            // Must come before SetContentView, since Android rejects window features requested
            // after content is set.
            RequestWindowFeature(WindowFeatures.NoTitle);

            BackgroundManager.ManageBackground(this, null);

            // A null bundle means a fresh start. On recreation the static Device keeps the
            // existing connection, and only the two config flags are restored.
            if (savedInstanceState == null)
            {
                Device = new Device();
                // This flag is set only on a fresh start. The Bluetooth-enable
                // result triggers a scan only when the flag is false.
                isFreshStart = true;
                CurrentNavCode = Constants.WizNavNoItems;
            }
            else
            {
                UseCurrentConfig = savedInstanceState.GetBoolean(USE_CURRENT_CONFIG_KEY);
                RequestedReconfigure = savedInstanceState.GetBoolean(REQUESTED_RECONFIG_KEY);
            }

            SetContentView(Resource.Layout.wizard_activity_layout);

            ContentPager = FindViewById<NonSwipeableViewPager>(Resource.Id.content_viewpager);

            // Page changes are reported to analytics through OnPageSelected.
            ContentPager.PageSelected += OnPageSelected;

            mProgressBar = FindViewById<ProgressBar>(Resource.Id.navigation_progress_bar);
            mProgressBar.Progress = 0;

            mConfigContainer = FindViewById<LinearLayout>(Resource.Id.current_or_reconfig_container);
            mCurrentConfigButton = FindViewById<Button>(Resource.Id.current_config_btn);
            mReconfigButton = FindViewById<Button>(Resource.Id.reconfig_btn);

            mNavContainer = FindViewById<LinearLayout>(Resource.Id.nav_container);
            navPrevButton = FindViewById<Button>(Resource.Id.nav_prev_btn);
            mNextButton = FindViewById<Button>(Resource.Id.next_btn);

            doneContainer = FindViewById<LinearLayout>(Resource.Id.done_container);
            donePrevButton = FindViewById<Button>(Resource.Id.done_prev_btn);
            mDoneButton = FindViewById<Button>(Resource.Id.done_btn);

            // The pager cannot be swiped, so pages only change through the SetCurrentItem calls in
            // this class.
            ContentAdapter = new WizardContentStatePagerAdapter(SupportFragmentManager);
            ContentPager.Adapter = ContentAdapter;

            // Integer step per page, truncated. For example, with 9 pages 100/9 = 11.1 gives 11,
            // so nine single steps reach only 99. The congrats page and the current-config
            // shortcut set 100 explicitly so the bar ends full.
            mProgressBarStepSize = (int)(100f / ContentAdapter.Count);

            // A single shared animator. Each move calls SetIntValues with one target, so it
            // animates from the bar's current progress to that value.
            ProgressBarAnimator = new ObjectAnimator();
            ProgressBarAnimator.SetTarget(mProgressBar);
            ProgressBarAnimator.PropertyName = "progress";
            ProgressBarAnimator.SetDuration(250);
            ProgressBarAnimator.SetInterpolator(new DecelerateInterpolator());

            ReconnectingDialog = new ProgressDialog(this);
            ReconnectingDialog.Indeterminate = true;
            ReconnectingDialog.SetMessage("Connection lost. Attempting to reconnect...");
            ReconnectingDialog.SetCancelable(false);
            ReconnectingDialog.SetCanceledOnTouchOutside(false);
            // Cancelling the reconnect drops pending BT work and the connection. It then closes
            // only this activity if other peripherals exist, or the whole task through
            // FinishAffinity when this would have been the first.
            ReconnectingDialog.SetButton((Resources.GetString(Resource.String.no_cancel)), (o, e) => {
                BTQueue.Clear();
                Device.Disconnect();

                if (ReconnectingDialog != null && ReconnectingDialog.IsShowing)
                {
                    ReconnectingDialog.Dismiss();
                }
                if (Groups.TotalPeripherals > 0)
                {
                    Finish();
                }
                else
                {
                    FinishAffinity();
                }
            });

            FinishingDialog = new ProgressDialog(this);
            FinishingDialog.Indeterminate = true;
            FinishingDialog.SetMessage(Resources.GetString(Resource.String.finishing_message));
            FinishingDialog.SetCancelable(false);
            FinishingDialog.SetCanceledOnTouchOutside(false);

            // The prev/next container counts as current at start, so the first MenuChange fades it
            // out.
            mCurrentNav = mNavContainer;

            // Registered for adapter state changes in OnResume and unregistered in OnPause.
            mBTStatusBroadcastReceiver = new BTStatusBroadcastReceiver(this);

            // Both prev buttons share Previous. Next leads to NextPage and Done leads to
            // FinishSetup.
            mCurrentConfigButton.Click += UseCurrentConfiguration;
            mReconfigButton.Click += ShowConfirmReconfDialog;
            navPrevButton.Click += Previous;
            mNextButton.Click += NextPage;
            donePrevButton.Click += Previous;
            mDoneButton.Click += Done;

            ProgressBarAnimator.AnimationStart += OnNavigationAnimationStart;
            ProgressBarAnimator.AnimationEnd += OnNavigationAnimationEnd;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Only these two flags are written. The device lives in the static Device field
            // instead.
            outState.PutBoolean(USE_CURRENT_CONFIG_KEY, UseCurrentConfig);
            outState.PutBoolean(REQUESTED_RECONFIG_KEY, RequestedReconfigure);

            base.OnSaveInstanceState(outState);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Reports the detection screen on every resume while it is showing, in addition to the
            // reports from OnPageSelected.
            if (ContentPager.CurrentItem == WizardContentStatePagerAdapter.DetectionPage)
            {
                GAHelper.TrackScreenChange("Detection");
            }

            // The static events are unsubscribed before subscribing, so the handlers cannot be
            // attached twice. OnPause removes them again.
            BTQueue.Timeout -= OnQueueTimeout;
            BTStatusBroadcastReceiver.AdapterTurnedOff -= OnBTAdapterTurnedOff;
            BTQueue.Timeout += OnQueueTimeout;
            BTStatusBroadcastReceiver.AdapterTurnedOff += OnBTAdapterTurnedOff;

            AddDeviceHandlers();
            IsInBackground = false;

            // The receiver raises AdapterTurnedOff, which leads back to the Bluetooth enable
            // prompt.
            RegisterReceiver(mBTStatusBroadcastReceiver, new IntentFilter(BluetoothAdapter.ActionStateChanged));

            // With Bluetooth off, pending firmware-update state is dropped and the user is
            // prompted, unless a DFU error or abort alert is on screen.
            if (!IsBluetoothEnabled())
            {
                // Turn of flag to allow state changes that were skipped
                Device.IsPerformingFirmwareUpdate = false;
                Device.IsFirmwareUpToDate = true;

                if ((mDFUErrorAlert == null || !mDFUErrorAlert.IsShowing) && (mDFUAbortedAlert == null || !mDFUAbortedAlert.IsShowing))
                {
                    RequestEnableBluetooth();
                }
            }
            else if (Device.IsInitialised && Device.ConnectionState == ConnectionState.Disconnected && !IsAnyAlertDialogShowing() && !Device.IsPerformingFirmwareUpdate)
            {
                // Otherwise a set-up device that was disconnected, for example by OnPause, is
                // reconnected. This is skipped while an alert shows or a firmware update runs. The
                // alert check also stops any running scan.
                Device.Reconnect();
            }

            // Returning to the configuring page restarts auto-calibration.
            if (ContentPager.CurrentItem == WizardContentStatePagerAdapter.ConfiguringPage)
            {
                Device.AutoCalibrate();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            IsInBackground = true;
            // UnregisterReceiver throws IllegalArgumentException when the receiver is not
            // registered. That case is logged and ignored.
            try
            {
                UnregisterReceiver(mBTStatusBroadcastReceiver);
            }
            catch (Java.Lang.IllegalArgumentException)
            {
                DebugInfo.Log(base.Class.SimpleName, "No broadcastreceiver to unregister");
            }

            // Leaving the foreground drops the connection, which OnResume restores. A firmware
            // update keeps its connection.
            if (IsWizardRunning && Device.ConnectionState == ConnectionState.Connected && !Device.IsPerformingFirmwareUpdate)
            {
                Device.Disconnect();
            }

            // Device and queue handlers are detached so events raised while paused do not reach
            // this activity.
            RemoveDeviceHandlers();
            BTQueue.Timeout -= OnQueueTimeout;
            BTStatusBroadcastReceiver.AdapterTurnedOff -= OnBTAdapterTurnedOff;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Resets the static state that gates reconnects, so the next wizard starts clean.
            IsWizardRunning = false;
            BTManager.HasFoundDeviceInRange = false;
            if (mGAC != null)
            {
                mGAC.Disconnect();
            }
        }

        public void Reset()
        {
            ContentAdapter.Reset();
        }

        /// <summary>
        /// Keeps the device's current settings. It looks up the group by the device's group name
        /// and creates an unsaved Group when none matches, flagged so FinishSetup stores it. It
        /// then jumps to the last page with the bar at 100.
        /// </summary>
        void UseCurrentConfiguration(object sender, EventArgs e)
        {
            // Disabled while this runs so a repeat tap is ignored.
            mCurrentConfigButton.Enabled = false;

            UseCurrentConfig = true;
            SelectedGroup = Groups.GetGroupByNameOrNull(Device.GroupName);
            if (SelectedGroup == null)
            {
                SelectedGroup = new Group();
                SelectedGroup.Name = Device.GroupName;
                WasNewGroupCreated = true;
            }
            else
            {
                WasNewGroupCreated = false;
            }

            // Count - 1 is the last page, so every intermediate page is skipped.
            ContentPager.SetCurrentItem(ContentPager.Adapter.Count - 1, true);
            ProgressBarAnimator.SetIntValues(new[] { 100 });
            ProgressBarAnimator.Start();

            mCurrentConfigButton.Enabled = true;

        }

        /// <summary>
        /// Asks for confirmation before Reconfigure, which factory resets the device. Cancelling
        /// does nothing.
        /// </summary>
        void ShowConfirmReconfDialog(object sender, EventArgs args)
        {
            var alert = new AlertDialog.Builder(this);
            alert.SetTitle(Resource.String.reconfigure_dialog_title);
            alert.SetMessage(Resource.String.reconfigure_dialog_body);
            alert.SetCancelable(false);
            alert.SetPositiveButton(Resource.String.ok, (o, e) => { Reconfigure(); });
            alert.SetNegativeButton(Resource.String.no_cancel, (o, e) => { });

            // Showing a dialog on a finishing activity fails, so Show is skipped. The same guard
            // comes before every dialog shown in this class.
            if (!IsFinishing)
            {
                alert.Show();
            }
        }

        /// <summary>
        /// Factory resets the device and empties both local trigger lists before advancing, so the
        /// reconfigure path starts with no device triggers.
        /// </summary>
        void Reconfigure()
        {
            RequestedReconfigure = true;
            Device.FactoryReset();

            Device.Triggers = new List<Trigger>();
            Device.TriggerIds = new List<int>();
            NextPage();
        }

        /// <summary>
        /// Can run off the UI thread, so UI work is posted with RunOnUiThread.
        /// </summary>
        void OnDeviceConnected()
        {
            // Remove-then-add keeps exactly one subscription even if this runs repeatedly.
            Device.ConnectionStateChanged -= OnDeviceStateChanged;
            Device.ConnectionStateChanged += OnDeviceStateChanged;

            RunOnUiThread(() =>
            {
                // Zero means wizard has just been initialized, in case a device is disconnected and connected during flow we don't want to
                // move to the next screen
                if (mProgressBar.Progress == 0)
                {
                    ProgressBarAnimator.SetIntValues(new[] { mProgressBarStepSize });
                    ProgressBarAnimator.Start();
                }
                // Dismiss reconnecting dilog
                if (ReconnectingDialog != null && ReconnectingDialog.IsShowing)
                {
                    ReconnectingDialog.Dismiss();
                }
            });

            // The battery level is checked against Constants.MinBattery on every connection.
            if (Device.BatteryLevel < Constants.MinBattery)
            {
                OnBatteryCritical(Device);
            }
        }

        /// <summary>
        /// A drop during a firmware update is the expected handoff. The DFU service is started for
        /// the device's address, and the update flags are cleared.
        /// </summary>
        void OnDeviceDisconnected()
        {
            if (Device.IsPerformingFirmwareUpdate)
            {
                DebugInfo.Log("ActivateFirmWareUpdateService with device address " + Device.Address);
                Device.ActivateFirmWareUpdateService();
                Device.IsPerformingFirmwareUpdate = false; // so a connection retry will not be performed below!
                Device.IsFirmwareUpToDate = true;
            }
            else
            {
                // Outside a firmware update, a drop only matters while the wizard runs and a
                // device has been found in range. The code then either reconnects and shows the
                // reconnecting dialog, or reports a failed connection if an alert is up or service
                // discovery is still timing.
                if (IsWizardRunning && BTManager.HasFoundDeviceInRange)
                {
                    RunOnUiThread(() =>
                    {
                        if (!IsFinishing)
                        {
                            if (!IsAnyAlertDialogShowing() && !IsDiscoverServicesTimerRunning())
                            {
                                // IsAnyAlertDialogShowing on the line above has already stopped
                                // any scan by this point.
                                Device.Reconnect();
                                if (!IsFinishing)
                                {
                                    ReconnectingDialog.Show();
                                }
                            }
                            else
                            {
                                // Dismiss reconnecting dilog
                                if (ReconnectingDialog != null && ReconnectingDialog.IsShowing)
                                {
                                    ReconnectingDialog.Dismiss();
                                }

                                OnConnectingFailed();
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// The address comes from the Device that raised the event, not from the static field.
        /// </summary>
        void OnDeviceFirmwareUpdateTriggered(object sender, EventArgs e)
        {
            string deviceAddress = (sender as Device).Peripheral.Address;
            TryActivateFirmwareUpdateService(this, deviceAddress);
        }

        /**
         * We need permission for Android version newer than 5.1. It's possible the firmware file is not saved when entering setup
         * wizard, because permission cannot be checked yet or is denied.
         */
        private void TryActivateFirmwareUpdateService(Context context, string deviceAddress)
        {
            // Runtime permissions exist only from API 23, so older versions start the update at
            // once.
            if ((int)Build.VERSION.SdkInt < 23)
            {
                FirmwareUpdateService(context, deviceAddress);
                return;
            }

            // If granted, the update starts now. Otherwise the address is kept and the permission
            // is requested, behind a snackbar rationale when Android says one should be shown. The
            // answer arrives in OnRequestPermissionsResult, which calls this method again.
            if (CheckSelfPermission(global::Android.Manifest.Permission.WriteExternalStorage) == global::Android.Content.PM.Permission.Granted)
            {
                FirmwareUpdateService(context, deviceAddress);
            }
            else
            {
                if (ShouldShowRequestPermissionRationale(global::Android.Manifest.Permission.WriteExternalStorage))
                {
                    DeviceAddress = deviceAddress;
                    if (!IsFinishing)
                    {
                        Snackbar.Make(FindViewById(global::Android.Resource.Id.Content), Resource.String.permission_needed_for_firmware_update, Snackbar.LengthIndefinite)
                            .SetAction("OK", v => RequestPermissions(new[] { global::Android.Manifest.Permission.WriteExternalStorage }, Constants.ExternalStoragePermRequest))
                        .Show();
                    }
                }
                else
                {
                    DeviceAddress = deviceAddress;
                    RequestPermissions(new[] { global::Android.Manifest.Permission.WriteExternalStorage }, Constants.ExternalStoragePermRequest);
                }
            }
        }

        /// <summary>
        /// Writes the device's firmware file to external storage. It then gives the DFU library's
        /// DfuBaseService the file path, the device address, a fixed peripheral name and the
        /// octet-stream MIME type.
        /// </summary>
        private void FirmwareUpdateService(Context context, string deviceAddress)
        {
            // Save firmware file to SD card for use in the Activity StartFirmWareUpdateService is called in.
            // We have to save the file when entering the wizard, because permission to write to the SD card is asked during setup
            // process and we are not allowed to write to the SD card before permission is granted.
            string filePath = Util.SaveFirmwareFileToSdCard(Device.FirmwareFile);

            // If saving produced no file, no service is started and nothing here reports it.
            if (System.IO.File.Exists(filePath))
            {
                // Alternatively we could start FirmWareUpdateService from here, but we have no control over the Bluetooth DFU library callbacks
                var serviceIntent = new Intent(context, typeof(DfuBaseService));
                serviceIntent.PutExtra(DfuValues.ExtraDeviceAddress, deviceAddress);
                serviceIntent.PutExtra(DfuValues.ExtraDeviceName, Constants.FirmwarePeripheralName);
                serviceIntent.PutExtra(DfuValues.ExtraFileMimeType, DfuValues.MimeTypeOctetStream);
                serviceIntent.PutExtra(DfuValues.ExtraFilePath, filePath);
                context.StartService(serviceIntent);
            }
        }

        /// <summary>
        /// Shows the low-battery alert only on the detection page and only when no other alert is
        /// up. The dialog is built once, and later calls re-show the cached one, whose text still
        /// holds the battery level from the first build.
        /// </summary>
        void OnBatteryCritical(Device device)
        {
            if (!IsAnyAlertDialogShowing())
            {
                if (ContentPager.CurrentItem == WizardContentStatePagerAdapter.DetectionPage)  // We'll only alert on the battery warning for new users, other people will get it in the dashboard.
                {
                    if (mBatteryAlert == null)
                    {
                        var builder = new AlertDialog.Builder(this);
                        builder.SetTitle(Resource.String.battery_almost_empty_title);
                        builder.SetMessage(Resources.GetString(Resource.String.battery_almost_empty_body, device.BatteryLevel, "%"));

                        // The exit button is offered only when other peripherals already exist. A
                        // first-time user can only scan again.
                        if (Groups.TotalPeripherals > 0)
                        {
                            builder.SetNegativeButton(Resource.String.exit,
                            (o, arg) =>
                            {
                                if (mBatteryAlert != null && mBatteryAlert.IsShowing)
                                {
                                    if (Groups.TotalPeripherals == 0)
                                    {
                                        FinishAffinity();
                                    }
                                    else
                                    {
                                        IsWizardRunning = false;
                                        BTQueue.Clear();
                                        if (Device.ConnectionState == ConnectionState.Connected)
                                        {
                                            Device.Disconnect();
                                        }
                                        Finish();
                                    }
                                }
                            });
                        }

                        builder.SetPositiveButton(Resource.String.scan_again,
                            (o, arg) =>
                            {
                                // Scan again returns to detection and has the detection fragment
                                // rescan.
                                ContentPager.SetCurrentItem(WizardContentStatePagerAdapter.DetectionPage, false);
                                (((ContentPager.Adapter as WizardContentStatePagerAdapter).GetItem(WizardContentStatePagerAdapter.DetectionPage) as DetectionFragment)).HandleRescan(this, EventArgs.Empty);
                            });
                        builder.SetCancelable(false);

                        if (!IsFinishing)
                        {
                            // The dialog is built on the calling thread but shown on the UI
                            // thread, and mBatteryAlert is assigned when Show runs.
                            RunOnUiThread(() =>
                            {
                                mBatteryAlert = builder.Show();
                            });
                        }
                    }
                    else if (!IsFinishing)
                    {
                        RunOnUiThread(() =>
                        {
                            mBatteryAlert.Show();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Reads the adapter state through the system BluetoothManager, using the application
        /// context.
        /// </summary>
        public bool IsBluetoothEnabled()
        {
            var manager = Application.Context.GetSystemService(Context.BluetoothService) as BluetoothManager;
            return manager.Adapter.IsEnabled;
        }

        void OnBTAdapterTurnedOff(object sender, EventArgs e)
        {
            RequestEnableBluetooth();
        }

        /// <summary>
        /// The application-wide BTResolveInProgress flag allows one enable prompt at a time. It is
        /// cleared when the EnableBT result arrives in OnActivityResult.
        /// </summary>
        public void RequestEnableBluetooth()
        {
            if (!RiseApplication.BTResolveInProgress)
            {
                RiseApplication.BTResolveInProgress = true;
                StartActivityForResult(new Intent(BluetoothAdapter.ActionRequestEnable), Constants.EnableBT);
            }
        }

        /// <summary>
        /// Handles two requests: the location-settings resolution started in OnResult, and the
        /// Bluetooth enable prompt.
        /// </summary>
        protected override void OnActivityResult(int requestCode, global::Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if(requestCode == Constants.RequestCheckSettings)
            {
                RequestedLocationResolution = false;
                // If location was turned on, the detection page switches to scanning and the scan
                // restarts. If it was refused, a dialog explains and offers to check again.
                if (resultCode == global::Android.App.Result.Ok)
                {
                    var detectionFragment = (DetectionFragment)(ContentPager.Adapter as WizardContentStatePagerAdapter).GetItem(WizardContentStatePagerAdapter.DetectionPage);
                    detectionFragment.State = DetectionFragment.DetectionFragmentState.Scanning;
                    BTManager.StopScanningForDevices();
                    BTManager.BeginScanningForNewDevices(Device);
                }
                else
                {
                    ShowEnableLocationForScanningDialog();
                }
            }
            else if (requestCode == Constants.EnableBT)
            {
                RiseApplication.BTResolveInProgress = false;

                // With Bluetooth on, an initialised device reconnects. Otherwise a scan starts,
                // except on a fresh start.
                if (resultCode == global::Android.App.Result.Ok)
                {
                    if (Device.IsInitialised)
                    {
                        Device.Reconnect();
                    }
                    else if (!isFreshStart)
                    {
                        TryScanInRangeRises();
                    }
                }
                else
                {
                    // A refusal shows a toast and prompts again at once, so the prompt repeats
                    // until Bluetooth is on.
                    Toast.MakeText(this, Resource.String.please_enable_bt_1, ToastLength.Long).Show();
                    RequestEnableBluetooth();
                }
            }
        }

        /// <summary>
        /// Each request asks for one permission, so only the first grant result is read. An empty
        /// array counts as denied.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == Constants.LocationPermScanRequest)
            {
                // Location granted: scan the same way as TryScanInRangeRises. Denied: nothing
                // happens here.
                if (grantResults.Length > 0 && grantResults[0] == global::Android.Content.PM.Permission.Granted)
                {
                    var detectionFragment = (DetectionFragment)(ContentPager.Adapter as WizardContentStatePagerAdapter).GetItem(WizardContentStatePagerAdapter.DetectionPage);
                    detectionFragment.State = DetectionFragment.DetectionFragmentState.Scanning;
                    BTManager.StopScanningForDevices();
                    BTManager.BeginScanningForNewDevices(Device);
                }
            } else if (requestCode == Constants.ExternalStoragePermRequest)
            {
                if (grantResults.Length > 0 && grantResults[0] == global::Android.Content.PM.Permission.Granted)
                {
                    // Re-entering TryActivateFirmwareUpdateService now finds the permission
                    // granted and starts the update with the remembered address.
                    TryActivateFirmwareUpdateService(this, DeviceAddress);
                }
                else
                {
                    // Without storage access the update is abandoned. If the detection page is
                    // showing, its DFU state is reset, its backed-up state restored and its
                    // connected handler replayed, so it shows the normal connected screen.
                    Device.IsPerformingFirmwareUpdate = false;

                    global::Android.Support.V4.App.Fragment fragment = ContentAdapter.GetItem(ContentPager.CurrentItem);
                    if (fragment != null)
                    {
                        if (fragment.GetType() == typeof(DetectionFragment))
                        {
                            // Show normal screen when permission is not granted for write to external storage, since we can't update firmware
                            // in this case.
                            DFUProgressReceiver.LastKnownState = DFUProgressReceiver.ProgressState.NotStarted;
                            (fragment as DetectionFragment).State = (fragment as DetectionFragment).BackupState;
                            (fragment as DetectionFragment).OnDeviceConnected(null, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the scan for new devices, stopping any running scan first. From API 23 it needs
        /// the coarse location permission. Without it, the permission is requested, with a snackbar
        /// rationale when Android asks for one, and the scan resumes in OnRequestPermissionsResult.
        /// </summary>
        public void TryScanInRangeRises()
        {
            var detectionFragment = (DetectionFragment)(ContentPager.Adapter as WizardContentStatePagerAdapter).GetItem(WizardContentStatePagerAdapter.DetectionPage);

            if (global::Android.OS.Build.VERSION.SdkInt < global::Android.OS.BuildVersionCodes.M)
            {
                detectionFragment.State = DetectionFragment.DetectionFragmentState.Scanning;
                BTManager.StopScanningForDevices();
                BTManager.BeginScanningForNewDevices(Device);
            }
            else if (CheckSelfPermission(global::Android.Manifest.Permission.AccessCoarseLocation) == global::Android.Content.PM.Permission.Granted)
            {
                detectionFragment.State = DetectionFragment.DetectionFragmentState.Scanning;
                BTManager.StopScanningForDevices();
                BTManager.BeginScanningForNewDevices(Device);
            }
            else
            {
                if (ShouldShowRequestPermissionRationale(global::Android.Manifest.Permission.AccessCoarseLocation))
                {
                    if (!IsFinishing)
                    {
                        Snackbar.Make(FindViewById(global::Android.Resource.Id.Content), Resource.String.location_permission_rationale_for_rise_detection
                            , Snackbar.LengthIndefinite)
                            .SetAction("OK", v => RequestPermissions(new[] { global::Android.Manifest.Permission.AccessCoarseLocation }, Constants.LocationPermScanRequest))
                        .Show();
                    }
                }
                else
                {
                    RequestPermissions(new[] { global::Android.Manifest.Permission.AccessCoarseLocation }, Constants.LocationPermScanRequest);
                }
            }
        }

        void Previous(object sender, EventArgs e)
        {
            PrevPage();
        }

        /// <summary>
        /// Back acts like the Previous button on every page except the configuring page, where the
        /// key goes to the base implementation.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && ContentPager.CurrentItem != WizardContentStatePagerAdapter.ConfiguringPage)
            {
                PrevPage();
                return true;
            }

            return base.OnKeyDown(keyCode, e);
        }

        void Done(object sender, EventArgs e)
        {
            FinishSetup();
        }

        /// <summary>
        /// Commits the wizard. It adds the device to SelectedGroup and stores new groups and the
        /// device in Groups, DeviceList and RiseDB. It names the device, writes the name and group
        /// to it unless the current configuration is kept, merges triggers, sets the OK result and
        /// waits for BTQueue to drain before finishing.
        /// </summary>
        public void FinishSetup()
        {
            // Prevent Done() from being called multiple times.
            // Since FinishSetup() can be called externally from the activity itself, we need a flag to prevent this
            // call from being executed multiple times.
            if (isFinishSetupPressed == true)
                return;

            isFinishSetupPressed = true;

            // OnQueueEmpty finishes the activity once the queue is empty. It is subscribed before
            // the device calls below.
            BTQueue.Empty += OnQueueEmpty;
            if (!IsFinishing)
            {
                FinishingDialog.Show();
            }

            // The flag is set first so that AddDevice counts the device in the group's state.
            Device.NeedsToBeConnected = true;
            // The Contains check keeps the device from being added to the group twice.
            if (!SelectedGroup.Contains(Device))
            {
                SelectedGroup.AddDevice(Device);
            }

            if (WasNewGroupCreated)
            {
                // Added to Groups before MergeTriggers, so its GetGroupByName finds the new group.
                Groups.Add(SelectedGroup);
                RiseDB.AddGroupToDbIfNotPresent(SelectedGroup);
            }

            Device.GroupName = SelectedGroup.Name;
            // The name is the group name plus the group's device count after adding. For example,
            // the third device in group "Kitchen" becomes "Kitchen 3". A device already in the
            // group leaves the count unchanged.
            Device.DeviceName = SelectedGroup.Name + " " + SelectedGroup.Count;
            DeviceList.AddRise(Device);
            RiseDB.AddDeviceToDbIfNotPresent(Device);

            mResultIntent = new Intent();
            mResultIntent.PutExtra("group_name", SelectedGroup.Name);

            Device.SetName(Device.DeviceName);

            // A reconfigured device leaves calibration mode and has its group written. With the
            // current configuration the device keeps its own settings.
            if (!UseCurrentConfig)
            {
                Device.ExitCalibrationMode();
                Device.SetGroup(Device.GroupName);
            }

            MergeTriggers(Device);

            // Posted to the UI thread like the other UI work in this class.
            RunOnUiThread(() => { SetResult(global::Android.App.Result.Ok, mResultIntent); });

            // When MergeTriggers handed trigger sync to the caller, the queue is not waited on.
            // Clearing the flag and calling OnQueueEmpty directly dismisses the dialog and
            // finishes now.
            if (gonnaSyncTriggersLater)
            {
                gonnaSyncTriggersLater = false;
                OnQueueEmpty(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Picks how device and group triggers combine from UseCurrentConfig and
        /// WasNewGroupCreated. Reconfigured into an existing group: the group's triggers go to the
        /// device. Current config into an existing group: the merged list goes back to the caller
        /// as strings. Current config into a new group: the device's triggers become the group's.
        /// Reconfigured into a new group: nothing is merged.
        /// </summary>
        private void MergeTriggers(Device currentRise)
        {
            // FinishSetup has already added any new group to Groups, so this lookup finds it.
            var groupTriggers = Groups.GetGroupByName(currentRise.GroupName).Triggers;
            var deviceTriggers = currentRise.Triggers;

            if (!UseCurrentConfig && !WasNewGroupCreated)
            {
                // Triggers from settings page in device
                foreach (Trigger t in groupTriggers)
                {
                    currentRise.AddTrigger(t);
                }
            }
            // If we're using preferences currently on the rise...
            else if (UseCurrentConfig && !WasNewGroupCreated)
            {
                gonnaSyncTriggersLater = true;
                // Get the triggers to be added to the device as a joined list from device + group
                List<Trigger> triggersToBeAddedToDevice = GetTriggersToBeAdded(groupTriggers, deviceTriggers, currentRise.GroupName);
                if (mResultIntent == null)
                {
                    mResultIntent = new Intent();
                }
                mResultIntent.PutExtra("trigger_strings_array_key", GetTriggersAsStringArray(triggersToBeAddedToDevice));
            }
            else if (UseCurrentConfig && WasNewGroupCreated)
            {
                // Group is fresh and clean, so add local triggers to the group.
                Group g = Groups.GetGroupByName(currentRise.GroupName);
                foreach (Trigger t in deviceTriggers)
                {
                    // Each device trigger is retagged with the group name. The same Trigger
                    // objects are then held by both the device and the group.
                    t.GroupName = g.Name;
                    g.Triggers.Add(t);
                }
            }
        }

        void NextPage(object sender, EventArgs e)
        {
            NextPage();
        }

        /// <summary>
        /// Advances one page, or two from MountToWallPage when the configuring fragment reports
        /// calibration done, and moves the bar by the same number of steps. The congrats page
        /// always sets the bar to 100.
        /// </summary>
        public void NextPage()
        {
            // Leaving detection with a newly found device factory resets it before the next page.
            if (ContentPager.CurrentItem == WizardContentStatePagerAdapter.DetectionPage)
            {
                // Don't call this when we have no new device, or we'll disconnect it instantly
                if ((ContentAdapter.GetItem(WizardContentStatePagerAdapter.DetectionPage) as DetectionFragment).State == DetectionFragment.DetectionFragmentState.NewDeviceFound)
                {
                    Device.FactoryReset();
                }
            }

            if (ContentPager.CurrentItem == WizardContentStatePagerAdapter.MountToWallPage && (ContentAdapter.GetItem(WizardContentStatePagerAdapter.ConfiguringPage) as ConfiguringFragment).CalibrateDone)
            {
                // Skips the page after MountToWallPage. For example, with a step of 11 and
                // progress at 44, the bar animates to 66.
                ContentPager.SetCurrentItem(ContentPager.CurrentItem + 2, true);
                ProgressBarAnimator.SetIntValues(new[] { mProgressBar.Progress + (mProgressBarStepSize * 2) });
            }
            else
            {
                ContentPager.SetCurrentItem(ContentPager.CurrentItem + 1, true);
                if (ContentPager.CurrentItem == WizardContentStatePagerAdapter.CongratsPage)
                {
                    ProgressBarAnimator.SetIntValues(new[] { 100 });
                }
                else
                {
                    ProgressBarAnimator.SetIntValues(new[]{mProgressBar.Progress + mProgressBarStepSize});
                }
            }

            ProgressBarAnimator.Start();
        }

        /// <summary>
        /// Steps back through the wizard. On the detection page it leaves the wizard instead: with
        /// no peripherals the task goes to the background, and otherwise the wizard stops, the
        /// queue is cleared, the device is disconnected and back is pressed.
        /// </summary>
        public void PrevPage()
        {
            if(ContentPager.CurrentItem == WizardContentStatePagerAdapter.DetectionPage)
            {
                if(Groups.TotalPeripherals == 0)
                    MoveTaskToBack(true);
                else
                {
                    IsWizardRunning = false;
                    BTQueue.Clear();
                    if(Device.ConnectionState == ConnectionState.Connected)
                    {
                        Device.Disconnect();
                    }
                    OnBackPressed();
                }
                return;
            }
            else if (ContentPager.CurrentItem == WizardContentStatePagerAdapter.AttachChainPage || ContentPager.CurrentItem == WizardContentStatePagerAdapter.OpenShadesPage || ContentPager.CurrentItem == WizardContentStatePagerAdapter.CloseShadesPage)
            {
                // Leaving a shade-movement page first stops the device.
                Device.Stop();
            }


            // With the current configuration, congrats was reached straight from detection. Back
            // returns there, and the bar resets to the single step set on connect.
            if (ContentPager.CurrentItem == WizardContentStatePagerAdapter.CongratsPage && UseCurrentConfig)
            {
                ContentPager.SetCurrentItem(WizardContentStatePagerAdapter.DetectionPage, true);
                ProgressBarAnimator.SetIntValues(new[] { mProgressBarStepSize });
                ProgressBarAnimator.Start();
            }
            else if (ContentPager.CurrentItem == WizardContentStatePagerAdapter.CloseShadesPage)
            {
                // CloseShadesPage goes back two pages and two steps of progress.
                ContentPager.SetCurrentItem(ContentPager.CurrentItem - 2, true);
                ProgressBarAnimator.SetIntValues(new[] { mProgressBar.Progress - (mProgressBarStepSize * 2) });
                ProgressBarAnimator.Start();
            }
            else if (ContentPager.CurrentItem != WizardContentStatePagerAdapter.ConfiguringPage)
            {
                // Any other page except configuring goes back one. The configuring page never
                // moves back.
                ContentPager.SetCurrentItem(ContentPager.CurrentItem - 1, true);
                ProgressBarAnimator.SetIntValues(new[] { mProgressBar.Progress - mProgressBarStepSize });
                ProgressBarAnimator.Start();
            }

        }

        /// <summary>
        /// Disables every nav button while the progress animation runs, so taps cannot start
        /// overlapping page changes.
        /// </summary>
        void OnNavigationAnimationStart(object sender, EventArgs e)
        {
            navPrevButton.Enabled = false;
            mNextButton.Enabled = false;
            donePrevButton.Enabled = false;
            mDoneButton.Enabled = false;
        }

        void OnNavigationAnimationEnd(object sender, EventArgs e)
        {
            navPrevButton.Enabled = true;
            mNextButton.Enabled = true;
            donePrevButton.Enabled = true;
            mDoneButton.Enabled = true;
        }

        /// <summary>
        /// The nav codes are matched only in this switch. WizNavNoItems keeps the current container and
        /// only fades out the previous one. An unknown code still fades out the previous nav and
        /// then fades mCurrentNav back in.
        /// </summary>
        public void MenuChange(int toWhichMenu)
        {
            // A request for the menu already shown is ignored, so the fade runs only on a real
            // change.
            if (CurrentNavCode != toWhichMenu)
            {
                // Captured before the switch so the old container can fade out, even when the new
                // case reuses the same container.
                mPreviousNav = mCurrentNav;
                switch (toWhichMenu)
                {
                    case Constants.WizNavNoItems:
                        CurrentNavCode = Constants.WizNavNoItems;
                        // We don't animate the inner xml of nav_previous_footer.xml, instead we're animating the parent view which is where this block of code jumps out.
                        break;
                    case Constants.WizNavConfig:
                        mCurrentNav = mConfigContainer;
                        CurrentNavCode = Constants.WizNavConfig;
                        break;
                    case Constants.WizNavPrevNext:
                        mCurrentNav = mNavContainer;
                        CurrentNavCode = Constants.WizNavPrevNext;
                        // PrevNext, Back and Next share mNavContainer and differ only in which
                        // buttons are visible. Switching among them fades that container out and
                        // back in.
                        RunOnUiThread(() =>
                        {
                            navPrevButton.Visibility = ViewStates.Visible;
                            mNextButton.Visibility = ViewStates.Visible;
                        });

                        break;
                    case Constants.WizNavDone:
                        mCurrentNav = doneContainer;
                        CurrentNavCode = Constants.WizNavDone;
                        break;
                    case Constants.WizNavBack:
                        mCurrentNav = mNavContainer;
                        CurrentNavCode = Constants.WizNavBack;
                        RunOnUiThread(() =>
                        {
                            navPrevButton.Visibility = ViewStates.Visible;
                            mNextButton.Visibility = ViewStates.Invisible;
                        });
                        break;
                    case Constants.WizNavNext:
                        mCurrentNav = mNavContainer;
                        CurrentNavCode = Constants.WizNavNext;
                        RunOnUiThread(() =>
                        {
                            mNextButton.Visibility = ViewStates.Visible;
                            navPrevButton.Visibility = ViewStates.Invisible;
                        });
                        break;
                }
                FadeOutPreviousNav(toWhichMenu);
            }
        }

        /// <summary>
        /// Starts mCurrentNav fully transparent and animates it to opaque over
        /// Constants.FadeDuration.
        /// </summary>
        private void FadeInRequestedNav()
        {
            // Need to run this on UI thread every time we touch the UI after a BG thread action.
            RunOnUiThread(() =>
            {
                mCurrentNav.Alpha = 0;
                mCurrentNav.Visibility = ViewStates.Visible;
                mCurrentNav.Animate().Alpha(1).SetDuration(Constants.FadeDuration);
            });
        }

        /// <summary>
        /// Fades mPreviousNav to transparent and sets it to Gone when the fade ends, and only then
        /// fades in the new container, so the two never show together. A container already Gone
        /// skips the fade-out. For WizNavNoItems nothing fades in.
        /// </summary>
        private void FadeOutPreviousNav(int toWhichMenu)
        {
            RunOnUiThread(() =>
            {
                if (mPreviousNav.Visibility != ViewStates.Gone)
                {
                    var alphaAnimator = ObjectAnimator.OfFloat(mPreviousNav, "Alpha", mPreviousNav.Alpha, 0);
                    alphaAnimator.SetDuration(Constants.FadeDuration);
                    alphaAnimator.AnimationEnd += (a, b) =>
                    {
                        mPreviousNav.Visibility = ViewStates.Gone;
                        if (toWhichMenu != Constants.WizNavNoItems)
                        {
                            FadeInRequestedNav();
                        }
                    };
                    alphaAnimator.Start();
                }
                else
                {
                    if (toWhichMenu != Constants.WizNavNoItems)
                    {
                        FadeInRequestedNav();
                    }
                }
            });
        }

        /// <summary>
        /// Final step of FinishSetup. Once no trigger sync is pending, the wizard is marked
        /// stopped, the dialog dismissed and the handler detached. The static Device is replaced so
        /// the next wizard starts from a new instance, and the activity finishes.
        /// </summary>
        void OnQueueEmpty(object source, EventArgs args)
        {
            if (!gonnaSyncTriggersLater)
            {
                IsWizardRunning = false;
                // Dismiss finish setup dialog
                if (FinishingDialog != null && FinishingDialog.IsShowing)
                {
                    FinishingDialog.Dismiss();
                }
                BTQueue.Empty -= OnQueueEmpty;
                Device = new Device();
                Finish();
            }
        }

        /// <summary>
        /// Recovers from a BT queue timeout unless an alert is already up. Connected: disconnect
        /// and reconnect. No peripheral yet: on detection the queue, scan and device reset and
        /// scanning restarts, and elsewhere the exit dialog shows. Disconnected: clear and connect.
        /// Connecting: report failure unless discovery is still timing.
        /// </summary>
        void OnQueueTimeout(object sender, EventArgs e)
        {
            if (!IsAnyAlertDialogShowing())
            {
                RunOnUiThread(() =>
                {
                    DebugInfo.Log("Queue timed out. Device state " + Device.ConnectionState + "; IsPerformingFirmwareUpdate: " + Device.IsPerformingFirmwareUpdate);
                    if (Device.ConnectionState != ConnectionState.Connecting && !Device.IsPerformingFirmwareUpdate)
                    {
                        if (Device.ConnectionState == ConnectionState.Connected)
                        {
                            Device.DisconnectAndReconnect();
                        }
                        else if (Device.Peripheral == null)
                        {
                            // Apparently we're not even scanning yet
                            if (ContentPager.CurrentItem == WizardContentStatePagerAdapter.DetectionPage)
                            {
                                BTQueue.Clear();
                                if (BTManager.IsScanning)
                                {
                                    BTManager.StopScanningForDevices();
                                }
                                // Handlers move from the old Device to the new one so its events
                                // keep reaching this activity.
                                RemoveDeviceHandlers();
                                Device = new Device();
                                AddDeviceHandlers();

                                ((ContentPager.Adapter as WizardContentStatePagerAdapter).GetItem(WizardContentStatePagerAdapter.DetectionPage) as DetectionFragment).StateScanning();
                            }
                            else
                            {
                                ShowHorribleExitWizardDialog();
                            }
                        }
                        else if (Device.ConnectionState == ConnectionState.Disconnected)
                        {
                            BTQueue.Clear();
                            Device.Connect();
                        }
                    }
                    else if (!Device.IsPerformingFirmwareUpdate && !IsDiscoverServicesTimerRunning())
                    {
                        OnConnectingFailed();
                    }
                });
            }
        }

        /// <summary>
        /// Builds the merged list for a device that keeps its configuration. Group triggers come
        /// first, then device triggers; duplicates are dropped by Trigger equality, the rest sorted
        /// by Trigger's ordering and capped at 8, and Ids renumbered from 1. For example, 5 group
        /// plus 6 device triggers with 2 shared give 9, and the first 8 after sorting keep Ids 1 to
        /// 8.
        /// </summary>
        private List<Trigger> GetTriggersToBeAdded(List<Trigger> groupTriggers, List<Trigger> deviceTriggers, string groupName)
        {
            /* Concat our trigger lists */
            var tempAllTriggers = new List<Trigger>();
            tempAllTriggers.AddRange(groupTriggers);
            tempAllTriggers.AddRange(deviceTriggers);

            /* Temp list to hold all the triggers */
            var triggersToBeAdded = new List<Trigger>();

            foreach (Trigger t in tempAllTriggers)
            {
                // GroupName is written on the original Trigger objects, so the group's and the
                // device's lists see it too.
                t.GroupName = groupName;
                /* If the temp trigger list doesnt already have this trigger, add it! */
                if (!triggersToBeAdded.Contains(t))
                    triggersToBeAdded.Add(t);
            }

            /* sort! */
            triggersToBeAdded.Sort();

            /* Cap the triggers to 8 if there's too many */
            if (triggersToBeAdded.Count > 8)
            {
                triggersToBeAdded = triggersToBeAdded.GetRange(0, 8);
            }

            /* renumber our ids in order */
            for (int i = 0; i < triggersToBeAdded.Count; i++)
            {
                // Ids are likewise written on those shared objects.
                triggersToBeAdded[i].Id = i + 1;
            }
            return triggersToBeAdded;
        }

        /// <summary>
        /// Shows the couldn't-connect alert only when no firmware update is running, no other alert
        /// is up, and the detection header no longer holds the raw %1$s placeholder.
        /// </summary>
        public void OnConnectingFailed()
        {
            if (DFUProgressReceiver.LastKnownState == DFUProgressReceiver.ProgressState.NotStarted || DFUProgressReceiver.LastKnownState == DFUProgressReceiver.ProgressState.Completed)
            {
                string deviceName = ((ContentPager.Adapter as WizardContentStatePagerAdapter).GetItem(WizardContentStatePagerAdapter.DetectionPage) as DetectionFragment).Header.Text;
                if (!IsAnyAlertDialogShowing() && !deviceName.Contains("%1$s"))
                {
                    if (mConnectingFailedAlert == null)
                    {
                        // Before the dialog, all queued BT actions are dropped. The GATT
                        // connection is closed, and queued actions for this address are removed.
                        if (BTQueue.Count > 0)
                        {
                            BTQueue.Clear();
                        }
                        if (Device.Gatt != null)
                        {
                            Device.Gatt.Close();
                            BTQueue.RemoveActionsAssosciatedWithProvidedAddress(Device.Address, false);
                        }

                        var builder = new AlertDialog.Builder(this);
                        builder.SetTitle(Resource.String.couldnt_connect_title);
                        builder.SetMessage(Resource.String.setup_wizard_connecting_indefinitely_timed_out_message);

                        // Retry reconnects if Bluetooth is still on, and otherwise prompts to
                        // enable it. Cancel disconnects and leaves the wizard, or the whole task
                        // when this would be the first peripheral.
                        builder.SetPositiveButton(Resource.String.retry,
                            (o, e) =>
                            {
                                if (IsBluetoothEnabled())
                                {
                                    Device.DisconnectAndConnect();
                                }
                                else
                                    RequestEnableBluetooth();
                            });
                        builder.SetNegativeButton(Resource.String.no_cancel,
                            (o, e) =>
                            {
                                Device.Disconnect();
                                if (Groups.TotalPeripherals > 0)
                                {
                                    Finish();
                                }
                                else
                                {
                                    FinishAffinity();
                                }
                            });
                        builder.SetCancelable(false);
                        if (!IsFinishing)
                        {
                            RunOnUiThread(() =>
                            {
                                mConnectingFailedAlert = builder.Show();
                            });
                        }
                        // Each failure is sent to analytics with the last connecting address,
                        // whether the dialog is new or reused.
                        GAHelper.TrackAppEvent("Connecting", "ConnectingFailed", RiseApplication.LastConnectingAddress);
                    }
                    else
                    {
                        if (!IsFinishing)
                        {
                            RunOnUiThread(() =>
                            {
                                mConnectingFailedAlert.Show();
                            });
                        }
                        GAHelper.TrackAppEvent("Connecting", "ConnectingFailed", RiseApplication.LastConnectingAddress);
                    }
                }
            }
        }

        /// <summary>
        /// On an aborted firmware update, the queue is cleared and the device disconnected. The
        /// alert offers only OK, which closes the GATT link and leaves the wizard, or the whole
        /// task when there are no other peripherals. The alert is built once and re-shown later.
        /// </summary>
        public void OnDFUAborted()
        {
            if (!IsAnyAlertDialogShowing())
            {
                BTQueue.Clear();
                Device.Disconnect();

                if (mDFUAbortedAlert == null)
                {
                    var builder = new AlertDialog.Builder(this);
                    builder.SetTitle(Resource.String.dfu_aborted_title);
                    builder.SetMessage(Resource.String.dfu_aborted_message);

                    builder.SetPositiveButton(Resource.String.ok,
                        (o, e) =>
                        {
                            Device.Gatt.Disconnect();
                            if (Groups.TotalPeripherals > 0)
                            {
                                Finish();
                            }
                            else
                            {
                                FinishAffinity();
                            }
                        });
                    builder.SetCancelable(false);

                    if (!IsFinishing)
                    {
                        RunOnUiThread(() =>
                        {
                            mDFUAbortedAlert = builder.Show();
                        });
                    }
                }
                else
                {
                    if (!IsFinishing)
                    {
                        RunOnUiThread(() =>
                        {
                            mDFUAbortedAlert.Show();
                        });
                    }

                }
            }
        }

        /// <summary>
        /// Shows the firmware error with the code formatted into the message. OK closes the whole
        /// task through FinishAffinity, whether or not other peripherals exist.
        /// </summary>
        public void OnDFUError(int errorCode)
        {
            if (!IsAnyAlertDialogShowing())
            {
                if (mDFUErrorAlert == null)
                {
                    var builder = new AlertDialog.Builder(this);
                    builder.SetTitle(Resource.String.dfu_error_title);
                    builder.SetMessage(GetString(Resource.String.dfu_communication_error_message, errorCode));

                    builder.SetPositiveButton(Resource.String.ok,
                        (a, b) =>
                        {
                            FinishAffinity();
                        });
                    builder.SetCancelable(false);

                    if (!IsFinishing)
                    {
                        RunOnUiThread(() =>
                        {
                            mDFUErrorAlert = builder.Show();
                        });
                    }
                }
                else
                {
                    if (!IsFinishing)
                    {
                        RunOnUiThread(() =>
                        {
                            mDFUErrorAlert.Show();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// True if any of the five cached alerts is on screen. Every call also stops a running
        /// scan, so each of the many checks in this class ends scanning.
        /// </summary>
        bool IsAnyAlertDialogShowing()
        {
            if (BTManager.IsScanning)
            {
                BTManager.StopScanningForDevices();
            }

            // mEnableLocationDialog is not part of this list.
            var dialogs = new AlertDialog[]{
                mDFUAbortedAlert,
                mDFUErrorAlert,
                mBatteryAlert,
                mConnectingFailedAlert,
                mHorriblyWrongDialog
            };

            foreach (var dialog in dialogs)
            {
                if (dialog != null && dialog.IsShowing)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Encodes a trigger as four semicolon-separated fields: Id, Time and TargetState through
        /// ToString, then Schedule as its integer value. For example, a trigger with Id 3 gives a
        /// string that starts with "3;".
        /// </summary>
        string GetTriggerAsString(Trigger t)
        {
            string triggerString = "";

            triggerString += t.Id.ToString() + ";";
            triggerString += t.Time.ToString() + ";";
            triggerString += t.TargetState.ToString() + ";";
            triggerString += ((int)t.Schedule).ToString();
            return triggerString;
        }

        /// <summary>
        /// Each string goes to the slot IndexOf finds for its trigger. That matches list order here
        /// because GetTriggersToBeAdded already removed equal entries.
        /// </summary>
        string[] GetTriggersAsStringArray(List<Trigger> triggers)
        {
            string[] triggerArray = new string[triggers.Count];
            foreach (var t in triggers)
            {
                triggerArray[triggers.IndexOf(t)] = GetTriggerAsString(t);
            }
            return triggerArray;
        }

        /// <summary>
        /// Detaches both Device events, and does nothing when Device is null.
        /// </summary>
        void RemoveDeviceHandlers()
        {
            if (Device != null)
            {
                Device.ConnectionStateChanged -= OnDeviceStateChanged;
                Device.FirmwareUpdateTriggered -= OnDeviceFirmwareUpdateTriggered;
            }
        }

        /// <summary>
        /// Detaching first means repeated calls still leave exactly one subscription per event.
        /// </summary>
        void AddDeviceHandlers()
        {
            RemoveDeviceHandlers();

            if (Device != null)
            {
                Device.ConnectionStateChanged += OnDeviceStateChanged;
                Device.FirmwareUpdateTriggered += OnDeviceFirmwareUpdateTriggered;
            }
        }

        /// <summary>
        /// Alert for a wizard that cannot go on; OK finishes only this activity. It is rebuilt on
        /// every call and kept in mHorriblyWrongDialog so IsAnyAlertDialogShowing sees it. Unlike
        /// the other alerts it does not call SetCancelable(false).
        /// </summary>
        void ShowHorribleExitWizardDialog()
        {
            if (!IsAnyAlertDialogShowing())
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetTitle(Resource.String.error_starting_setup_wizard_title);
                builder.SetMessage(Resource.String.error_starting_setup_wizard_body);
                builder.SetPositiveButton(Resource.String.ok, (a, b) =>
                {
                    Finish();
                });

                if (!IsFinishing)
                {
                    RunOnUiThread(() =>
                    {
                        mHorriblyWrongDialog = builder.Show();
                    });
                }
            }
        }

        /// <summary>
        /// Asks Play services whether the current location settings satisfy a low-power request,
        /// with the answer delivered to OnResult. Does nothing when mGAC was never created, which
        /// is the case on every version except API 23.
        /// </summary>
        void CheckLocationSettings()
        {
            if (mGAC != null)
            {
                LocationSettingsRequest.Builder builder = new LocationSettingsRequest.Builder();
                builder.AddLocationRequest(BuildLocationRequest());
                LocationSettingsRequest request = builder.Build();

                //invokes a callback set in 'OnResult()' method
                LocationServices.SettingsApi.CheckLocationSettings(mGAC, request).SetResultCallback(this);
            }
        }

        /// <summary>
        /// Describes a single low-power update. It is only used to test the settings, not to
        /// receive locations.
        /// </summary>
        private LocationRequest BuildLocationRequest()
        {
            LocationRequest request = new LocationRequest();
            request.SetPriority(LocationRequest.PriorityLowPower);
            request.SetNumUpdates(1);     
            return request;
        }

        /// <summary>
        /// The activity serves as both connection listeners. The client connects at once and is
        /// disconnected in OnDestroy.
        /// </summary>
        private void InitGAC()
        {
            mGAC = new GoogleApiClient.Builder(this, this, this).AddApi(LocationServices.API).Build();
            mGAC.Connect();
        }

        public void OnConnected(Bundle connectionHint)
        {
            
        }

        public void OnConnectionSuspended(int cause)
        {
            
        }

        public void OnConnectionFailed(global::Android.Gms.Common.ConnectionResult result)
        {
            
        }

        /// <summary>
        /// Callback for CheckLocationSettings. The result object is cast to LocationSettingsResult.
        /// </summary>
        public void OnResult(Object obj)
        {
            LocationSettingsResult locationSettingsResult = (LocationSettingsResult)obj;
            var status = locationSettingsResult.Status;

            switch (status.StatusCode)
            {
                case CommonStatusCodes.Success:
                    // Ok to proceed with scanning since the GPS is on
                    var detectionFragment = (DetectionFragment)(ContentPager.Adapter as WizardContentStatePagerAdapter).GetItem(WizardContentStatePagerAdapter.DetectionPage);
                    detectionFragment.State = DetectionFragment.DetectionFragmentState.Scanning;
                    BTManager.StopScanningForDevices();
                    BTManager.BeginScanningForNewDevices(Device);
                    break;
                case LocationSettingsStatusCodes.ResolutionRequired:
                    // Location settings are not satisfied. Show the user a dialog, as long as dialog is not already showing,
                    // to upgrade location settings
                    if (mEnableLocationDialog == null || !mEnableLocationDialog.IsShowing)
                    {
                        try
                        {
                            // Marks the resolution as pending. The system dialog reports back to
                            // OnActivityResult under Constants.RequestCheckSettings.
                            RequestedLocationResolution = true;
                            // Show the dialog by calling startResolutionForResult(), and check the result
                            // in onActivityResult().
                            status.StartResolutionForResult(this, Constants.RequestCheckSettings);
                        }
                        catch (System.Exception e)
                        {
                            // A failure to start the resolution is only logged, and no scan
                            // starts.
                            DebugInfo.Log(e.StackTrace);
                        }
                    }
                    break;
                // Only airplane mode is handled here. Any other unfixable case, and any status
                // code not listed, does nothing.
                case LocationSettingsStatusCodes.SettingsChangeUnavailable:
                    // Location settings are not satisfied, but this can not be fixed here.
                    if (global::Android.Provider.Settings.System.GetInt(ContentResolver, global::Android.Provider.Settings.System.AirplaneModeOn, 0) != 0)
                    {
                        //We show alert to the user since we can't turn off airplane mode for her, she has to do it herself
                        var builder = new AlertDialog.Builder(this);
                        builder.SetTitle(Resource.String.cant_turn_location_on_automatically_popup);
                        builder.SetMessage(Resource.String.please_turn_off_airplane_mode_popup);
                        // OK leaves the wizard: to the background for a first peripheral, and
                        // through back otherwise.
                        builder.SetPositiveButton("OK",
                            (o, e) =>
                            {
                                if (Groups.TotalPeripherals == 0)
                                    MoveTaskToBack(true);
                                else
                                {
                                    OnBackPressed();
                                }
                            });
                        if (!IsFinishing)
                        {
                            RunOnUiThread(() =>
                            {
                                builder.Show();
                            });
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Shown after the user declines the system location prompt. OK reruns
        /// CheckLocationSettings, and the exit button appears only when other peripherals exist. It
        /// cannot be cancelled, so a button must be chosen.
        /// </summary>
        void ShowEnableLocationForScanningDialog()
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resource.String.turn_on_location_title);
            builder.SetMessage(Resource.String.turn_on_location_for_scanning_description);
            builder.SetPositiveButton(Resource.String.ok_screen_lock_password_maximum_confirm,
            (a, b) =>
            {
                // We request again, resolving our original request, this happens when we denied automatically turning GPS on	
                CheckLocationSettings();
            });
            if (Groups.TotalPeripherals > 0)
            {
                builder.SetNegativeButton(Resource.String.exit,
                (o, e) =>
                {
                    if (Groups.TotalPeripherals == 0)
                        MoveTaskToBack(true);
                    else
                    {
                        OnBackPressed();
                    }
                });
            }
            builder.SetCancelable(false);
            if (!IsFinishing)
            {
                RunOnUiThread(() =>
                {
                    mEnableLocationDialog = builder.Show();
                });
            }
        }

        /// <summary>
        /// Maps each known page index to an analytics screen name. An index not listed leaves the
        /// name empty, and nothing is sent.
        /// </summary>
        private void OnPageSelected(object src, ViewPager.PageSelectedEventArgs args)
        {
            string selectedPageName = "";

            switch (args.Position)
            {
                case WizardContentStatePagerAdapter.AttachChainPage:
                    selectedPageName = "AttachChain";
                    break;
                case WizardContentStatePagerAdapter.CenterShadePage:
                    selectedPageName = "CenterShade";
                    break;
                case WizardContentStatePagerAdapter.CloseShadesPage:
                    selectedPageName = "CloseShade";
                    break;
                case WizardContentStatePagerAdapter.ConfiguringPage:
                    selectedPageName = "Configuring";
                    break;
                case WizardContentStatePagerAdapter.CongratsPage:
                    selectedPageName = "Congratulation";
                    break;
                case WizardContentStatePagerAdapter.DetectionPage:
                    selectedPageName = "Detection";
                    break;
                case WizardContentStatePagerAdapter.MountToWallPage:
                    selectedPageName = "MountToWall";
                    break;
                case WizardContentStatePagerAdapter.OpenShadesPage:
                    selectedPageName = "OpenShade";
                    break;
                case WizardContentStatePagerAdapter.SelectGroupPage:
                    selectedPageName = "SelectGroup";
                    break;
            }

            if (selectedPageName.Length > 0)
                GAHelper.TrackScreenChange(selectedPageName);
        }

        /// <summary>
        /// Checks for nulls first, so a missing device or GATT counts as not running.
        /// </summary>
        private bool IsDiscoverServicesTimerRunning()
        {
            return Device != null && Device.Gatt != null && Device.IsDiscoverServicesTimerRunning();
        }

        /// <summary>
        /// Routes connection changes from the Device that raised the event. Other states, such as
        /// Connecting, are ignored.
        /// </summary>
        void OnDeviceStateChanged(object sender, EventArgs e)
        {
            switch ((sender as Device).ConnectionState)
            {
                case ConnectionState.Connected:
                    OnDeviceConnected();
                    break;
                case ConnectionState.Disconnected:
                    OnDeviceDisconnected();
                    break;
            }
        }
    }
}
