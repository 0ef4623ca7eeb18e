/*
 * Runs the phone as a Bluetooth LE peripheral: it advertises under a chosen name, hosts one GATT
 * service, and turns writes from the connected central into .NET events. The static constructor
 * builds the service and subscribes to the GardelorConnectGattServerCallback events, which wrap
 * the platform's server callbacks in argument objects. StartAdvertising must then run to open the
 * server, add the service and begin advertising. Shared static state holds the connected device,
 * the open server and a ping timer that notifies the peer every ten seconds while connected.
 * SetNetwork and StopAdvertisingAndDisconnect send notifications back to that device, and skip
 * sending once it has disconnected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Timer = System.Timers.Timer;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Runtime;
using Java.Util;
using System.Text;

namespace CyviRo.Android
{
    public static class GardelorConnectPeripheralClient
    {
        #region events
        /// <summary>
        /// Raised on every accepted write to the networks characteristic, just before NetworkAdded
        /// for that same write.
        /// </summary>
        public static event Action Connected;
        public static event EventHandler<NetworkEventArgs> NetworkAdded;
        public static event EventHandler<IdChangedEventArgs> IdChanged;
        /// <summary>
        /// Raised after each write of at least one byte to the connection-status characteristic;
        /// the status byte is mapped to code, flags and message in OnCharacteristicWriteRequest.
        /// </summary>
        public static event EventHandler<NetworkConnectionEventArgs> NetworkConnectionStateChanged;
		/// <summary>
		/// Raised by StartAdvertising when the OS is older than Lollipop, the adapter has no LE
		/// advertiser, or the GATT server fails to open.
		/// </summary>
		public static event Action Unsupported;
		/// <summary>
		/// Raised by StartAdvertising when the adapter is off; nothing else is started in that
		/// case.
		/// </summary>
		public static event Action BluetoothDisabled;
		/// <summary>
		/// Raised on every write to the ping characteristic, whatever value it carries.
		/// </summary>
		public static event Action TimeoutReset;
		#endregion

		#region const
		/// <summary>
		/// Every characteristic below sits under this one service, so a central has to use these
		/// same UUIDs to reach them.
		/// </summary>
		private const string serviceUUID = "22222222-2222-2222-2222-222222222222";
		private const string connectionStatusCharacteristicUUID = "11111111-1111-1111-1111-111111111111";
		private const string networksCharacteristicUUID = "11111111-1111-1111-1111-111111111112";
		private const string wlanAddressCharacteristicUUID = "11111111-1111-1111-1111-111111111113";
		private const string selectNetworkCharacteristicUUID = "11111111-1111-1111-1111-111111111114";
		private const string disconnectCharacteristicUUID = "11111111-1111-1111-1111-111111111115";
		private const string pingCharacteristicUUID = "11111111-1111-1111-1111-111111111116";
		private const string localTimeCharacteristicUUID = "11111111-1111-1111-1111-111111111117";
		/// <summary>
		/// While a device is connected it sends a ping notification every ten seconds; it is
		/// replaced on each connect and stopped on disconnect and in StopAdvertisingAndDisconnect.
		/// </summary>
		private static Timer pingTimer;
        #endregion

        #region member
        /// <summary>
        /// Fetched once in the static constructor and reused by every later call.
        /// </summary>
        private static BluetoothAdapter adapter;
        private static BluetoothManager manager;
        private static GardelorConnectAdvertiseCallback advertiseCallback;
        private static GardelorConnectGattServerCallback gattCallback;
        /// <summary>
        /// Set on connect and cleared on disconnect; while it is null there is no target, so
        /// SetNetwork and the disconnect notice send nothing.
        /// </summary>
        private static BluetoothDevice connectedDevice;
        /// <summary>
        /// Opened by the first StartAdvertising call that passes its checks and then kept, so the
        /// service is added to it only once; the handlers use it to answer requests.
        /// </summary>
        private static BluetoothGattServer gatt;
        /// <summary>
        /// Built once in the static constructor; the handlers compare each incoming request against
        /// these fields to decide how to answer.
        /// </summary>
        private static readonly BluetoothGattService service;
        private static readonly BluetoothGattCharacteristic connectionStatusCharacteristic;
        private static readonly BluetoothGattCharacteristic networksCharacteristic;
        private static readonly BluetoothGattCharacteristic wlanAddressCharacteristic;
        private static readonly BluetoothGattCharacteristic selectNetworkCharacteristic;
        private static readonly BluetoothGattCharacteristic disconnectCharacteristic;
        private static readonly BluetoothGattCharacteristic pingCharacteristic;
        private static readonly BluetoothGattCharacteristic localTimeCharacteristic;
        /// <summary>
        /// Each notifying characteristic gets its own descriptor instance, so descriptor reads and
        /// writes can be told apart per characteristic.
        /// </summary>
        private static readonly BluetoothGattDescriptor selectNetworkNotifyDescriptor;
        private static readonly BluetoothGattDescriptor disconnectNotifyDescriptor;
        private static readonly BluetoothGattDescriptor pingNotifyDescriptor;
        #endregion

        #region constructor
        /// <summary>
        /// Runs once before first use; it only builds the service in memory and wires the handlers,
        /// while handing the service to a server waits for StartAdvertising.
        /// </summary>
        static GardelorConnectPeripheralClient()
        {
            manager = (BluetoothManager)Application.Context.GetSystemService(Context.BluetoothService);
            adapter = manager.Adapter;
            advertiseCallback = new GardelorConnectAdvertiseCallback();
            gattCallback = new GardelorConnectGattServerCallback();
            // Subscribed here so that every server callback reaches the handlers below from the
            // moment a server is opened with gattCallback.
            gattCallback.ConnectionStateChange += OnConnectionStateChange;
            gattCallback.CharacteristicReadRequest += OnCharacteristicReadRequest;
            gattCallback.CharacteristicWriteRequest += OnCharacteristicWriteRequest;
            gattCallback.DescriptorReadRequest += OnDescriptorReadRequest;
            gattCallback.DescriptorWriteRequest += OnDescriptorWriteRequest;
            service = new BluetoothGattService(UUID.FromString(serviceUUID), GattServiceType.Primary);
            // Connection status, networks and wlan address are write-only: the central reports its
            // state to the phone through them.
            connectionStatusCharacteristic = new BluetoothGattCharacteristic(UUID.FromString(connectionStatusCharacteristicUUID), GattProperty.Write, GattPermission.Write);
            networksCharacteristic = new BluetoothGattCharacteristic(UUID.FromString(networksCharacteristicUUID), GattProperty.Write, GattPermission.Write);
            wlanAddressCharacteristic = new BluetoothGattCharacteristic(UUID.FromString(wlanAddressCharacteristicUUID), GattProperty.Write, GattPermission.Write);
            // Each notifying characteristic gets a descriptor that starts out holding the
            // platform's enable-notification value.
            selectNetworkNotifyDescriptor = new BluetoothGattDescriptor(UUID.FromString("00002902-0000-1000-8000-00805f9b34fb"), GattDescriptorPermission.Read | GattDescriptorPermission.Write);
            selectNetworkNotifyDescriptor.SetValue(BluetoothGattDescriptor.EnableNotificationValue.ToArray());
            // Reading this characteristic needs an encrypted link, unlike the plain Read
            // permission on disconnect and local time.
            selectNetworkCharacteristic = new BluetoothGattCharacteristic(UUID.FromString(selectNetworkCharacteristicUUID), GattProperty.Read | GattProperty.Notify, GattPermission.ReadEncrypted);
            selectNetworkCharacteristic.AddDescriptor(selectNetworkNotifyDescriptor);
            disconnectNotifyDescriptor = new BluetoothGattDescriptor(UUID.FromString("00002902-0000-1000-8000-00805f9b34fb"), GattDescriptorPermission.Read | GattDescriptorPermission.Write);
            disconnectNotifyDescriptor.SetValue(BluetoothGattDescriptor.EnableNotificationValue.ToArray());
            disconnectCharacteristic = new BluetoothGattCharacteristic(UUID.FromString(disconnectCharacteristicUUID), GattProperty.Read | GattProperty.Notify, GattPermission.Read);
            disconnectCharacteristic.AddDescriptor(disconnectNotifyDescriptor);
            pingNotifyDescriptor = new BluetoothGattDescriptor(UUID.FromString("00002902-0000-1000-8000-00805f9b34fb"), GattDescriptorPermission.Read | GattDescriptorPermission.Write);
            pingNotifyDescriptor.SetValue(BluetoothGattDescriptor.EnableNotificationValue.ToArray());
            // The central writes to ping and the phone also notifies on it, so it carries both
            // Write and Notify.
            pingCharacteristic = new BluetoothGattCharacteristic(UUID.FromString(pingCharacteristicUUID), GattProperty.Write | GattProperty.Notify, GattPermission.Write);
            pingCharacteristic.AddDescriptor(pingNotifyDescriptor);
            localTimeCharacteristic = new BluetoothGattCharacteristic(UUID.FromString(localTimeCharacteristicUUID), GattProperty.Read, GattPermission.Read);
            // Seven characteristics in all; the finished service is added to the server in
            // StartAdvertising.
            service.AddCharacteristic(connectionStatusCharacteristic);
            service.AddCharacteristic(networksCharacteristic);
            service.AddCharacteristic(wlanAddressCharacteristic);
            service.AddCharacteristic(selectNetworkCharacteristic);
            service.AddCharacteristic(disconnectCharacteristic);
            service.AddCharacteristic(pingCharacteristic);
            service.AddCharacteristic(localTimeCharacteristic);
        }
        #endregion

        #region public static methods
        /// <summary>
        /// Checks run in order and stop at the first failure, each raising one event; only when all
        /// pass is the name set and advertising started.
        /// </summary>
        public static void StartAdvertising(string name)
        {
			if (!adapter.IsEnabled)
			{
				BluetoothDisabled?.Invoke();
				return;
			}
			// The LE advertising APIs used below need Lollipop or later.
			if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                Unsupported?.Invoke();
                return;
            }
            // A null advertiser means this adapter can't advertise, so nothing further can start.
            if (adapter.BluetoothLeAdvertiser == null)
            {
                Unsupported?.Invoke();
                return;
            }
            // The server is opened only once; later calls reuse it, so the service is never added
            // twice.
            if (gatt == null)
            {
                gatt = manager.OpenGattServer(Application.Context, gattCallback);
                if (gatt == null)
                {
                    Unsupported?.Invoke();
                    return;
                }
                gatt.AddService(service);
            }
            // The advertisement below includes the device name, so this name is what centrals see
            // while scanning.
            adapter.SetName(name);
            // Fast, connectable advertising at high transmit power; a timeout of 0 sets no time
            // limit, so it runs until it is stopped.
            AdvertiseSettings settings = new AdvertiseSettings.Builder()
                .SetAdvertiseMode(AdvertiseMode.LowLatency)
                .SetConnectable(true)
                .SetTimeout(0)
                .SetTxPowerLevel(AdvertiseTx.PowerHigh)
                .Build();
            // Only the device name goes into the packet; the transmit power level is left out.
            AdvertiseData data = new AdvertiseData.Builder()
                .SetIncludeDeviceName(true)
                .SetIncludeTxPowerLevel(false)
                .Build();
            // The same advertiseCallback instance is later passed to StopAdvertising to end this
            // advertisement.
            adapter.BluetoothLeAdvertiser.StartAdvertising(settings, data, advertiseCallback);
        }

        public static void StopAdvertising()
        {
        }

        /// <summary>
        /// The ping timer is stopped first, so it stops even when the advertiser check below
        /// returns early.
        /// </summary>
        public static void StopAdvertisingAndDisconnect()
        {
			if (pingTimer != null)
			{
				pingTimer.Stop();
				pingTimer.Dispose();
			}
			if (adapter.BluetoothLeAdvertiser == null)
            {
                return;
            }
			// The central is sent 0x01 on the disconnect characteristic before the link is
			// cancelled, because a notification can no longer reach it after that.
			if (connectedDevice != null && gatt != null)
			{
				disconnectCharacteristic.SetValue(new byte[] { 0x01 });
				gatt.NotifyCharacteristicChanged(connectedDevice, disconnectCharacteristic, false);
				gatt.CancelConnection(connectedDevice);
			}
			adapter.BluetoothLeAdvertiser.StopAdvertising(advertiseCallback);
        }

        /// <summary>
        /// Tells the connected central which network to join by notifying the select-network
        /// characteristic; with no device or no server it returns without sending.
        /// </summary>
        public static void SetNetwork(int index, string password)
        {
            if (connectedDevice == null || gatt == null)
            {
                return;
            }
            // The layout is index byte, length byte, then the ASCII password: index 2 with "abc"
            // gives 02 03 61 62 63. For plain ASCII text each character is one byte, so the length
            // byte matches the password bytes.
            var list = new List<byte> { (byte)index, (byte)password.Length };
            list.AddRange(Encoding.ASCII.GetBytes(password));
            // The value stays stored, so a later read of this characteristic returns the same
            // bytes that were notified.
            selectNetworkCharacteristic.SetValue(list.ToArray());
			gatt.NotifyCharacteristicChanged(connectedDevice, selectNetworkCharacteristic, false);
		}
        #endregion

        #region events handlers
        /// <summary>
        /// Only Connected and Disconnected arrive here, because the callback class filters out
        /// every other state.
        /// </summary>
        private static void OnConnectionStateChange(object sender, GardelorConnectGattServerCallback.ConnectionStateEventArgs e)
        {
            if (e.State == ProfileState.Connected)
            {
                connectedDevice = e.Device;
				// Any earlier timer is stopped and disposed first, so a reconnect doesn't leave an
				// old timer pinging.
				if (pingTimer != null)
				{
					pingTimer.Stop();
					pingTimer.Dispose();
				}
				// 10000 ms, so every ten seconds a 0x01 ping notification goes to the device
				// captured from this event.
				pingTimer = new Timer(10000);
				pingTimer.Elapsed += (_, __) =>
				{
					pingCharacteristic.SetValue(new byte[] { 0x01 });
					gatt.NotifyCharacteristicChanged(e.Device, pingCharacteristic, false);
				};
				pingTimer.Start();
			}
            else if (e.State == ProfileState.Disconnected)
			{
				// Clearing the device makes SetNetwork and the disconnect notice skip sending.
				connectedDevice = null;
				if (pingTimer != null)
				{
					pingTimer.Stop();
					pingTimer.Dispose();
				}
			}
		}

        /// <summary>
        /// Only select network, disconnect and local time can be read. Each read returns the whole
        /// stored value with the request offset passed through, and any other characteristic gets
        /// ReadNotPermitted with no data.
        /// </summary>
        private static void OnCharacteristicReadRequest(object sender, GardelorConnectGattServerCallback.BluetoothCharacteristicRequestEventArgs e)
        {
            if (e.Characteristic == selectNetworkCharacteristic)
            {
                gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, selectNetworkCharacteristic.GetValue());
            }
            else if (e.Characteristic == disconnectCharacteristic)
            {
                gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, disconnectCharacteristic.GetValue());
            }
			else if (e.Characteristic == localTimeCharacteristic)
			{
				gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, localTimeCharacteristic.GetValue());
			}
			else
            {
                gatt.SendResponse(e.Device, e.RequestId, GattStatus.ReadNotPermitted, e.Offset, null);
            }
        }

        /// <summary>
        /// Dispatches on the characteristic. Branches that check length answer
        /// InvalidAttributeLength on short data without storing anything or raising events. A
        /// response goes out only when the central asked for one, and a write to any other
        /// characteristic gets WriteNotPermitted.
        /// </summary>
        private static void OnCharacteristicWriteRequest(object sender, GardelorConnectGattServerCallback.BluetoothCharacteristicRequestEventArgs e)
        {
            if (e.Characteristic == connectionStatusCharacteristic)
            {
                if (e.Value == null || e.Value.Length < 1)
                {
                    if (e.ResponseNeeded) gatt.SendResponse(e.Device, e.RequestId, GattStatus.InvalidAttributeLength, e.Offset, e.Value);
                    return;
                }
                // The response echoes the written value and is sent before the event is raised.
                if (e.ResponseNeeded) gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, e.Value);
                connectionStatusCharacteristic.SetValue(e.Value);
                var statusCode = -1;
                bool wifiError = false;
                bool isConnected = false;
                string statusMessage = string.Empty;
                string networkName = string.Empty;
                // Bytes after the first form the network name. ASCII decoding maps one byte to one
                // character, so Substring(1, Length - 1) drops exactly the status byte; a lone
                // status byte leaves the name empty.
                if (e.Value.Length > 1)
                {
                    networkName = Encoding.ASCII.GetString(e.Value).Substring(1, e.Value.Length - 1);
                }
                // Maps the status byte to a code, a message and two flags. Example: 07 'H' 'o' 'm'
                // 'e' gives code 7, connected, no wifi error and name "Home". Code 8 sets both
                // flags, and a byte above 9 matches no case, which leaves code -1, an empty
                // message and both flags false.
                switch (e.Value[0])
                {
                    case 0:
                        statusCode = 0;
                        statusMessage = "General error, not connected";
                        break;
                    case 1:
                        statusCode = 1;
                        statusMessage = "Configured, but disconnected";
                        break;
                    case 2:
                        statusCode = 2;
                        wifiError = true;
                        statusMessage = "Wifi disabled";
                        break;
                    case 3:
                        statusCode = 3;
                        statusMessage = "Scanning for network(s)";
                        break;
                    case 4:
                        statusCode = 4;
                        statusMessage = "Associating wifi network";
                        break;
                    case 5:
                        statusCode = 5;
                        statusMessage = "Associated";
                        break;
                    case 6:
                        statusCode = 6;
                        statusMessage = "Completed, connected";
                        break;
                    case 7:
                        statusCode = 7;
                        isConnected = true;
                        statusMessage = "Completed, connected, IP assigned";
                        break;
                    case 8:
                        statusCode = 8;
                        wifiError = true;
                        isConnected = true;
                        statusMessage = "Connected. No network access.";
                        break;
                    case 9:
                        statusCode = 9;
                        isConnected = true;
                        statusMessage = "Connected to backend.";
                        break;
                }
                // The sender is null because the client is static and has no instance.
                NetworkConnectionStateChanged?.Invoke(null, new NetworkConnectionEventArgs(statusCode, wifiError, isConnected, networkName, statusMessage));
            }
            else if (e.Characteristic == networksCharacteristic)
            {
                // The value needs an index byte plus at least one name byte; this also keeps
                // Last() below from running on an empty name.
                if (e.Value == null || e.Value.Length < 2)
                {
                    if (e.ResponseNeeded)
                    {
                        gatt.SendResponse(e.Device, e.RequestId, GattStatus.InvalidAttributeLength, e.Offset, e.Value);
                    }
                    return;
                }
                networksCharacteristic.SetValue(e.Value);
                if (e.ResponseNeeded)
                {
                    gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, null);
                }
                // Example: 03 'C' 'a' 'f' 'e' '.' gives index 3 and name "Cafe.", which the next
                // step turns into "Cafe...".
                var networkIndex = e.Value[0];
                var networkName = Encoding.ASCII.GetString(e.Value).Substring(1, e.Value.Length - 1);
                // A name ending in a period gets two more appended, so it ends in three.
                if (networkName.Last() == '.') networkName += "..";
                // Each accepted network write raises Connected and then NetworkAdded, so Connected
                // fires once for every network reported.
                Connected?.Invoke();
                NetworkAdded?.Invoke(null, new NetworkEventArgs(networkIndex, networkName));
            }
            else if (e.Characteristic == wlanAddressCharacteristic)
            {
                // Any non-empty value is taken whole as an ASCII id and passed to IdChanged.
                if (e.Value == null || e.Value.Length == 0)
                {
                    if (e.ResponseNeeded)
                    {
                        gatt.SendResponse(e.Device, e.RequestId, GattStatus.InvalidAttributeLength, e.Offset, e.Value);
                    }
                    return;
                }
                if (e.ResponseNeeded)
                {
                    gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, e.Value);
                }
                wlanAddressCharacteristic.SetValue(e.Value);
                var id = Encoding.ASCII.GetString(e.Value);
                IdChanged?.Invoke(null, new IdChangedEventArgs(id));
            }
            else if (e.Characteristic == pingCharacteristic)
            {
                // Any ping write, even an empty one, is accepted and raises TimeoutReset; its
                // value isn't stored.
                if (e.ResponseNeeded)
				{
					gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, e.Value);
				}
                TimeoutReset?.Invoke();
            }
			else if (e.ResponseNeeded)
			{
				gatt.SendResponse(e.Device, e.RequestId, GattStatus.WriteNotPermitted, e.Offset, e.Value);
			}
		}

        /// <summary>
        /// The three notify descriptors return their stored value; any other descriptor gets
        /// ReadNotPermitted.
        /// </summary>
        private static void OnDescriptorReadRequest(object sender, GardelorConnectGattServerCallback.BluetoothDescriptorRequestEventArgs e)
        {
            if (e.Descriptor == selectNetworkNotifyDescriptor)
            {
                gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, selectNetworkNotifyDescriptor.GetValue());
            }
            else if (e.Descriptor == disconnectNotifyDescriptor)
            {
                gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, disconnectNotifyDescriptor.GetValue());
            }
            else if (e.Descriptor == pingNotifyDescriptor)
            {
                gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, pingNotifyDescriptor.GetValue());
            }
            else
            {
                gatt.SendResponse(e.Device, e.RequestId, GattStatus.ReadNotPermitted, e.Offset, null);
            }
        }

        /// <summary>
        /// Only writes that ask for a response are handled: for the three notify descriptors the
        /// value is stored and echoed back. A write without a response is ignored and leaves the
        /// stored value as it was.
        /// </summary>
        private static void OnDescriptorWriteRequest(object sender, GardelorConnectGattServerCallback.BluetoothDescriptorRequestEventArgs e)
        {
            if (e.ResponseNeeded)
            {
                if (e.Descriptor == selectNetworkNotifyDescriptor)
                {
                    selectNetworkNotifyDescriptor.SetValue(e.Value);
                    gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, e.Value);
                }
                else if (e.Descriptor == disconnectNotifyDescriptor)
                {
                    disconnectNotifyDescriptor.SetValue(e.Value);
                    gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, e.Value);
                }
                else if (e.Descriptor == pingNotifyDescriptor)
                {
                    pingNotifyDescriptor.SetValue(e.Value);
                    gatt.SendResponse(e.Device, e.RequestId, GattStatus.Success, e.Offset, e.Value);
                }
                else
                {
                    gatt.SendResponse(e.Device, e.RequestId, GattStatus.WriteNotPermitted, e.Offset, null);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Only defers to the base class, so start success or failure isn't passed on. The single
    /// instance is what identifies the advertisement to both start and stop.
    /// </summary>
    public class GardelorConnectAdvertiseCallback : AdvertiseCallback
    {
        public override void OnStartSuccess(AdvertiseSettings settingsInEffect)
        {
            base.OnStartSuccess(settingsInEffect);
        }

        public override void OnStartFailure([GeneratedEnum] AdvertiseFailure errorCode)
        {
            base.OnStartFailure(errorCode);
        }
    }

    /// <summary>
    /// Turns the platform's GATT server callbacks into .NET events, copying each callback's
    /// arguments into an event-args object. It sends no responses itself; subscribers answer
    /// through the server using the request id.
    /// </summary>
    public class GardelorConnectGattServerCallback : BluetoothGattServerCallback
    {
        #region public event
        public event EventHandler<ConnectionStateEventArgs> ConnectionStateChange;
        public event EventHandler<BluetoothDescriptorRequestEventArgs> DescriptorReadRequest;
        public event EventHandler<BluetoothDescriptorRequestEventArgs> DescriptorWriteRequest;
        public event EventHandler<BluetoothCharacteristicRequestEventArgs> CharacteristicReadRequest;
        public event EventHandler<BluetoothCharacteristicRequestEventArgs> CharacteristicWriteRequest;

        /// <summary>
        /// Carries the device and its new state only.
        /// </summary>
        public class ConnectionStateEventArgs : EventArgs
        {
            public BluetoothDevice Device { get; }
            public ProfileState State { get; }
            public ConnectionStateEventArgs(BluetoothDevice device, ProfileState state)
            {
                Device = device;
                State = state;
            }
        }

        /// <summary>
        /// The descriptor is fixed by the constructor, and the other properties are filled through
        /// an object initializer. Read requests leave ResponseNeeded false and Value null.
        /// </summary>
        public class BluetoothDescriptorRequestEventArgs : EventArgs
        {
            public BluetoothGattDescriptor Descriptor { get; }
            public BluetoothDevice Device { get; set; }
            public int RequestId { get; set; }
            public int Offset { get; set; }
            public bool ResponseNeeded { get; set; }
            public byte[] Value { get; set; }
            public BluetoothDescriptorRequestEventArgs(BluetoothGattDescriptor descriptor)
            {
                Descriptor = descriptor;
            }
        }

        /// <summary>
        /// Built the same way as the descriptor args; read requests leave ResponseNeeded false and
        /// Value null.
        /// </summary>
        public class BluetoothCharacteristicRequestEventArgs : EventArgs
        {
            public BluetoothGattCharacteristic Characteristic { get; }
            public BluetoothDevice Device { get; set; }
            public int RequestId { get; set; }
            public int Offset { get; set; }
            public bool ResponseNeeded { get; set; }
            public byte[] Value { get; set; }
            public BluetoothCharacteristicRequestEventArgs(BluetoothGattCharacteristic characteristic)
            {
                Characteristic = characteristic;
            }
        }
        #endregion

        #region override
        /// <summary>
        /// Forwards only Connected and Disconnected; connecting and disconnecting states raise no
        /// event.
        /// </summary>
        public override void OnConnectionStateChange(BluetoothDevice device, [GeneratedEnum] ProfileState status, [GeneratedEnum] ProfileState newState)
        {
            base.OnConnectionStateChange(device, status, newState);
            if (newState == ProfileState.Connected || newState == ProfileState.Disconnected)
            {
                ConnectionStateChange?.Invoke(this, new ConnectionStateEventArgs(device, newState));
            }
        }

        /// <summary>
        /// Read args carry the device, request id and offset, which is all the handler needs to
        /// answer.
        /// </summary>
        public override void OnCharacteristicReadRequest(BluetoothDevice device, int requestId, int offset, BluetoothGattCharacteristic characteristic)
        {
            base.OnCharacteristicReadRequest(device, requestId, offset, characteristic);
            var bluetoothCharacteristicRequestEventArgs = new BluetoothCharacteristicRequestEventArgs(characteristic)
            {
                Device = device,
                RequestId = requestId,
                Offset = offset
            };
            CharacteristicReadRequest?.Invoke(this, bluetoothCharacteristicRequestEventArgs);
        }

        /// <summary>
        /// Every argument except preparedWrite is copied into the args before the event is raised.
        /// </summary>
        public override void OnCharacteristicWriteRequest(BluetoothDevice device, int requestId, BluetoothGattCharacteristic characteristic, bool preparedWrite, bool responseNeeded, int offset, byte[] value)
        {
            base.OnCharacteristicWriteRequest(device, requestId, characteristic, preparedWrite, responseNeeded, offset, value);
            var bluetoothCharacteristicRequestEventArgs = new BluetoothCharacteristicRequestEventArgs(characteristic)
            {
                Device = device,
                RequestId = requestId,
                Offset = offset,
                ResponseNeeded = responseNeeded,
                Value = value
            };
            CharacteristicWriteRequest?.Invoke(this, bluetoothCharacteristicRequestEventArgs);
        }

        public override void OnDescriptorReadRequest(BluetoothDevice device, int requestId, int offset, BluetoothGattDescriptor descriptor)
        {
            base.OnDescriptorReadRequest(device, requestId, offset, descriptor);
            var bluetoothDescriptorRequestEventArgs = new BluetoothDescriptorRequestEventArgs(descriptor)
            {
                Device = device,
                RequestId = requestId,
                Offset = offset
            };
            DescriptorReadRequest?.Invoke(this, bluetoothDescriptorRequestEventArgs);
        }

        /// <summary>
        /// Built like the characteristic write args: preparedWrite isn't copied, everything else
        /// is.
        /// </summary>
        public override void OnDescriptorWriteRequest(BluetoothDevice device, int requestId, BluetoothGattDescriptor descriptor, bool preparedWrite, bool responseNeeded, int offset, byte[] value)
        {
            base.OnDescriptorWriteRequest(device, requestId, descriptor, preparedWrite, responseNeeded, offset, value);
            var bluetoothDescriptorRequestEventArgs = new BluetoothDescriptorRequestEventArgs(descriptor)
            {
                Device = device,
                RequestId = requestId,
                Offset = offset,
                ResponseNeeded = responseNeeded,
                Value = value
            };
            DescriptorWriteRequest?.Invoke(this, bluetoothDescriptorRequestEventArgs);
        }
        #endregion
    }
}
