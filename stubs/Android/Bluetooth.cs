// Stand-in for Android.Bluetooth and Android.Bluetooth.LE. The radio reaches the peers that the
// phone puts in range (its simulated shades and hub, derived from Peer): scans report their
// advertising records, GATT connections carry reads, writes and notifications to and from them,
// and the phone's own GATT server and advertiser are reached by a peer acting as a central.
// Callbacks arrive on a Bluetooth thread, one connection's in order, as on Android.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Bluetooth.LE;
using Android.Content;
using Android.Runtime;
using Java.Util;

namespace Android.Bluetooth
{
	/// <summary>
	/// Simulates the Bluetooth LE stack against the peers kept in range. Scans report each
	/// advertising peer twice a second from a thread. A GATT connection runs its connects, reads,
	/// writes, descriptor writes and notifications on its own serial queue and answers through the
	/// peer's handlers. The phone's GATT server gives each write from a central peer a request id
	/// that SendResponse completes. Turning the radio off drops connections, scans, advertising and
	/// server links.
	/// </summary>
	public enum GattStatus
	{
		Success = 0,
		ReadNotPermitted = 2,
		WriteNotPermitted = 3,
		InsufficientAuthentication = 5,
		RequestNotSupported = 6,
		InvalidOffset = 7,
		InvalidAttributeLength = 13,
		InsufficientEncryption = 15,
		ConnectionCongested = 143,
		Failure = 257,
	}

	public enum ProfileState { Disconnected = 0, Connecting = 1, Connected = 2, Disconnecting = 3 }
	public enum State { Off = 10, TurningOn = 11, On = 12, TurningOff = 13, Connecting = 1, Connected = 2, Disconnecting = 3, Disconnected = 0 }
	[Flags] public enum GattProperty { Broadcast = 1, Read = 2, WriteNoResponse = 4, Write = 8, Notify = 16, Indicate = 32 }
	[Flags] public enum GattPermission { Read = 1, ReadEncrypted = 2, Write = 16 }
	[Flags] public enum GattDescriptorPermission { Read = 1, Write = 16 }
	public enum GattServiceType { Primary = 0, Secondary = 1 }

	/// <summary>Runs a connection's callbacks one after another off the UI thread.</summary>
	class SerialQueue
	{
		Task tail = Task.CompletedTask;
		readonly object gate = new object();

		public void Enqueue(Action action, int delayMillis = 5)
		{
			Host.BeginWork();
			lock (gate)
				tail = tail.ContinueWith(async _ => {
					await Task.Delay(delayMillis);
					try { action(); } catch (Exception e) { Console.WriteLine("Bluetooth thread: uncaught " + e); } finally { Host.EndWork(); }
				}, TaskScheduler.Default).Unwrap();
		}
	}

	/// <summary>A device in the phone's radio range, simulated by the phone.</summary>
	public abstract class Peer
	{
		protected Peer() { Device = new BluetoothDevice(this); }
		public BluetoothDevice Device { get; }
		public abstract string Address { get; }
		public abstract string Name { get; }
		public virtual int Rssi => -40;
		/// <summary>Whether scans see it now.</summary>
		public virtual bool Advertising => true;
		public abstract byte[] AdvertisingRecord { get; }

		/// <summary>As a GATT server: its services, made fresh for each connection.</summary>
		public virtual IList<BluetoothGattService> CreateServices() => new List<BluetoothGattService>();
		public virtual bool AcceptConnection(BluetoothGatt gatt) => true;
		public virtual void OnDisconnected(BluetoothGatt gatt) { }
		/// <summary>A read: set the characteristic's value and answer a status.</summary>
		public virtual GattStatus OnRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) => GattStatus.ReadNotPermitted;
		public virtual GattStatus OnWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, byte[] value) => GattStatus.WriteNotPermitted;
		public virtual GattStatus OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, byte[] value) => GattStatus.Success;

		/// <summary>As a central: the phone started advertising with its GATT server.</summary>
		public virtual void OnAdvertising(string name, BluetoothGattServer server) { }
		public virtual void OnAdvertisingStopped() { }
		/// <summary>The phone's GATT server notified a characteristic.</summary>
		public virtual void OnNotified(BluetoothGattServer server, BluetoothGattCharacteristic characteristic, byte[] value) { }
		/// <summary>The phone's GATT server dropped this central.</summary>
		public virtual void OnServerDisconnected(BluetoothGattServer server) { }
	}

	/// <summary>The phone's radio: on or off, and the peers in range.</summary>
	public static class Radio
	{
		static bool enabled = true;
		public static readonly List<Peer> Peers = new List<Peer>();
		internal static readonly List<BluetoothGatt> Connections = new List<BluetoothGatt>();
		internal static readonly List<BluetoothGattServer> Servers = new List<BluetoothGattServer>();
		internal static string Name = "Phone";

		public static bool Enabled => enabled;

		/// <summary>Turns the radio on or off as the system does: connections drop, and the state
		/// change is broadcast.</summary>
		public static void SetEnabled(bool on)
		{
			if (on == enabled)
				return;
			Context.Broadcast(StateIntent(on ? State.TurningOn : State.TurningOff));
			enabled = on;
			if (!on) {
				List<BluetoothGatt> open;
				lock (Connections)
					open = Connections.ToList();
				foreach (var gatt in open)
					gatt.Drop();
				BluetoothLeScanner.StopAll();
				BluetoothLeAdvertiser.StopAll();
				foreach (var server in Servers.ToList())
					server.DropAll();
			}
			Context.Broadcast(StateIntent(on ? State.On : State.Off));
		}

		static Intent StateIntent(State state)
		{
			var intent = new Intent(BluetoothAdapter.ActionStateChanged);
			intent.PutExtra(BluetoothAdapter.ExtraState, (int)state);
			return intent;
		}

		public static Peer Find(string address)
		{
			lock (Peers)
				return Peers.FirstOrDefault(p => p.Address == address);
		}
	}

	public class BluetoothManager : Java.Lang.Object
	{
		public static readonly BluetoothManager Instance = new BluetoothManager();
		public BluetoothAdapter Adapter => BluetoothAdapter.DefaultAdapter;

		public BluetoothGattServer OpenGattServer(Context context, BluetoothGattServerCallback callback)
		{
			if (!Radio.Enabled)
				return null;
			var server = new BluetoothGattServer(callback);
			Radio.Servers.Add(server);
			return server;
		}
	}

	public class BluetoothAdapter : Java.Lang.Object
	{
		public const string ActionStateChanged = "android.bluetooth.adapter.action.STATE_CHANGED";
		public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";
		public const string ExtraState = "android.bluetooth.adapter.extra.STATE";

		public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

		readonly Dictionary<ILeScanCallback, BluetoothLeScanner.Scan> leScans = new Dictionary<ILeScanCallback, BluetoothLeScanner.Scan>();

		public bool IsEnabled => Radio.Enabled;
		public State State => Radio.Enabled ? State.On : State.Off;
		public string Name => Radio.Name;
		public BluetoothLeScanner BluetoothLeScanner => Radio.Enabled ? BluetoothLeScanner.Instance : null;
		public BluetoothLeAdvertiser BluetoothLeAdvertiser => Radio.Enabled ? BluetoothLeAdvertiser.Instance : null;

		/// <summary>
		/// Always true and applied at once, unlike Android, which returns false while the adapter
		/// is off.
		/// </summary>
		public bool SetName(string name) { Radio.Name = name; return true; }

		public bool StartLeScan(ILeScanCallback callback)
		{
			if (!Radio.Enabled)
				return false;
			lock (leScans) {
				if (leScans.ContainsKey(callback))
					return false;
				leScans[callback] = BluetoothLeScanner.Scan.Begin((peer, record) => callback.OnLeScan(peer.Device, peer.Rssi, record));
			}
			return true;
		}

		public void StopLeScan(ILeScanCallback callback)
		{
			lock (leScans) {
				if (leScans.Remove(callback, out var scan))
					scan.Stop();
			}
		}

		public interface ILeScanCallback
		{
			void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord);
		}
	}

	public class BluetoothDevice : Java.Lang.Object
	{
		internal BluetoothDevice(Peer peer) { Peer = peer; }
		internal Peer Peer { get; }
		public string Address => Peer.Address;
		public string Name => Peer.Name;

		/// <summary>
		/// autoConnect is ignored: one attempt is made 30 ms later, and it fails with status 133 if
		/// the peer is unreachable, unlike Android, where autoConnect true waits for the device to
		/// come into range.
		/// </summary>
		public BluetoothGatt ConnectGatt(Context context, bool autoConnect, BluetoothGattCallback callback)
		{
			if (!Radio.Enabled)
				return null;
			var gatt = new BluetoothGatt(this, callback);
			gatt.Open();
			return gatt;
		}

		public override bool Equals(object obj) => obj is BluetoothDevice other && other.Address == Address;
		public override int GetHashCode() => Address.GetHashCode();
		public override string ToString() => Address;
	}

	public class BluetoothGattDescriptor : Java.Lang.Object
	{
		public static readonly IList<byte> EnableNotificationValue = new byte[] { 1, 0 };
		public static readonly IList<byte> DisableNotificationValue = new byte[] { 0, 0 };
		byte[] value;

		public BluetoothGattDescriptor(UUID uuid, GattDescriptorPermission permissions) { Uuid = uuid; Permissions = permissions; }
		public UUID Uuid { get; }
		public GattDescriptorPermission Permissions { get; }
		public BluetoothGattCharacteristic Characteristic { get; internal set; }
		public byte[] GetValue() => value;
		public bool SetValue(byte[] value) { this.value = value; return true; }
	}

	public class BluetoothGattCharacteristic : Java.Lang.Object
	{
		byte[] value;
		readonly List<BluetoothGattDescriptor> descriptors = new List<BluetoothGattDescriptor>();

		public BluetoothGattCharacteristic(UUID uuid, GattProperty properties, GattPermission permissions)
		{
			Uuid = uuid;
			Properties = properties;
			Permissions = permissions;
		}

		public UUID Uuid { get; }
		public GattProperty Properties { get; }
		public GattPermission Permissions { get; }
		public BluetoothGattService Service { get; internal set; }
		public IList<BluetoothGattDescriptor> Descriptors => descriptors;
		internal bool Notifying { get; set; }

		public bool AddDescriptor(BluetoothGattDescriptor descriptor)
		{
			descriptor.Characteristic = this;
			descriptors.Add(descriptor);
			return true;
		}

		public byte[] GetValue() { lock (this) return value; }
		public bool SetValue(byte[] value) { lock (this) this.value = value; return true; }
		public bool SetValue(string value) => SetValue(System.Text.Encoding.UTF8.GetBytes(value));
		public string GetStringValue(int offset)
		{
			var bytes = GetValue();
			return bytes == null || offset >= bytes.Length ? null : System.Text.Encoding.UTF8.GetString(bytes, offset, bytes.Length - offset);
		}

		/// <summary>A copy with the same uuid, properties and descriptors, for a new connection.</summary>
		internal BluetoothGattCharacteristic Copy()
		{
			var copy = new BluetoothGattCharacteristic(Uuid, Properties, Permissions);
			foreach (var d in descriptors)
				copy.AddDescriptor(new BluetoothGattDescriptor(d.Uuid, d.Permissions));
			return copy;
		}
	}

	public class BluetoothGattService : Java.Lang.Object
	{
		readonly List<BluetoothGattCharacteristic> characteristics = new List<BluetoothGattCharacteristic>();
		public BluetoothGattService(UUID uuid, GattServiceType serviceType) { Uuid = uuid; Type = serviceType; }
		public UUID Uuid { get; }
		public GattServiceType Type { get; }
		public IList<BluetoothGattCharacteristic> Characteristics => characteristics;

		public bool AddCharacteristic(BluetoothGattCharacteristic characteristic)
		{
			characteristic.Service = this;
			characteristics.Add(characteristic);
			return true;
		}

		public BluetoothGattCharacteristic GetCharacteristic(UUID uuid) => characteristics.FirstOrDefault(c => c.Uuid.Equals(uuid));
	}

	public abstract class BluetoothGattCallback : Java.Lang.Object
	{
		public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState) { }
		public virtual void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status) { }
		public virtual void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }
		public virtual void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }
		public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) { }
		public virtual void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status) { }
	}

	/// <summary>A connection from the phone to a peer's GATT server.</summary>
	public class BluetoothGatt : Java.Lang.Object
	{
		readonly BluetoothGattCallback callback;
		readonly SerialQueue queue = new SerialQueue();
		readonly List<BluetoothGattService> services = new List<BluetoothGattService>();
		bool connected, closed;

		internal BluetoothGatt(BluetoothDevice device, BluetoothGattCallback callback)
		{
			Device = device;
			this.callback = callback;
		}

		public BluetoothDevice Device { get; }
		public IList<BluetoothGattService> Services => services;
		public bool IsConnected => connected;

		internal void Open()
		{
			queue.Enqueue(() => {
				if (closed)
					return;
				var peer = Device.Peer;
				bool reachable;
				lock (Radio.Peers)
					reachable = Radio.Enabled && Radio.Peers.Contains(peer) && peer.Advertising && peer.AcceptConnection(this);
				if (!reachable) {
					callback.OnConnectionStateChange(this, (GattStatus)133, ProfileState.Disconnected);
					return;
				}
				connected = true;
				lock (Radio.Connections)
					Radio.Connections.Add(this);
				callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Connected);
			}, 30);
		}

		bool Check()
		{
			return connected && !closed;
		}

		public bool Connect()
		{
			if (closed)
				return false;
			Open();
			return true;
		}

		public bool DiscoverServices()
		{
			if (!Check())
				return false;
			queue.Enqueue(() => {
				if (!Check())
					return;
				services.Clear();
				services.AddRange(Device.Peer.CreateServices());
				callback.OnServicesDiscovered(this, GattStatus.Success);
			});
			return true;
		}


		/// <summary>
		/// Requests are queued and answered in turn, unlike Android, which returns false while
		/// another GATT operation is pending or when the characteristic lacks the read property.
		/// </summary>
		public bool ReadCharacteristic(BluetoothGattCharacteristic characteristic)
		{
			if (!Check())
				return false;
			queue.Enqueue(() => {
				if (!Check())
					return;
				var status = Device.Peer.OnRead(this, characteristic);
				callback.OnCharacteristicRead(this, characteristic, status);
			});
			return true;
		}

		/// <summary>
		/// Neither the characteristic's write properties nor a pending operation are checked here,
		/// unlike Android, which returns false in either case.
		/// </summary>
		public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic)
		{
			if (!Check())
				return false;
			var value = characteristic.GetValue();
			queue.Enqueue(() => {
				if (!Check())
					return;
				var status = Device.Peer.OnWrite(this, characteristic, value);
				callback.OnCharacteristicWrite(this, characteristic, status);
			});
			return true;
		}

		public bool WriteDescriptor(BluetoothGattDescriptor descriptor)
		{
			if (!Check())
				return false;
			var value = descriptor.GetValue();
			queue.Enqueue(() => {
				if (!Check())
					return;
				var status = Device.Peer.OnDescriptorWrite(this, descriptor, value);
				callback.OnDescriptorWrite(this, descriptor, status);
			});
			return true;
		}

		public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
		{
			characteristic.Notifying = enable;
			return true;
		}

		/// <summary>The peer notifies a characteristic: its value changes and, where notifications are
		/// on, the app hears of it.</summary>
		public void Notify(UUID uuid, byte[] value)
		{
			queue.Enqueue(() => {
				if (!Check())
					return;
				var characteristic = services.SelectMany(s => s.Characteristics).FirstOrDefault(c => c.Uuid.Equals(uuid));
				if (characteristic == null || !characteristic.Notifying)
					return;
				characteristic.SetValue(value);
				callback.OnCharacteristicChanged(this, characteristic);
			});
		}

		/// <summary>The peer or the radio drops the link.</summary>
		public void Drop()
		{
			queue.Enqueue(() => {
				if (!connected)
					return;
				Disconnected();
				if (!closed)
					callback.OnConnectionStateChange(this, (GattStatus)8, ProfileState.Disconnected);
			});
		}

		void Disconnected()
		{
			connected = false;
			lock (Radio.Connections)
				Radio.Connections.Remove(this);
			Device.Peer.OnDisconnected(this);
		}

		public void Disconnect()
		{
			queue.Enqueue(() => {
				if (!connected)
					return;
				Disconnected();
				if (!closed)
					callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Disconnected);
			});
		}

		public void Close()
		{
			closed = true;
			queue.Enqueue(() => {
				if (connected)
					Disconnected();
			});
		}
	}

	public abstract class BluetoothGattServerCallback : Java.Lang.Object
	{
		public virtual void OnConnectionStateChange(BluetoothDevice device, ProfileState status, ProfileState newState) { }
		public virtual void OnServiceAdded(GattStatus status, BluetoothGattService service) { }
		public virtual void OnCharacteristicReadRequest(BluetoothDevice device, int requestId, int offset, BluetoothGattCharacteristic characteristic) { }
		public virtual void OnCharacteristicWriteRequest(BluetoothDevice device, int requestId, BluetoothGattCharacteristic characteristic, bool preparedWrite, bool responseNeeded, int offset, byte[] value) { }
		public virtual void OnDescriptorReadRequest(BluetoothDevice device, int requestId, int offset, BluetoothGattDescriptor descriptor) { }
		public virtual void OnDescriptorWriteRequest(BluetoothDevice device, int requestId, BluetoothGattDescriptor descriptor, bool preparedWrite, bool responseNeeded, int offset, byte[] value) { }
		public virtual void OnNotificationSent(BluetoothDevice device, GattStatus status) { }
	}

	/// <summary>The phone's own GATT server, which a peer acting as a central connects to.</summary>
	public class BluetoothGattServer : Java.Lang.Object
	{
		readonly BluetoothGattServerCallback callback;
		readonly SerialQueue queue = new SerialQueue();
		readonly List<BluetoothGattService> services = new List<BluetoothGattService>();
		readonly List<Peer> centrals = new List<Peer>();
		readonly Dictionary<int, TaskCompletionSource<(GattStatus, byte[])>> pending = new Dictionary<int, TaskCompletionSource<(GattStatus, byte[])>>();
		int nextRequest;

		internal BluetoothGattServer(BluetoothGattServerCallback callback) { this.callback = callback; }

		public IList<BluetoothGattService> Services => services;

		public bool AddService(BluetoothGattService service)
		{
			services.Add(service);
			queue.Enqueue(() => callback.OnServiceAdded(GattStatus.Success, service));
			return true;
		}

		BluetoothGattCharacteristic Find(UUID uuid) => services.SelectMany(s => s.Characteristics).FirstOrDefault(c => c.Uuid.Equals(uuid));

		/// <summary>A central connects (called by the peer).</summary>
		public void Connect(Peer central)
		{
			queue.Enqueue(() => {
				if (!Radio.Enabled)
					return;
				lock (centrals)
					centrals.Add(central);
				// The status argument is ProfileState.Connected here, unlike Android, which passes
				// a GATT status code, 0 on success.
				callback.OnConnectionStateChange(central.Device, ProfileState.Connected, ProfileState.Connected);
			});
		}

		/// <summary>A central writes a characteristic; the task ends with the app's response.</summary>
		public Task<(GattStatus status, byte[] value)> Write(Peer central, UUID uuid, byte[] value)
		{
			var answer = new TaskCompletionSource<(GattStatus, byte[])>(TaskCreationOptions.RunContinuationsAsynchronously);
			queue.Enqueue(() => {
				var characteristic = Find(uuid);
				lock (centrals) {
					if (characteristic == null || !centrals.Contains(central)) {
						answer.TrySetResult((GattStatus.Failure, null));
						return;
					}
				}
				var id = Interlocked.Increment(ref nextRequest);
				lock (pending)
					pending[id] = answer;
				callback.OnCharacteristicWriteRequest(central.Device, id, characteristic, false, true, 0, value);
			});
			return answer.Task;
		}

		/// <summary>
		/// device and offset are ignored here, and the request id alone picks the waiting write,
		/// unlike Android, which sends the response to the given device.
		/// </summary>
		public bool SendResponse(BluetoothDevice device, int requestId, GattStatus status, int offset, byte[] value)
		{
			TaskCompletionSource<(GattStatus, byte[])> answer;
			lock (pending) {
				if (!pending.Remove(requestId, out answer))
					return false;
			}
			answer.TrySetResult((status, value));
			return true;
		}

		/// <summary>
		/// confirm is ignored, so indications and notifications act alike here, unlike Android,
		/// where confirm true sends an indication the central must acknowledge.
		/// </summary>
		public bool NotifyCharacteristicChanged(BluetoothDevice device, BluetoothGattCharacteristic characteristic, bool confirm)
		{
			var peer = device.Peer;
			lock (centrals) {
				if (!centrals.Contains(peer))
					return false;
			}
			var value = characteristic.GetValue();
			queue.Enqueue(() => {
				peer.OnNotified(this, characteristic, value);
				callback.OnNotificationSent(device, GattStatus.Success);
			});
			return true;
		}

		public void CancelConnection(BluetoothDevice device)
		{
			queue.Enqueue(() => {
				lock (centrals) {
					if (!centrals.Remove(device.Peer))
						return;
				}
				device.Peer.OnServerDisconnected(this);
				// As on connect, the status argument is ProfileState.Connected rather than a GATT
				// status code.
				callback.OnConnectionStateChange(device, ProfileState.Connected, ProfileState.Disconnected);
			});
		}

		/// <summary>A central leaves (called by the peer).</summary>
		public void Disconnect(Peer central) => CancelConnection(central.Device);

		internal void DropAll()
		{
			List<Peer> all;
			lock (centrals)
				all = centrals.ToList();
			foreach (var peer in all)
				CancelConnection(peer.Device);
		}

		public void Close()
		{
			DropAll();
			Radio.Servers.Remove(this);
		}
	}
}

namespace Android.Bluetooth.LE
{
	public enum ScanCallbackType { AllMatches = 1, FirstMatch = 2, MatchLost = 4 }
	public enum ScanFailure { AlreadyStarted = 1, ApplicationRegistrationFailed = 2, InternalError = 3, FeatureUnsupported = 4 }
	public enum AdvertiseMode { LowPower = 0, Balanced = 1, LowLatency = 2 }
	public enum AdvertiseTx { PowerUltraLow = 0, PowerLow = 1, PowerMedium = 2, PowerHigh = 3 }
	public enum AdvertiseFailure { DataTooLarge = 1, TooManyAdvertisers = 2, AlreadyStarted = 3, InternalError = 4, FeatureUnsupported = 5 }

	public class ScanRecord : Java.Lang.Object
	{
		readonly byte[] bytes;
		internal ScanRecord(byte[] bytes) { this.bytes = bytes; }
		public byte[] GetBytes() => bytes;
	}

	public class ScanResult : Java.Lang.Object
	{
		internal ScanResult(BluetoothDevice device, int rssi, ScanRecord record) { Device = device; Rssi = rssi; ScanRecord = record; }
		public BluetoothDevice Device { get; }
		public int Rssi { get; }
		public ScanRecord ScanRecord { get; }
	}

	public abstract class ScanCallback : Java.Lang.Object
	{
		public virtual void OnScanResult(ScanCallbackType callbackType, ScanResult result) { }
		public virtual void OnScanFailed(ScanFailure errorCode) { }
	}

	public class BluetoothLeScanner : Java.Lang.Object
	{
		internal static readonly BluetoothLeScanner Instance = new BluetoothLeScanner();
		static readonly Dictionary<ScanCallback, Scan> scans = new Dictionary<ScanCallback, Scan>();
		static readonly List<Scan> running = new List<Scan>();

		/// <summary>A running scan: every half second it reports each advertising peer in range.</summary>
		internal class Scan
		{
			volatile bool stopped;
			public static Scan Begin(Action<Peer, byte[]> report)
			{
				var scan = new Scan();
				lock (running)
					running.Add(scan);
				new Thread(() => {
					// Results start arriving a moment after the scan starts, as over the air.
					Thread.Sleep(100);
					while (!scan.stopped && Radio.Enabled) {
						List<Peer> peers;
						lock (Radio.Peers)
							peers = Radio.Peers.Where(p => p.Advertising).ToList();
						foreach (var peer in peers) {
							if (scan.stopped)
								break;
							try { report(peer, peer.AdvertisingRecord); } catch (Exception e) { Console.WriteLine("Scan callback: uncaught " + e); }
						}
						Thread.Sleep(500);
					}
				}) { IsBackground = true, Name = "scan" }.Start();
				return scan;
			}
			public void Stop()
			{
				stopped = true;
				lock (running)
					running.Remove(this);
			}
		}

		internal static void StopAll()
		{
			lock (running)
				foreach (var scan in running.ToList())
					scan.Stop();
			lock (scans)
				scans.Clear();
		}

		public void StartScan(ScanCallback callback)
		{
			lock (scans) {
				if (scans.ContainsKey(callback)) {
					ThreadPool.QueueUserWorkItem(_ => callback.OnScanFailed(ScanFailure.AlreadyStarted));
					return;
				}
				scans[callback] = Scan.Begin((peer, record) => callback.OnScanResult(ScanCallbackType.AllMatches, new ScanResult(peer.Device, peer.Rssi, new ScanRecord(record))));
			}
		}

		public void StopScan(ScanCallback callback)
		{
			lock (scans) {
				if (scans.Remove(callback, out var scan))
					scan.Stop();
			}
		}
	}

	public class AdvertiseSettings : Java.Lang.Object
	{
		public AdvertiseMode Mode { get; private set; }
		public bool IsConnectable { get; private set; }
		public int Timeout { get; private set; }
		public AdvertiseTx TxPowerLevel { get; private set; }

		public class Builder : Java.Lang.Object
		{
			readonly AdvertiseSettings settings = new AdvertiseSettings();
			public Builder SetAdvertiseMode(AdvertiseMode mode) { settings.Mode = mode; return this; }
			public Builder SetConnectable(bool connectable) { settings.IsConnectable = connectable; return this; }
			public Builder SetTimeout(int timeoutMillis) { settings.Timeout = timeoutMillis; return this; }
			public Builder SetTxPowerLevel(AdvertiseTx level) { settings.TxPowerLevel = level; return this; }
			public AdvertiseSettings Build() => settings;
		}
	}

	public class AdvertiseData : Java.Lang.Object
	{
		public bool IncludeDeviceName { get; private set; }
		public bool IncludeTxPowerLevel { get; private set; }

		public class Builder : Java.Lang.Object
		{
			readonly AdvertiseData data = new AdvertiseData();
			public Builder SetIncludeDeviceName(bool include) { data.IncludeDeviceName = include; return this; }
			public Builder SetIncludeTxPowerLevel(bool include) { data.IncludeTxPowerLevel = include; return this; }
			public AdvertiseData Build() => data;
		}
	}

	public abstract class AdvertiseCallback : Java.Lang.Object
	{
		public virtual void OnStartSuccess(AdvertiseSettings settingsInEffect) { }
		public virtual void OnStartFailure(AdvertiseFailure errorCode) { }
	}

	/// <summary>Advertising makes the phone visible to the peers in range; one acting as a central
	/// may then connect to the phone's GATT server.</summary>
	public class BluetoothLeAdvertiser : Java.Lang.Object
	{
		internal static readonly BluetoothLeAdvertiser Instance = new BluetoothLeAdvertiser();
		static readonly List<AdvertiseCallback> advertising = new List<AdvertiseCallback>();

		/// <summary>
		/// Only IsConnectable is acted on, so a nonzero Timeout does not end advertising here,
		/// unlike Android, where advertising stops once the timeout passes.
		/// </summary>
		public void StartAdvertising(AdvertiseSettings settings, AdvertiseData data, AdvertiseCallback callback)
		{
			ThreadPool.QueueUserWorkItem(_ => {
				lock (advertising) {
					if (advertising.Contains(callback)) {
						callback.OnStartFailure(AdvertiseFailure.AlreadyStarted);
						return;
					}
					advertising.Add(callback);
				}
				callback.OnStartSuccess(settings);
				var server = Radio.Servers.LastOrDefault();
				List<Peer> peers;
				lock (Radio.Peers)
					peers = Radio.Peers.ToList();
				if (settings.IsConnectable && server != null)
					foreach (var peer in peers)
						peer.OnAdvertising(data.IncludeDeviceName ? Radio.Name : null, server);
			});
		}

		public void StopAdvertising(AdvertiseCallback callback)
		{
			lock (advertising) {
				if (!advertising.Remove(callback))
					return;
			}
			List<Peer> peers;
			lock (Radio.Peers)
				peers = Radio.Peers.ToList();
			foreach (var peer in peers)
				peer.OnAdvertisingStopped();
		}

		internal static void StopAll()
		{
			List<AdvertiseCallback> all;
			lock (advertising)
				all = advertising.ToList();
			foreach (var callback in all)
				Instance.StopAdvertising(callback);
		}
	}
}
