/*
 * Models one Bluetooth LE motor device. It holds the GATT connection, the characteristics found on
 * it, and the few fields that SQLite stores. Each connection, motor, trigger, calibration, reset
 * and naming command becomes an action added to the shared BTQueue, tagged with Address. The
 * connect methods open GATT with a per-device DeviceGattCallback. After discovery,
 * OnDiscoveredService maps service and characteristic UUIDs to properties. Only when all fifteen
 * required characteristics are present does it queue the reads, notification setups and usually
 * SynchroniseTime that finish connecting. Most command actions either write their characteristic
 * or, when it is null, call BTQueue.Continue themselves; ConnectGatt starts the connect timer and
 * stopwatch that SynchroniseTime stops and records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Lang.Reflect;
using Android.Bluetooth;
using System.Timers;
using Java.Util;
using SQLite;
using Android.App;
using Lang = Java.Lang;
using System.Threading;

namespace CyviRo.Android
{
    /// <summary>
    /// Equality is by Address alone, so two instances built for the same peripheral compare equal
    /// whatever their connection state or discovered characteristics.
    /// </summary>
    public class Device : IEquatable<Device>
    {
        #region Properties

        // If not ignored will be serialized in sqlite DB.

        [PrimaryKey, Unique]
        public string Address { get; set; }
        /// <summary>
        /// Address above is set from the peripheral in Initialise; it is the SQLite key, the only
        /// input to Equals, and the tag passed with every RiseAction this class queues.
        /// </summary>
        public string GroupName { get; set; }
        public string DeviceName { get; set; }
        public string ManufacturerID { get; set; }
        public string HardwareVersion { get; set; }
        [Ignore]
        public bool NeedsToBeConnected { get; set; }
        /// <summary>
        /// Raw battery value as written by the setter; the getter never returns it unchanged.
        /// </summary>
        private int batLvl;
        [Ignore]
        public int BatteryLevel
        {
            // Scales the raw value by about 4/3, caps it at 100 and truncates toward zero: 60
            // gives 80, 50 gives 66.67 and so 66, 90 gives 120 capped to 100. A raw 0, which
            // Initialise sets, reads as 1 rather than 0.
            get
            {
                if (batLvl == 0)
                {
                    return 1;
                }
                return (int)Math.Min(100f, batLvl * 1.3333334f);
            }
            set
            {
                batLvl = value;
            }
        }

        [Ignore]
        public bool BatteryRead { get; set; }
        [Ignore]
        public string SoftwareRevisionString { get; set; }
        [Ignore]
        public string PreviousSoftwareRevisionString { get; set; }
        [Ignore]
        public string FirmwareFile { get; set; }
        /// <summary>
        /// Local position in percent: MoveTo stores the clamped target, SetIsInHighestPos stores 0
        /// and SetIsInLowestPos stores 100, each before the write's outcome is known; Initialise
        /// resets it to 0 on reuse.
        /// </summary>
        [Ignore]
        public int State { get; set; }
        [Ignore]
        public bool IsInitialised { get; set; }
        [Ignore]
        public bool HasRequestedConnect { get; set; }
        [Ignore]
        public bool IsPerformingFirmwareUpdate { get; set; }
        [Ignore]
        public bool IsFirmwareUpToDate { get; set; }
        [Ignore]
        public bool IsFirmwareUpToDateFlagSet { get; set; }
        [Ignore]
        public bool? IsTouchButtonEnabled { get; set; }
        /// <summary>
        /// Both trigger lists are replaced with new empty lists when an already initialised device
        /// is initialised again, so references held elsewhere to the old lists stop tracking this
        /// device.
        /// </summary>
        [Ignore]
        public List<int> TriggerIds { get; set; }
        [Ignore]
        public List<Trigger> Triggers { get; set; }
        /// <summary>
        /// Replaced by each connect action and closed before replacement; a null value means no
        /// connection attempt is open, which Disconnect treats as already disconnected.
        /// </summary>
        [Ignore]
        public BluetoothGatt Gatt { get; private set; }
        [Ignore]
        public ConnectionState ConnectionState { get; set; }
        [Ignore]
        public BluetoothDevice Peripheral { get; set; }
        /// <summary>
        /// The characteristic properties are filled only by OnDiscoveredService and cleared by
        /// ResetCharacteristics. Command actions test their characteristic for null and pass the
        /// queue on instead of writing when it is missing.
        /// </summary>
        [Ignore]
        public BluetoothGattCharacteristic TimeCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic NotifyCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic BatteryCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic CalibrateCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic ReadStateCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic DeviceNameCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic MotorTargetCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic ParentGroupCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic MotorControlCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic BatteryVoltageCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic TriggerRequestCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic TriggerResponseCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic FirmwareControlCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic SoftwareRevisionCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic HardwareRevisionCharacteristic { get; private set; }
        [Ignore]
        public BluetoothGattCharacteristic InsufficientVoltageCharacteristic { get; private set; }
        /// <summary>
        /// These are plain delegate properties rather than events, so assigning with = replaces any
        /// earlier handler. Callers must allow for null EventArgs, because ConnectionStateChanged
        /// is raised with EventArgs.Empty in some paths and with null in others.
        /// </summary>
        [Ignore]
        public EventHandler<TriggerEventArgs> TriggerFail { get; set; }
        [Ignore]
        public EventHandler<EventArgs> TriggersSet { get; set; }
        [Ignore]
        public EventHandler<EventArgs> ConnectionStateChanged { get; set; }
        [Ignore]
        public EventHandler<EventArgs> StateChanged { get; set; }
        [Ignore]
        public EventHandler<EventArgs> CalibrateFail { get; set; }
        [Ignore]
        public EventHandler<TriggerEventArgs> TriggerSuccess { get; set; }
        [Ignore]
        public EventHandler<EventArgs> CalibrateSuccess { get; set; }
        [Ignore]
        public EventHandler<EventArgs> FirmwareUpdateTriggered { get; set; }
        [Ignore]
        public EventHandler<EventArgs> DiscoverServicesTimeout { get; set; }
        [Ignore]
        public EventHandler<EventArgs> InitialConnectTimeout { get; set; }

        /// <summary>
        /// Created per device and handed to every ConnectGatt call; Initialise swaps in a fresh one
        /// when the object is reused, so callbacks from an old connection reach only the old
        /// instance.
        /// </summary>
        private DeviceGattCallback gattCallback;

        /// <summary>
        /// Created lazily by the first StartInitialConnectTimer call and reused for every later
        /// connect attempt.
        /// </summary>
        private System.Timers.Timer initialConnectTimer;
        /// <summary>
        /// Milliseconds, so the initial connect timeout fires 14 seconds after ConnectGatt starts
        /// the timer.
        /// </summary>
        private const int ConnectTimerDuration = 14000;

        #endregion

        #region Constructors

        /// <summary>
        /// SQLite builds rows through a parameterless constructor, so every instance, loaded or
        /// new, starts Disconnected, with empty trigger lists and a callback already bound to it.
        /// </summary>
        public Device()
        {
            TriggerIds = new List<int>();
            Triggers = new List<Trigger>();
            // The callback holds this instance and receives the OnDiscoverServicesTimeout handler,
            // which re-raises its timeout as this device's DiscoverServicesTimeout.
            gattCallback = new DeviceGattCallback(this);
            gattCallback.DiscoverServicesTimeout += OnDiscoverServicesTimeout;
            ConnectionState = ConnectionState.Disconnected;
        }

        #endregion

        #region Connection methods

        /// <summary>
        /// Binds the object to a peripheral and must run before any connect method, because those
        /// read Peripheral and Address. Reusing an instance clears per-connection state first but
        /// keeps NeedsToBeConnected, HasRequestedConnect and the firmware update flag.
        /// </summary>
        public void Initialise(BluetoothDevice peripheral, string manufacturerID)
        {
            // Only a second or later call takes this branch. It wipes the characteristics, names,
            // versions, triggers and battery state so that nothing from the previous peripheral
            // survives into the next discovery.
            if (IsInitialised)
            {
                ResetCharacteristics();
                DeviceName = string.Empty;
                IsFirmwareUpToDateFlagSet = false;
                IsFirmwareUpToDate = false;
                HardwareVersion = string.Empty;
                State = 0;

                TriggerIds = new List<int>();
                Triggers = new List<Trigger>();

                // The handler is detached from the old callback before replacement so that a late
                // discovery timeout on the abandoned connection no longer raises this device's
                // DiscoverServicesTimeout.
                gattCallback.DiscoverServicesTimeout -= OnDiscoverServicesTimeout;
                gattCallback = new DeviceGattCallback(this);
                gattCallback.DiscoverServicesTimeout += OnDiscoverServicesTimeout;

                ConnectionState = ConnectionState.Disconnected;
                GroupName = string.Empty;
                BatteryRead = false;
                BatteryLevel = 0;
            }

            // Runs on every call. Address is taken from the peripheral, so it always matches the
            // hardware even if a stored row held another value; a null peripheral throws here
            // after Peripheral is already assigned.
            Peripheral = peripheral;
            ManufacturerID = manufacturerID;
            Address = peripheral.Address;
            IsInitialised = true;
        }

        /// <summary>
        /// Queues a connect that runs on the UI thread. The queued action does nothing when the
        /// device is already Connected or is Disconnecting, and it never calls BTQueue.Continue
        /// itself.
        /// </summary>
        public void Connect()
        {
            DebugInfo.Log("Queue add Connect (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                BTManager.DrawerMainActivity.RunOnUiThread(() =>
                {
                    // Connecting and Reconnecting states pass this test, so a repeated Connect
                    // closes the pending attempt and opens a new one.
                    if (ConnectionState != ConnectionState.Connected && ConnectionState != ConnectionState.Disconnecting)
                    {
                        if (Gatt != null)
                        {
                            // The old handle is closed and queued actions for this address are
                            // removed before a new attempt starts, so commands meant for the old
                            // connection cannot run against the new one.
                            Gatt.Close();
                            BTQueue.RemoveActionsAssosciatedWithProvidedAddress(Address, false);
                        }
                        Gatt = ConnectGatt();
                        if (Gatt != null)
                        {
                            // ConnectionStateChanged fires only on the move from Disconnected to
                            // Connecting; if the state was already Connecting or Reconnecting, the
                            // state and listeners are left unchanged.
                            if (ConnectionState == ConnectionState.Disconnected)
                            {
                                ConnectionState = ConnectionState.Connecting;
                                if (ConnectionStateChanged != null)
                                {
                                    ConnectionStateChanged(this, EventArgs.Empty);
                                }
                            }
                        }
                        else
                        {
                            DebugInfo.Log("Connecting failed. TODO notify user.");
                        }
                    }
                });
            }, Address));
        }

        /// <summary>
        /// Opens GATT for Peripheral with the shared callback and returns the handle, or null if
        /// the call throws. It is used by Connect, Reconnect, DisconnectAndReconnect and
        /// DisconnectAndConnect.
        /// </summary>
        private BluetoothGatt ConnectGatt()
        {
            try
            {
                DebugInfo.Log("Calling connect on thread: " + Thread.CurrentThread.ManagedThreadId);
                // The stopwatch and the timeout timer start before the platform call, so the
                // measured connect time and the 14 second window include the call itself.
                ConnectingStopwatch.StartOrRestart();
                StartInitialConnectTimer();
                RiseApplication.LastConnectingAddress = Address;
                // autoConnect is false, which asks Android for a direct connection attempt rather
                // than waiting in the background for the device to appear.
                return Peripheral.ConnectGatt(Application.Context, false, gattCallback);
            }
            catch (Exception e)
            {
                // Any exception becomes a null handle; each caller only logs that case and leaves
                // ConnectionState as it had set it.
                DebugInfo.Log("connect nullis" + e);
                return null;
            }
        }

        /// <summary>
        /// Queues a disconnect on the UI thread. When the firmware control characteristic exists,
        /// the device is asked to drop the link and the state stays Disconnecting; otherwise the
        /// connection is torn down locally at once.
        /// </summary>
        public void Disconnect()
        {
            DebugInfo.Log("Queue add Disconnect (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                BTManager.DrawerMainActivity.RunOnUiThread(() =>
                {
                    if (Gatt != null)
                    {
                        DebugInfo.Log("Queue continue; Disconnecting from " + DeviceName + "; Count = " + BTQueue.Count);
                        // Disconnecting makes any Connect queued behind this one do nothing until
                        // the state changes again.
                        ConnectionState = ConnectionState.Disconnecting;
                        if (FirmwareControlCharacteristic != null)
                        {
                            // The command string is parsed as hexadecimal into one byte; after
                            // this write the handle is neither closed nor is the queue continued
                            // in this method.
                            FirmwareControlCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandDisconnect, 16) });
                            Gatt.WriteCharacteristic(FirmwareControlCharacteristic);
                        }
                        else
                        {
                            // Local teardown order: characteristics are cleared, state becomes
                            // Disconnected, the handle is closed, this address's queued actions
                            // are dropped, listeners are told, and only then does the queue move
                            // on.
                            DebugInfo.Log("Gatt closed; Disconnected");
                            ResetCharacteristics();
                            ConnectionState = ConnectionState.Disconnected;
                            Gatt.Close();
                            BTQueue.RemoveActionsAssosciatedWithProvidedAddress(Address, false);
                            if (ConnectionStateChanged != null)
                            {
                                ConnectionStateChanged(this, EventArgs.Empty);
                            }
                            BTQueue.Continue();
                        }
                    }
                    else
                    {
                        // Without a GATT handle there is nothing to close, so the device counts as
                        // disconnected and the queue moves on.
                        ConnectionState = ConnectionState.Disconnected;
                        BTQueue.Continue();
                    }
                });
            }, Address));
        }

        /// <summary>
        /// Unlike the other reconnect variants, this keeps this address's queued actions. Setting
        /// Reconnecting makes OnDiscoveredService take its shorter branch that re-enables
        /// notifications and marks the device Connected without a time sync.
        /// </summary>
        public void Reconnect()
        {
            DebugInfo.Log("Queue add Reconnect (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                BTManager.DrawerMainActivity.RunOnUiThread(() =>
                {
                    DebugInfo.Log("Queue continue; Reconnecting to " + DeviceName + "; Count = " + BTQueue.Count);
                    ConnectionState = ConnectionState.Reconnecting;
                    if (Gatt != null)
                    {
                        Gatt.Close();
                    }
                    Gatt = ConnectGatt();
                    if (Gatt == null)
                    {
                        DebugInfo.Log("Connecting failed. TODO notify user.");
                    }
                });
            }, Address));
        }

        /// <summary>
        /// Runs directly in the queued action without moving to the UI thread. It sets
        /// Reconnecting, closes the current handle, drops queued actions for this address and
        /// connects again through ConnectGatt.
        /// </summary>
        public void DisconnectAndReconnect()
        {
            DebugInfo.Log("Queue add DisconnectAndReconnect (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                DebugInfo.Log("Queue continue; Disconnecting and reconnecting to " + DeviceName + "; Count = " + BTQueue.Count);
                ConnectionState = ConnectionState.Reconnecting;
                Gatt.Close();
                BTQueue.RemoveActionsAssosciatedWithProvidedAddress(Address, false);
                Gatt = ConnectGatt();
                if (Gatt == null)
                {
                    DebugInfo.Log("Connecting failed. TODO notify user.");
                }
            }, Address));
        }

        /// <summary>
        /// Sets Connecting rather than Reconnecting, so after discovery OnDiscoveredService takes
        /// the wizard or default branch, which ends in SynchroniseTime. No ConnectionStateChanged
        /// is raised here.
        /// </summary>
        public void DisconnectAndConnect()
        {
            DebugInfo.Log("Queue add DisconnectAndConnect (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                DebugInfo.Log("Queue continue; Disconnecting and connecting to " + DeviceName + "; Count = " + BTQueue.Count);
                ConnectionState = ConnectionState.Connecting;
                if (Gatt != null)
                {
                    Gatt.Close();
                    BTQueue.RemoveActionsAssosciatedWithProvidedAddress(Address, false);
                }
                Gatt = ConnectGatt();
                if (Gatt == null)
                {
                    DebugInfo.Log("Connecting failed. TODO notify user.");
                }
            }, Address));
        }

        /// <summary>
        /// Sets Reconnecting straight away, then reconnects on the UI thread after a pause and
        /// marks the DFU receiver's last state as Completed.
        /// </summary>
        public void ResetAndReconnect()
        {
            DebugInfo.Log("Queue add ResetAndReconnect (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                DebugInfo.Log("Queue continue; Resetting and reconnecting to " + DeviceName + "; Count = " + BTQueue.Count);
                ConnectionState = ConnectionState.Reconnecting;
                // This blocks the thread that runs the queued action for two seconds before the
                // UI-thread work is posted.
                Thread.Sleep(2000);
                BTManager.DrawerMainActivity.RunOnUiThread(() =>
                {
                    DFUProgressReceiver.LastKnownState = DFUProgressReceiver.ProgressState.Completed;
                    if (Gatt != null)
                    {
                        Gatt.Close();
                        BTQueue.RemoveActionsAssosciatedWithProvidedAddress(Address, false);
                    }
                    // This calls the platform directly instead of ConnectGatt, so no stopwatch
                    // restart, no initial connect timer, no LastConnectingAddress update and no
                    // exception catch apply to this attempt.
                    Gatt = Peripheral.ConnectGatt(Application.Context, false, gattCallback);
                });
            }, Address));
        }

        /// <summary>
        /// Asks Android to drop its cached service table for this connection so the next discovery
        /// reads services from the device. Every failure, including a missing method, is swallowed.
        /// </summary>
        public void RefreshCache()
        {
            DebugInfo.Log("RefreshDeviceCache");
            try
            {
                if (Gatt != null)
                {
                    // The refresh method is found by reflection on the runtime class of the handle
                    // and called with no arguments; a boolean result is expected.
                    Method localMethod = Gatt.Class.GetMethod("refresh", new Lang.Class[0]);
                    if (localMethod != null)
                    {
                        bool isSuccess = (bool)localMethod.Invoke(Gatt);
                        DebugInfo.Log("refreshResult: " + isSuccess);
                        if (isSuccess)
                        {
                            // Only after a reported success is the local Services list cleared, so
                            // OnDiscoveredService does not match against stale entries.
                            Gatt.Services.Clear();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored, indicates a failure
            }
        }

        /// <summary>
        /// Expected to run after service discovery on the current handle. It assigns characteristic
        /// properties by UUID and then queues the follow-up reads and notifications. A null Gatt
        /// here throws before the loop.
        /// </summary>
        public void OnDiscoveredService()
        {
            foreach (BluetoothGattService service in Gatt.Services)
            {
                // UUID equality is by value, so a fresh UUID from each constant string compares
                // correctly with the one the service reports.
                if (service.Uuid.Equals(UUID.FromString(Constants.MotorServiceUUID)))
                {
                    foreach (BluetoothGattCharacteristic characteristic in service.Characteristics)
                    {
                        if (characteristic.Uuid.Equals(UUID.FromString(Constants.ReadStateCharacteristicUUID)))
                        {
                            ReadStateCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals(UUID.FromString(Constants.MotorTargetCharacteristicUUID)))
                        {
                            MotorTargetCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals(UUID.FromString(Constants.MotorControlCharacteristicUUID)))
                        {
                            MotorControlCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals(UUID.FromString(Constants.NotifyCharacteristicUUID)))
                        {
                            NotifyCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals(UUID.FromString(Constants.TriggerRequestCharacteristicUUID)))
                        {
                            TriggerRequestCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals(UUID.FromString(Constants.TriggerResponseCharacteristicUUID)))
                        {
                            TriggerResponseCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals(UUID.FromString(Constants.CalibrateCharacteristicUUID)))
                        {
                            CalibrateCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals(UUID.FromString(Constants.BatteryVoltageCharacteristicUUID)))
                        {
                            BatteryVoltageCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals(UUID.FromString(Constants.InsufficientVoltageCharacteristicUUID)))
                        {
                            InsufficientVoltageCharacteristic = characteristic;
                        }
                    }
                    // Once a service has matched one known UUID, the continue skips the remaining
                    // service checks for it.
                    continue;
                }
                if (service.Uuid.Equals(UUID.FromString(Constants.TimeServiceUUID)))
                {
                    foreach (BluetoothGattCharacteristic characteristic in service.Characteristics)
                    {
                        if (characteristic.Uuid.Equals(UUID.FromString(Constants.TimeCharacteristicUUID)))
                        {
                            TimeCharacteristic = characteristic;
                        }
                    }
                    continue;
                }
                if (service.Uuid.Equals(UUID.FromString(Constants.DeviceServiceUUID)))
                {
                    foreach (BluetoothGattCharacteristic characteristic in service.Characteristics)
                    {
                        if (characteristic.Uuid.Equals(UUID.FromString(Constants.FirmwareControlCharacteristicUUID)))
                        {
                            FirmwareControlCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals(UUID.FromString(Constants.DeviceNameCharacteristicUUID)))
                        {
                            DeviceNameCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals(UUID.FromString(Constants.ParentGroupCharacteristicUUID)))
                        {
                            ParentGroupCharacteristic = characteristic;
                        }
                    }
                    continue;
                }
                if (service.Uuid.Equals(UUID.FromString(Constants.BatteryServiceUUID)))
                {
                    foreach (BluetoothGattCharacteristic characteristic in service.Characteristics)
                    {
                        if (characteristic.Uuid.Equals(UUID.FromString(Constants.BatteryCharacteristicUUID)))
                        {
                            BatteryCharacteristic = characteristic;
                        }
                    }
                    continue;
                }
                // The device information service is the last check, so it needs no continue.
                if (service.Uuid.Equals(UUID.FromString(Constants.DeviceInformationServiceUUID)))
                {
                    foreach (BluetoothGattCharacteristic characteristic in service.Characteristics)
                    {
                        if (characteristic.Uuid.Equals(UUID.FromString(Constants.SoftwareRevisionCharacteristicUUID)))
                        {
                            SoftwareRevisionCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals(UUID.FromString(Constants.HardwareRevisionCharacteristicUUID)))
                        {
                            HardwareRevisionCharacteristic = characteristic;
                        }
                    }
                }
            }

            // All fifteen listed characteristics must be present. The hardware revision
            // characteristic is not required. If any is missing, nothing below runs and the
            // discovery timer is left running, so its timeout can still fire.
            if (TimeCharacteristic != null &&
                NotifyCharacteristic != null &&
                BatteryCharacteristic != null &&
                CalibrateCharacteristic != null &&
                ReadStateCharacteristic != null &&
                DeviceNameCharacteristic != null &&
                ParentGroupCharacteristic != null &&
                MotorTargetCharacteristic != null &&
                MotorControlCharacteristic != null &&
                BatteryVoltageCharacteristic != null &&
                TriggerRequestCharacteristic != null &&
                TriggerResponseCharacteristic != null &&
                FirmwareControlCharacteristic != null &&
                SoftwareRevisionCharacteristic != null &&
                InsufficientVoltageCharacteristic != null)
            {
                // Discovery counts as complete only here, so the timer stops before any follow-up
                // work is queued.
                gattCallback.StopDiscoverServiceTimer();
                try
                {
                    // Reconnect branch: it is skipped while a firmware update is in progress, so
                    // an update reconnect falls through to the wizard or default branch instead.
                    if ((ConnectionState == ConnectionState.Reconnecting) && !IsPerformingFirmwareUpdate)
                    {
                        // Four notifications are re-enabled because a new GATT connection starts
                        // without the subscriptions of the old one. Each becomes its own queued
                        // descriptor write.
                        EnableSingleNotification(CalibrateCharacteristic);
                        EnableSingleNotification(BatteryCharacteristic);
                        EnableSingleNotification(TriggerResponseCharacteristic);
                        EnableSingleNotification(ReadStateCharacteristic);

                        DebugInfo.Log("Reconnected");
                        // This branch marks the device Connected immediately and queues no time
                        // sync, so the initial connect timer and the timing events in
                        // SynchroniseTime are not touched here.
                        ConnectionState = ConnectionState.Connected;
                        GAHelper.TrackAppEvent("Connecting", "UniqueConnect", Address);

                        if (ConnectionStateChanged != null)
                        {
                            DebugInfo.Log("************* RAISING RECONNECTED: " + Address + " *************");
                            ConnectionStateChanged(this, null);
                        }
                    }
                    else if (WizardActivity.IsWizardRunning)
                    {
                        // Wizard branch: it reads identity, state, versions and battery,
                        // subscribes to three characteristics, sends Notify and finishes with
                        // SynchroniseTime. Queue order makes the reads complete before the
                        // Connected transition in SynchroniseTime.
                        WizardActivity.RequestingCacheRefresh = false;

                        ReadSingleCharacteristic(DeviceNameCharacteristic);
                        ReadSingleCharacteristic(ParentGroupCharacteristic);
                        ReadSingleCharacteristic(ReadStateCharacteristic);
                        // HardwareRevisionCharacteristic can be null here, since it is not
                        // required above; ReadSingleCharacteristic then queues nothing for it.
                        ReadSingleCharacteristic(HardwareRevisionCharacteristic);
                        ReadSingleCharacteristic(SoftwareRevisionCharacteristic);
                        ReadSingleCharacteristic(BatteryCharacteristic);

                        EnableSingleNotification(CalibrateCharacteristic);
                        EnableSingleNotification(TriggerResponseCharacteristic);
                        EnableSingleNotification(ReadStateCharacteristic);

                        Notify();
                        SynchroniseTime();
                    }
                    else
                    {
                        // Default branch: a shorter read set and two subscriptions, again ending
                        // with SynchroniseTime, which marks the device Connected.
                        ReadSingleCharacteristic(BatteryCharacteristic);
                        ReadSingleCharacteristic(ReadStateCharacteristic);
                        ReadSingleCharacteristic(SoftwareRevisionCharacteristic);
                        EnableSingleNotification(TriggerResponseCharacteristic);
                        EnableSingleNotification(ReadStateCharacteristic);
                        SynchroniseTime();
                    }
                }
                catch (Lang.NullPointerException)
                {
                    // A Java null pointer while queuing leads to both calls being queued, and they
                    // run in that order, so the reconnect starts only after the disconnect action
                    // has run.
                    Disconnect();
                    Reconnect();
                }
            }
        }

        #endregion

        #region BLE operations

        /// <summary>
        /// Queues the time write and also the move to Connected. It stops the initial connect
        /// timer, records the connection events, and raises ConnectionStateChanged with null args.
        /// This happens even when no time is written.
        /// </summary>
        public void SynchroniseTime()
        {
            DebugInfo.Log("Queue add SynchroniseTime (); Count = " + BTQueue.Count + " ;" + Address);
            BTQueue.Add(new RiseAction(() =>
            {
                // For this exact firmware and hardware string pair the write is skipped and the
                // queue is passed on, but the Connected transition below still happens.
                if ((SoftwareRevisionString == "v1.3.6") && (HardwareVersion == "BLINDY_V8"))
                {
                    BTQueue.Continue();
                }
                else if (TimeCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; SynchroniseTime (); Count = " + BTQueue.Count);
                    // Local time is converted by DateTimeUtils and sent in the byte layout
                    // BitConverter produces for the returned type.
                    TimeCharacteristic.SetValue(BitConverter.GetBytes(DateTimeUtils.DateTimeToTimestamp(DateTime.Now)));
                    Gatt.WriteCharacteristic(TimeCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }

                // These lines run on the thread executing the queued action, after the write has
                // only been requested, so listeners see Connected before the write completes.
                ConnectionState = ConnectionState.Connected;
                StopInitialConnectTimer();
                TrackConnectionSuccessEvents();

                if (ConnectionStateChanged != null)
                {
                    DebugInfo.Log("*******************RAISING CONNECTED: " + Address + "*************");
                    ConnectionStateChanged(this, null);
                }
            }, Address));
        }

        /// <summary>
        /// The requested value is logged as given and clamped only when the action runs; the
        /// clamped value becomes State and the single byte written.
        /// </summary>
        public void MoveTo(int percent)
        {
            DebugInfo.Log("Queue add MoveTo (" + percent.ToString() + "); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (MotorTargetCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; MoveTo (" + percent + "); Count = " + BTQueue.Count);
                    // Clamping examples: 150 becomes 100, -5 becomes 0 and 40 stays 40, so
                    // Convert.ToByte always receives a value from 0 to 100.
                    if (percent > 100)
                    {
                        percent = 100;
                    }
                    else if (percent < 0)
                    {
                        percent = 0;
                    }
                    State = percent;
                    MotorTargetCharacteristic.SetValue(new[] { Convert.ToByte(percent) });
                    Gatt.WriteCharacteristic(MotorTargetCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Writes a single zero byte to the notify characteristic; it is queued from the wizard
        /// branch of OnDiscoveredService.
        /// </summary>
        public void Notify()
        {
            DebugInfo.Log("Queue add Notify (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (NotifyCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; Notify (); Count = " + BTQueue.Count);
                    NotifyCharacteristic.SetValue(new[] { Convert.ToByte(0) });
                    Gatt.WriteCharacteristic(NotifyCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Each motor command is a constant string parsed as one hexadecimal byte and written to
        /// the shared motor control characteristic; MoveUp, MoveDown and Stop differ only in that
        /// byte.
        /// </summary>
        public void MoveUp()
        {
            DebugInfo.Log("Queue add MoveUp (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (MotorControlCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; MoveUp (); Count = " + BTQueue.Count);
                    MotorControlCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandMotorUp, 16) });
                    Gatt.WriteCharacteristic(MotorControlCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        public void MoveDown()
        {
            DebugInfo.Log("Queue add MoveDown (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (MotorControlCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; MoveDown (); Count = " + BTQueue.Count);
                    MotorControlCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandMotorDown, 16) });
                    Gatt.WriteCharacteristic(MotorControlCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Stop leaves State unchanged, so after a stop during a move State still holds the last
        /// MoveTo target or calibration value.
        /// </summary>
        public void Stop()
        {
            DebugInfo.Log("Queue add Stop (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (MotorControlCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; Stop (); Count = " + BTQueue.Count);
                    MotorControlCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandMotorStop, 16) });
                    Gatt.WriteCharacteristic(MotorControlCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Builds the trigger request: op byte, trigger id, encoded time, then one byte each for
        /// schedule, target state and enabled flag. The layout is built when the action runs, so
        /// later edits to t before that are sent.
        /// </summary>
        public void AddTrigger(Trigger t)
        {
            DebugInfo.Log("Queue add AddTrigger (Id:" + t.Id + "); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (TriggerRequestCharacteristic != null)
                {
                    // Only the time of day is kept, with the date fixed to 1 January 1970 and
                    // seconds dropped: a 07:45:30 trigger is encoded as 1970-01-01 07:45:00.
                    DateTime time = new DateTime(1970, 1, 1, t.Time.Hour, t.Time.Minute, 0);
                    byte op = Convert.ToByte(Constants.CommandAddTrigger, 16);
                    // The id is narrowed to two bytes without an overflow check, so ids above
                    // 32767 wrap: 40000 is sent as -25536.
                    byte[] id = BitConverter.GetBytes((short)t.Id);
                    byte[] timestamp = BitConverter.GetBytes(DateTimeUtils.DateTimeToTimestamp(time));
                    byte schedule = Convert.ToByte(t.Schedule);
                    byte state = Convert.ToByte(t.TargetState);
                    // Convert.ToByte turns true into 1 and false into 0.
                    byte active = Convert.ToByte(t.IsEnabled);
                    List<byte> byteArray = new List<byte>();
                    byteArray.Add(op);
                    byteArray.AddRange(id);
                    byteArray.AddRange(timestamp);
                    byteArray.Add(schedule);
                    byteArray.Add(state);
                    byteArray.Add(active);

                    DebugInfo.Log("Queue continuing; AddTrigger (Id:" + t.Id + "); Count = " + BTQueue.Count);
                    TriggerRequestCharacteristic.SetValue(byteArray.ToArray());
                    Gatt.WriteCharacteristic(TriggerRequestCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Same byte layout as AddTrigger, built field for field; only the op byte differs, so
        /// changes to one layout must be mirrored in the other.
        /// </summary>
        public void EditTrigger(Trigger t)
        {
            DebugInfo.Log("Queue add EditTrigger (Id:" + t.Id + "); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (TriggerRequestCharacteristic != null)
                {
                    DateTime time = new DateTime(1970, 1, 1, t.Time.Hour, t.Time.Minute, 0);
                    byte op = Convert.ToByte(Constants.CommandEditTrigger, 16);
                    byte[] id = BitConverter.GetBytes((short)t.Id);
                    byte[] timestamp = BitConverter.GetBytes(DateTimeUtils.DateTimeToTimestamp(time));
                    byte schedule = Convert.ToByte(t.Schedule);
                    byte state = Convert.ToByte(t.TargetState);
                    byte active = Convert.ToByte(t.IsEnabled);
                    List<byte> byteArray = new List<byte>();
                    byteArray.Add(op);
                    byteArray.AddRange(id);
                    byteArray.AddRange(timestamp);
                    byteArray.Add(schedule);
                    byteArray.Add(state);
                    byteArray.Add(active);

                    DebugInfo.Log("Queue continuing; EditTrigger (Id:" + t.Id + "); Count = " + BTQueue.Count);
                    TriggerRequestCharacteristic.SetValue(byteArray.ToArray());
                    Gatt.WriteCharacteristic(TriggerRequestCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Sends op and id followed by filler bytes, since the device only needs the id to remove a
        /// trigger.
        /// </summary>
        public void RemoveTrigger(Trigger t)
        {
            DebugInfo.Log("Queue add RemoveTrigger (Id:" + t.Id + "); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (TriggerRequestCharacteristic != null)
                {
                    byte op = Convert.ToByte(Constants.CommandRemoveTrigger, 16);
                    byte[] id = BitConverter.GetBytes((short)t.Id);
                    // Seven filler bytes keep the request at 10 bytes. The placeholder "55" is parsed
                    // as decimal, not hex.
                    byte[] placeholders = new byte[] { Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte) };
                    List<byte> byteArray = new List<byte>();
                    byteArray.Add(op);
                    byteArray.AddRange(id);
                    byteArray.AddRange(placeholders);

                    DebugInfo.Log("Queue continuing; RemoveTrigger (Id:" + t.Id + "); Count = " + BTQueue.Count);
                    TriggerRequestCharacteristic.SetValue(byteArray.ToArray());
                    Gatt.WriteCharacteristic(TriggerRequestCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// One op byte plus nine filler bytes gives the same ten-byte length as the other
        /// filler-padded trigger requests.
        /// </summary>
        public void RemoveAllTriggers()
        {
            DebugInfo.Log("Queue add RemoveAllTriggers (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (TriggerRequestCharacteristic != null)
                {
                    byte op = Convert.ToByte(Constants.CommandRemoveAllTriggers, 16);
                    byte[] placeholders = new byte[] { Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte) };
                    List<byte> byteArray = new List<byte>();
                    byteArray.Add(op);
                    byteArray.AddRange(placeholders);

                    DebugInfo.Log("Queue continuing; RemoveAllTriggers (); Count = " + BTQueue.Count);
                    TriggerRequestCharacteristic.SetValue(byteArray.ToArray());
                    Gatt.WriteCharacteristic(TriggerRequestCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// The reply is not read here; this only writes the request with op, two id bytes and seven
        /// filler bytes.
        /// </summary>
        public void ReadTrigger(int id)
        {
            DebugInfo.Log("Queue add ReadTrigger (Id:" + id + "); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (TriggerRequestCharacteristic != null)
                {
                    byte op = Convert.ToByte(Constants.CommandReadTrigger, 16);
                    byte[] idBytes = BitConverter.GetBytes((short)id);
                    byte[] placeholders = new byte[] { Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte), Convert.ToByte(Constants.PlaceholderByte) };
                    List<byte> byteArray = new List<byte>();
                    byteArray.Add(op);
                    byteArray.AddRange(idBytes);
                    byteArray.AddRange(placeholders);

                    DebugInfo.Log("Queue continuing; ReadTrigger (Id:" + id + "); Count = " + BTQueue.Count);
                    TriggerRequestCharacteristic.SetValue(byteArray.ToArray());
                    Gatt.WriteCharacteristic(TriggerRequestCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// State is set to 0 before the calibration write, marking the current position as the top
        /// of the range.
        /// </summary>
        public void SetIsInHighestPos()
        {
            DebugInfo.Log("Queue add SetIsInHighestPos (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (CalibrateCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; SetIsInHighestPos (); Count = " + BTQueue.Count);
                    State = 0;
                    CalibrateCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandCalibrateUpperMostPos, 16) });
                    Gatt.WriteCharacteristic(CalibrateCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// State is set to 100, marking the current position as the bottom of the range.
        /// </summary>
        public void SetIsInLowestPos()
        {
            DebugInfo.Log("Queue add SetIsInLowestPos (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (CalibrateCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; SetIsInLowestPos (); Count = " + BTQueue.Count);
                    State = 100;
                    CalibrateCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandCalibrateLowestPos, 16) });
                    Gatt.WriteCharacteristic(CalibrateCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Auto calibration writes its command but leaves State as it was.
        /// </summary>
        public void AutoCalibrate()
        {
            DebugInfo.Log("Queue add AutoCalibrate (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (CalibrateCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; AutoCalibrate (); Count = " + BTQueue.Count);
                    CalibrateCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandCalibrateAuto, 16) });
                    Gatt.WriteCharacteristic(CalibrateCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Entering and leaving calibration mode use the same calibrate characteristic as the
        /// position commands and differ only in the hexadecimal command byte.
        /// </summary>
        public void EnterCalibrationMode()
        {
            DebugInfo.Log("Queue add EnterCalibrationMode (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (CalibrateCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; EnterCalibrationMode (); Count = " + BTQueue.Count);
                    CalibrateCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandCalibrateModeOn, 16) });
                    Gatt.WriteCharacteristic(CalibrateCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        public void ExitCalibrationMode()
        {
            DebugInfo.Log("Queue add ExitCalibrationMode (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (CalibrateCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; ExitCalibrationMode (); Count = " + BTQueue.Count);
                    CalibrateCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandCalibrateModeOff, 16) });
                    Gatt.WriteCharacteristic(CalibrateCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Both resets write a single command byte to the firmware control characteristic, the same
        /// one Disconnect uses for its disconnect command.
        /// </summary>
        public void PlainReset()
        {
            DebugInfo.Log("Queue add PlainReset (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (FirmwareControlCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; PlainReset (); Count = " + BTQueue.Count);
                    FirmwareControlCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandReset, 16) });
                    Gatt.WriteCharacteristic(FirmwareControlCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        public void FactoryReset()
        {
            DebugInfo.Log("Queue add FactoryReset (); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (FirmwareControlCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; FactoryReset (); Count = " + BTQueue.Count);
                    FirmwareControlCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandFactoryReset, 16) });
                    Gatt.WriteCharacteristic(FirmwareControlCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Sends the name without its second-to-last character, padded with spaces to 15
        /// characters. The name needs at least two characters, or Substring throws inside the
        /// queued action.
        /// </summary>
        public void SetName(string name)
        {
            DebugInfo.Log("Queue add SetName (" + name + "); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (DeviceNameCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; SetName (" + name + "); Count = " + BTQueue.Count);
                    // Example: "Kitchen" becomes "Kitch" plus "n", giving "Kitchn"; "ab" becomes
                    // "b".
                    string value = name.Substring(0, name.Length - 2) + name.Substring(name.Length - 1);
                    // PadRight only lengthens, so a result longer than 15 characters is sent at
                    // its full length.
                    value = value.PadRight(15);
                    DeviceNameCharacteristic.SetValue(value);
                    Gatt.WriteCharacteristic(DeviceNameCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// The group name is sent whole, padded with spaces to 15 characters; a longer name is sent
        /// unchanged.
        /// </summary>
        public void SetGroup(string name)
        {
            DebugInfo.Log("Queue add SetGroup (" + name + "); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                if (ParentGroupCharacteristic != null)
                {
                    DebugInfo.Log("Queue continuing; SetGroup (" + name + "); Count = " + BTQueue.Count);
                    ParentGroupCharacteristic.SetValue(name.PadRight(15));
                    Gatt.WriteCharacteristic(ParentGroupCharacteristic);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Turns on notifications for one characteristic in two steps: the local flag, then a write
        /// to the device's first descriptor. A null characteristic queues nothing; the log above
        /// still runs and prints "characteristic null".
        /// </summary>
        private void EnableSingleNotification(BluetoothGattCharacteristic c)
        {
            DebugInfo.Log("Queue add EnableSingleNotification (" + GetCharacteristicString(c) + "); Count = " + BTQueue.Count);
            if (c != null)
            {
                BTQueue.Add(new RiseAction(() =>
                {
                    DebugInfo.Log("Queue continuing; EnableSingleNotification (" + GetCharacteristicString(c) + "); Count = " + BTQueue.Count);
                    // This only tells the Android stack to deliver updates; the peripheral starts
                    // sending them once the descriptor below is written.
                    Gatt.SetCharacteristicNotification(c, true);
                    if (c.Descriptors.Count > 0)
                    {
                        // The first descriptor is taken as the one that controls notifications; no
                        // other descriptor is checked.
                        BluetoothGattDescriptor descriptor = c.Descriptors[0];
                        descriptor.SetValue(BluetoothGattDescriptor.EnableNotificationValue.ToArray());
                        Gatt.WriteDescriptor(descriptor);
                    }
                    else
                    {
                        // With no descriptor there is no write to wait for, so the queue is passed
                        // on at once.
                        BTQueue.Continue();
                        DebugInfo.Log("No descriptors for " + GetCharacteristicString(c));
                    }
                }, Address));
            }
        }

        /// <summary>
        /// Mirrors EnableSingleNotification with the disable value, but it is public and has no
        /// null check before queuing.
        /// </summary>
        public void DisableSingleNotification(BluetoothGattCharacteristic c)
        {
            DebugInfo.Log("Queue add DisableSingleNotification (" + GetCharacteristicString(c) + "); Count = " + BTQueue.Count);
            BTQueue.Add(new RiseAction(() =>
            {
                DebugInfo.Log("Queue continuing; DisableSingleNotification (" + GetCharacteristicString(c) + "); Count = " + BTQueue.Count);
                Gatt.SetCharacteristicNotification(c, false);
                if (c.Descriptors.Count > 0)
                {
                    BluetoothGattDescriptor descriptor = c.Descriptors[0];
                    descriptor.SetValue(BluetoothGattDescriptor.DisableNotificationValue.ToArray());
                    Gatt.WriteDescriptor(descriptor);
                }
                else
                {
                    BTQueue.Continue();
                }
            }, Address));
        }

        /// <summary>
        /// Queues one read. A null characteristic is logged and skipped, which lets
        /// OnDiscoveredService pass optional characteristics without checking them.
        /// </summary>
        private void ReadSingleCharacteristic(BluetoothGattCharacteristic c)
        {
            DebugInfo.Log("Queue add ReadSingleCharacteristic (" + GetCharacteristicString(c) + "); Count = " + BTQueue.Count);
            if (c != null)
            {
                BTQueue.Add(new RiseAction(() =>
                {
                    DebugInfo.Log("Queue continuing; ReadSingleCharacteristic (" + GetCharacteristicString(c) + "); Count = " + BTQueue.Count);
                    Gatt.ReadCharacteristic(c);
                }, Address));
            }
        }

        /// <summary>
        /// The argument is never read.
        /// </summary>
        public bool IsUpdateNeeded(string versionNumber)
        {
            //Firmware update disabled
            return false;
        }

        //Firmware
        public void InitFirmwareUpdate()
        {
            // Marks the device as updating and queues the firmware update command. The flag makes
            // a later Reconnecting discovery skip the reconnect branch of OnDiscoveredService.
            DebugInfo.Log("Queue add InitFirmwareUpdate (); Count = " + BTQueue.Count);

            // The flag is posted to the UI thread and not awaited, so it may be set after the
            // write below has been queued.
            BTManager.DrawerMainActivity.RunOnUiThread(() =>
            {
                IsPerformingFirmwareUpdate = true;
            });

            BTQueue.Add(new RiseAction(() =>
            {
                DebugInfo.Log("Queue continuing; InitFirmwareUpdate (); Count = " + BTQueue.Count);
                FirmwareControlCharacteristic.SetValue(new[] { Convert.ToByte(Constants.CommandFirmwareUpdate, 16) });
                Gatt.WriteCharacteristic(FirmwareControlCharacteristic);
            }, Address));
        }

        /// <summary>
        /// Runs immediately rather than through the queue: it refreshes the GATT cache, then raises
        /// FirmwareUpdateTriggered with null args.
        /// </summary>
        public void ActivateFirmWareUpdateService()
        {
            DebugInfo.Log("ActivateFirmWareUpdateService");
            RefreshCache();
            if (FirmwareUpdateTriggered != null)
            {
                FirmwareUpdateTriggered(this, null);
            }
        }

        /// <summary>
        /// BTQueue is shared by every Device, so this reports whether any device has pending
        /// actions, not just this one.
        /// </summary>
        public bool IsQueueEmpty()
        {
            return BTQueue.IsEmpty;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Clears fifteen characteristic references. Afterwards every command that checks its
        /// characteristic just passes the queue on, and OnDiscoveredService must find them all
        /// again before the connection completes.
        /// </summary>
        public void ResetCharacteristics()
        {
            DebugInfo.Log("ResetCharacteristics");
            BatteryCharacteristic = null;
            SoftwareRevisionCharacteristic = null;
            BatteryVoltageCharacteristic = null;
            InsufficientVoltageCharacteristic = null;
            TimeCharacteristic = null;
            ReadStateCharacteristic = null;
            MotorControlCharacteristic = null;
            MotorTargetCharacteristic = null;
            NotifyCharacteristic = null;
            TriggerRequestCharacteristic = null;
            TriggerResponseCharacteristic = null;
            CalibrateCharacteristic = null;
            FirmwareControlCharacteristic = null;
            DeviceNameCharacteristic = null;
            ParentGroupCharacteristic = null;
        }

        /// <summary>
        /// Gives a readable name for log lines. Each test needs the stored property to be non-null
        /// and matches only when both Uuid values are the same object instance, not merely equal
        /// UUIDs.
        /// </summary>
        public string GetCharacteristicString(BluetoothGattCharacteristic c)
        {
            try
            {
                if (Java.Lang.Object.ReferenceEquals(c.Uuid, BatteryCharacteristic.Uuid))
                {
                    return "BatteryCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, SoftwareRevisionCharacteristic.Uuid))
                {
                    return "SoftwareRevisionCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, HardwareRevisionCharacteristic.Uuid))
                {
                    return "HardwareRevisionCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, BatteryVoltageCharacteristic.Uuid))
                {
                    return "BatteryVoltageCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, InsufficientVoltageCharacteristic.Uuid))
                {
                    return "InsufficientVoltageCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, TimeCharacteristic.Uuid))
                {
                    return "TimeCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, ReadStateCharacteristic.Uuid))
                {
                    return "ReadStateCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, MotorControlCharacteristic.Uuid))
                {
                    return "MotorControlCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, MotorTargetCharacteristic.Uuid))
                {
                    return "MotorTargetCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, NotifyCharacteristic.Uuid))
                {
                    return "NotifyCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, TriggerRequestCharacteristic.Uuid))
                {
                    return "TriggerRequestCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, TriggerResponseCharacteristic.Uuid))
                {
                    return "TriggerResponseCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, CalibrateCharacteristic.Uuid))
                {
                    return "CalibrateCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, FirmwareControlCharacteristic.Uuid))
                {
                    return "FirmwareControlCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, DeviceNameCharacteristic.Uuid))
                {
                    return "DeviceNameCharacteristic";
                }
                else if (Java.Lang.Object.ReferenceEquals(c.Uuid, ParentGroupCharacteristic.Uuid))
                {
                    return "ParentGroupCharacteristic";
                }
                else
                {
                    // A characteristic that passes every check without a match is logged with its
                    // UUID text.
                    return "UNKNOWN CHARACTERISTIC (" + c.Uuid + ")";
                }
            }
            catch (NullReferenceException e)
            {
                // A null c, or a null property reached in the chain before a match, ends here. For
                // example, with BatteryCharacteristic still null every call returns
                // "characteristic null".
                DebugInfo.Log(e.StackTrace);
                return "characteristic null";
            }
        }

        public bool Equals(Device that)
        {
            // Needs a non-null that and a non-null Address; otherwise it throws instead of
            // returning false.
            return Address.Equals(that.Address);
        }

        #endregion

        public bool IsDiscoverServicesTimerRunning()
        {
            // Returns false before the callback has created its timer, and false again once the
            // timer is disabled.
            return gattCallback.DiscoverServicesTimer != null && gattCallback.DiscoverServicesTimer.Enabled;
        }

        /// <summary>
        /// Re-raises the callback's timeout with this device as sender, so listeners can tell which
        /// device timed out.
        /// </summary>
        private void OnDiscoverServicesTimeout(object src, EventArgs args)
        {
            if (DiscoverServicesTimeout != null)
            {
                DiscoverServicesTimeout(this, EventArgs.Empty);
            }
        }

        private void TrackConnectionSuccessEvents()
        {
            // UniqueConnect is also tracked by the reconnect branch of OnDiscoveredService, which
            // does not record connection timing.
            GAHelper.TrackAppEvent("Connecting", "Connected", Address);
            GAHelper.TrackAppEvent("Connecting", "UniqueConnect", Address);
            // Uses the stopwatch started in ConnectGatt, so the recorded time covers the span from
            // that call to the Connected transition in SynchroniseTime.
            GAHelper.TrackConnectionTimingEvent(Address, ConnectingStopwatch.StopAndGetTime());
        }

        /// <summary>
        /// Creates the timer on first use with one Elapsed handler, then starts it on every connect
        /// attempt.
        /// </summary>
        private void StartInitialConnectTimer()
        {
            if (initialConnectTimer == null)
            {
                initialConnectTimer = new System.Timers.Timer();
                initialConnectTimer.Interval = ConnectTimerDuration;
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so
                // InitialConnectTimeout listeners run off the UI thread.
                initialConnectTimer.Elapsed += (sender, e) =>
                {
                    if (InitialConnectTimeout != null)
                    {
                        InitialConnectTimeout(this, EventArgs.Empty);

                        // The timer is disabled only when a listener is attached. With none, it
                        // stays enabled and, since AutoReset defaults to true, elapses again every
                        // 14 seconds.
                        initialConnectTimer.Enabled = false;
                    }
                };
            }

            initialConnectTimer.Start();
        }

        private void StopInitialConnectTimer()
        {
            // Safe to call before any connect attempt, when the timer has not been created yet.
            if (initialConnectTimer != null)
            {
                initialConnectTimer.Stop();
            }
        }
    }
}
