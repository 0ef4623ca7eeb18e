// A simulated motorised shade in the phone's radio range: it advertises, serves the GATT services
// the app expects (motor, time, device, battery, device information) and keeps its own state —
// position, name, group, timers, calibration, battery — answering every read and write as the
// shade's firmware would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using Android.Bluetooth;
using Java.Util;

namespace Phone
{
	public class Shade : Peer
	{
		const string Motor = "00001861-B87F-490C-92CB-11BA5EA5167C", State = "00001525-B87F-490C-92CB-11BA5EA5167C",
			Target = "00001526-B87F-490C-92CB-11BA5EA5167C", Control = "00001530-B87F-490C-92CB-11BA5EA5167C",
			Identify = "00001531-B87F-490C-92CB-11BA5EA5167C", TimerRequest = "00001527-B87F-490C-92CB-11BA5EA5167C",
			TimerResponse = "00001528-B87F-490C-92CB-11BA5EA5167C", Calibrate = "00001529-B87F-490C-92CB-11BA5EA5167C",
			Voltage = "0000BA71-B87F-490C-92CB-11BA5EA5167C", LowVoltage = "0000BA72-B87F-490C-92CB-11BA5EA5167C",
			TimeService = "00001554-B87F-490C-92CB-11BA5EA5167C", Time = "00001555-B87F-490C-92CB-11BA5EA5167C",
			DeviceService = "00001890-B87F-490C-92CB-11BA5EA5167C", Firmware = "00001891-B87F-490C-92CB-11BA5EA5167C",
			NameId = "00001892-B87F-490C-92CB-11BA5EA5167C", GroupId = "00001893-B87F-490C-92CB-11BA5EA5167C",
			BatteryService = "0000180f-0000-1000-8000-00805f9b34fb", Battery = "00002A19-0000-1000-8000-00805f9b34fb",
			InfoService = "0000180A-0000-1000-8000-00805f9b34fb", Software = "00002A28-0000-1000-8000-00805f9b34fb",
			Hardware = "00002A27-0000-1000-8000-00805f9b34fb", ClientConfig = "00002902-0000-1000-8000-00805f9b34fb";

		public class Timer
		{
			public int Id, Seconds, Schedule, Position;
			public bool Enabled;
		}

		readonly object gate = new object();
		readonly string address, advertised;
		readonly byte[] manufacturerId;
		int rssi, battery, position, moving, flashes, refuse;
		string software, hardware, name, group;
		readonly List<Timer> timers = new List<Timer>();
		readonly List<string> calibration = new List<string>();
		bool calibrationMode;
		long? clockOffset;
		BluetoothGatt link;
		System.Threading.Timer motor;

		public Shade(JsonElement s)
		{
			address = s.GetProperty("address").GetString();
			advertised = Get(s, "advertised", "RISE");
			var id = Get(s, "id", "000001");
			manufacturerId = Enumerable.Range(0, id.Length / 2).Select(i => Convert.ToByte(id.Substring(i * 2, 2), 16)).ToArray();
			rssi = s.TryGetProperty("rssi", out var r) ? r.GetInt32() : -40;
			battery = s.TryGetProperty("battery", out var b) ? b.GetInt32() : 75;
			software = Get(s, "software", "v1.4.0");
			hardware = Get(s, "hardware", "BLINDY_V9");
			// Stored as the app writes them: padded to 15 characters.
			name = Get(s, "name", "");
			name = name.Length == 0 ? name : name.PadRight(15);
			group = Get(s, "group", "");
			group = group.Length == 0 ? group : group.PadRight(15);
			position = s.TryGetProperty("position", out var p) ? p.GetInt32() : 0;
			refuse = s.TryGetProperty("refuse", out var f) ? f.GetInt32() : 0;
			if (s.TryGetProperty("timers", out var list))
				foreach (var t in list.EnumerateArray())
					timers.Add(new Timer {
						Id = t.GetProperty("id").GetInt32(),
						Seconds = (int)TimeSpan.Parse(t.GetProperty("time").GetString()).TotalSeconds,
						Schedule = t.GetProperty("days").GetInt32(),
						Position = t.TryGetProperty("position", out var tp) ? tp.GetInt32() : 0,
						Enabled = !t.TryGetProperty("enabled", out var e) || e.GetBoolean(),
					});
		}

		static string Get(JsonElement s, string key, string fallback) => s.TryGetProperty(key, out var v) ? v.GetString() : fallback;

		public override string Address => address;
		public override string Name => advertised;
		public override int Rssi { get { lock (gate) return rssi; } }

		/// <summary>Complete local name, then manufacturer data: company id, then the shade's id.</summary>
		public override byte[] AdvertisingRecord
		{
			get {
				var bytes = new List<byte>();
				var nameBytes = Encoding.ASCII.GetBytes(advertised);
				bytes.Add((byte)(nameBytes.Length + 1));
				bytes.Add(0x09);
				bytes.AddRange(nameBytes);
				bytes.Add((byte)(manufacturerId.Length + 3));
				bytes.Add(0xFF);
				bytes.AddRange(new byte[] { 0x59, 0x00 });
				bytes.AddRange(manufacturerId);
				bytes.Add(0);
				return bytes.ToArray();
			}
		}

		/// <summary>Drops as many fresh connections as its settings say ("refuse") before serving
		/// its services, then serves them.</summary>
		public override IList<BluetoothGattService> CreateServices()
		{
			lock (gate) {
				if (refuse > 0) {
					refuse--;
					link?.Drop();
					return new List<BluetoothGattService>();
				}
			}
			BluetoothGattService Service(string uuid, params BluetoothGattCharacteristic[] characteristics)
			{
				var service = new BluetoothGattService(UUID.FromString(uuid), GattServiceType.Primary);
				foreach (var c in characteristics)
					service.AddCharacteristic(c);
				return service;
			}
			BluetoothGattCharacteristic Char(string uuid, GattProperty properties)
			{
				var c = new BluetoothGattCharacteristic(UUID.FromString(uuid), properties, GattPermission.Read | GattPermission.Write);
				if (properties.HasFlag(GattProperty.Notify))
					c.AddDescriptor(new BluetoothGattDescriptor(UUID.FromString(ClientConfig), GattDescriptorPermission.Read | GattDescriptorPermission.Write));
				return c;
			}
			const GattProperty RW = GattProperty.Read | GattProperty.Write, RN = GattProperty.Read | GattProperty.Notify, W = GattProperty.Write;
			return new List<BluetoothGattService> {
				Service(Motor, Char(State, RN), Char(Target, W), Char(Control, W), Char(Identify, W), Char(TimerRequest, W),
					Char(TimerResponse, GattProperty.Notify), Char(Calibrate, W | GattProperty.Notify), Char(Voltage, GattProperty.Read), Char(LowVoltage, RN)),
				Service(TimeService, Char(Time, RW)),
				Service(DeviceService, Char(Firmware, W), Char(NameId, RW), Char(GroupId, RW)),
				Service(BatteryService, Char(Battery, RN)),
				Service(InfoService, Char(Software, GattProperty.Read), Char(Hardware, GattProperty.Read)),
			};
		}

		public override bool AcceptConnection(BluetoothGatt gatt)
		{
			lock (gate) {
				link = gatt;
				return true;
			}
		}

		public override void OnDisconnected(BluetoothGatt gatt)
		{
			lock (gate) {
				if (link == gatt)
					link = null;
			}
		}

		public bool Connected { get { lock (gate) return link != null; } }

		static byte[] Text15(string text) => Encoding.ASCII.GetBytes(text.Length == 0 ? new string(' ', 15) + "\0" : text);

		byte[] StateValue()
		{
			var value = new byte[17];
			value[0] = (byte)position;
			for (int i = 0; i < timers.Count && i < 8; i++)
				BitConverter.GetBytes((short)timers[i].Id).CopyTo(value, 1 + i * 2);
			return value;
		}

		public override GattStatus OnRead(BluetoothGatt gatt, BluetoothGattCharacteristic c)
		{
			lock (gate) {
				var value = c.Uuid.ToString().ToUpperInvariant() switch {
					var u when u == State => StateValue(),
					var u when u == NameId => Text15(name),
					var u when u == GroupId => Text15(group),
					var u when u == Battery.ToUpperInvariant() => new[] { (byte)battery },
					var u when u == Software.ToUpperInvariant() => Encoding.ASCII.GetBytes(software),
					var u when u == Hardware.ToUpperInvariant() => Encoding.ASCII.GetBytes(hardware),
					var u when u == Voltage || u == LowVoltage => new byte[] { 0 },
					var u when u == Time => BitConverter.GetBytes((int)(Now() - new DateTime(1970, 1, 1)).TotalSeconds),
					_ => null,
				};
				if (value == null)
					return GattStatus.ReadNotPermitted;
				c.SetValue(value);
				return GattStatus.Success;
			}
		}

		DateTime Now() => DateTime.Now.AddSeconds(clockOffset ?? 0);

		public override GattStatus OnWrite(BluetoothGatt gatt, BluetoothGattCharacteristic c, byte[] value)
		{
			if (value == null || value.Length == 0)
				return GattStatus.InvalidAttributeLength;
			lock (gate) {
				var uuid = c.Uuid.ToString().ToUpperInvariant();
				switch (uuid) {
				case Target:
					StopMotor();
					position = Math.Min(100, (int)value[0]);
					Notify(State, StateValue());
					break;
				case Control:
					if (value[0] == 0x69 || value[0] == 0x96)
						StartMotor(value[0] == 0x69 ? -10 : 10);
					else
						StopMotor();
					break;
				case Identify:
					flashes++;
					break;
				case Calibrate:
					OnCalibrate(value[0]);
					break;
				case Time:
					var seconds = BitConverter.ToInt32(value, 0);
					clockOffset = (long)(new DateTime(1970, 1, 1).AddSeconds(seconds) - DateTime.Now).TotalSeconds;
					break;
				case NameId:
					name = Encoding.ASCII.GetString(value);
					break;
				case GroupId:
					group = Encoding.ASCII.GetString(value);
					break;
				case Firmware:
					OnFirmware(gatt, value[0]);
					break;
				case TimerRequest:
					if (value.Length < 10)
						return GattStatus.InvalidAttributeLength;
					OnTimerRequest(value);
					break;
				default:
					return GattStatus.WriteNotPermitted;
				}
				return GattStatus.Success;
			}
		}

		void OnCalibrate(byte command)
		{
			switch (command) {
			case 0x76:
				calibrationMode = true;
				return;
			case 0x36:
				calibrationMode = false;
				return;
			case 0x86:
				StopMotor();
				Mark("auto");
				Notify(Calibrate, new byte[] { 0x31 });
				return;
			case 0x96:
				StopMotor();
				Mark("lowest");
				position = 100;
				Notify(Calibrate, new byte[] { 0x30 });
				return;
			case 0x69:
				StopMotor();
				Mark("highest");
				position = 0;
				Notify(Calibrate, new byte[] { 0x30 });
				return;
			default:
				Notify(Calibrate, new byte[] { 0xF0 });
				return;
			}
		}

		void Mark(string step)
		{
			if (!calibration.Contains(step))
				calibration.Add(step);
		}

		void OnFirmware(BluetoothGatt gatt, byte command)
		{
			switch (command) {
			case 0xB1:
				gatt.Drop();
				break;
			case 0x51:
				name = "";
				group = "";
				timers.Clear();
				calibration.Clear();
				Notify(State, StateValue());
				break;
			case 0x71:
				gatt.Drop();
				break;
			}
		}

		void OnTimerRequest(byte[] request)
		{
			var op = request[0];
			var id = BitConverter.ToInt16(request, 1);
			var existing = timers.FirstOrDefault(t => t.Id == id);
			bool ok;
			switch (op) {
			case 0x13:
				ok = existing == null && timers.Count < 8 && id != 0;
				if (ok) {
					timers.Add(Read(request));
					Notify(State, StateValue());
				}
				break;
			case 0x43:
				ok = existing != null;
				if (ok)
					timers[timers.IndexOf(existing)] = Read(request);
				break;
			case 0x23:
				ok = existing != null;
				if (ok) {
					timers.Remove(existing);
					Notify(State, StateValue());
				}
				break;
			case 0x63:
				ok = true;
				timers.Clear();
				Notify(State, StateValue());
				break;
			case 0x33:
				if (existing != null) {
					var reply = new List<byte> { 0x30, 0x33 };
					reply.AddRange(BitConverter.GetBytes((short)existing.Id));
					reply.AddRange(BitConverter.GetBytes(existing.Seconds));
					reply.Add((byte)existing.Schedule);
					reply.Add((byte)existing.Position);
					reply.Add((byte)(existing.Enabled ? 1 : 0));
					Notify(TimerResponse, reply.ToArray());
					return;
				}
				ok = false;
				break;
			default:
				ok = false;
				break;
			}
			var answer = new byte[] { (byte)(ok ? 0x30 : 0xF0), op, request[1], request[2] };
			Notify(TimerResponse, answer);
		}

		static Timer Read(byte[] request) => new Timer {
			Id = BitConverter.ToInt16(request, 1),
			Seconds = BitConverter.ToInt32(request, 3) % 86400,
			Schedule = request[7],
			Position = request[8],
			Enabled = request[9] != 0,
		};

		void Notify(string uuid, byte[] value) => link?.Notify(UUID.FromString(uuid), value);

		void StartMotor(int step)
		{
			StopMotor();
			moving = step;
			motor = new System.Threading.Timer(_ => {
				lock (gate) {
					if (moving == 0)
						return;
					position = Math.Max(0, Math.Min(100, position + moving));
					Notify(State, StateValue());
					if (position == 0 || position == 100)
						StopMotor();
				}
			}, null, 100, 100);
		}

		void StopMotor()
		{
			moving = 0;
			motor?.Dispose();
			motor = null;
		}

		/// <summary>One line of the phone's `shades` printout.</summary>
		public string Describe()
		{
			lock (gate) {
				string Clean(string s) => s.TrimEnd(' ', '\0');
				var timerText = string.Join(", ", timers.Select(t => TimeSpan.FromSeconds(t.Seconds).ToString(@"hh\:mm") + " days " + t.Schedule + " to " + t.Position + (t.Enabled ? "" : " off")));
				return address + " " + advertised + ": name \"" + Clean(name) + "\" group \"" + Clean(group) + "\" position " + position
					+ " calibration [" + string.Join(" ", calibration) + (calibrationMode ? " mode" : "") + "] battery " + battery
					+ " timers [" + timerText + "] flashes " + flashes + (clockOffset == null ? "" : " clock " + Now().ToString("HH:mm"))
					+ (link != null ? " connected" : " not connected");
			}
		}
	}
}
