// A simulated GARDELOR Connect hub: once the phone advertises, it connects to the phone's GATT
// server and writes its id, its Wi-Fi networks and its status; it joins the network the app sends
// when the password is right, answers pings (the first `answers` of them, if set), and leaves
// when told.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Android.Bluetooth;
using Java.Util;

namespace Phone
{
	public class Hub : Peer
	{
		const string Status = "11111111-1111-1111-1111-111111111111", Networks = "11111111-1111-1111-1111-111111111112",
			WlanAddress = "11111111-1111-1111-1111-111111111113", SelectNetwork = "11111111-1111-1111-1111-111111111114",
			Leave = "11111111-1111-1111-1111-111111111115", Ping = "11111111-1111-1111-1111-111111111116";

		class Network
		{
			public string Ssid, Password;
		}

		readonly object gate = new object();
		readonly string id;
		readonly List<Network> networks = new List<Network>();
		readonly bool internet;
		readonly int answers;
		string joined;
		BluetoothGattServer server;
		int pings;
		readonly List<string> heard = new List<string>();

		public Hub(JsonElement h)
		{
			id = h.TryGetProperty("id", out var i) ? i.GetString() : "HUB-0001";
			internet = !h.TryGetProperty("internet", out var net) || net.GetBoolean();
			answers = h.TryGetProperty("answers", out var a) ? a.GetInt32() : int.MaxValue;
			if (h.TryGetProperty("networks", out var list))
				foreach (var n in list.EnumerateArray()) {
					networks.Add(new Network { Ssid = n.GetProperty("ssid").GetString(), Password = n.TryGetProperty("password", out var p) ? p.GetString() : "" });
					if (n.TryGetProperty("connected", out var c) && c.GetBoolean())
						joined = n.GetProperty("ssid").GetString();
				}
		}

		public override string Address => "B0:00:00:00:00:01";
		public override string Name => "GARDELOR";
		public override bool Advertising => false;
		public override byte[] AdvertisingRecord => new byte[0];

		public override void OnAdvertising(string name, BluetoothGattServer phone)
		{
			lock (gate) {
				if (server != null)
					return;
				server = phone;
				heard.Add("found " + name);
			}
			phone.Connect(this);
			Task.Run(async () => {
				await Write(WlanAddress, Encoding.ASCII.GetBytes(id));
				for (int i = 0; i < networks.Count; i++)
					await Write(Networks, new[] { (byte)i }.Concat(Encoding.ASCII.GetBytes(networks[i].Ssid)).ToArray());
				string current;
				lock (gate)
					current = joined;
				await Write(Status, StatusValue(current == null ? 1 : internet ? 7 : 8, current ?? ""));
			});
		}

		static byte[] StatusValue(int code, string ssid) => new[] { (byte)code }.Concat(Encoding.ASCII.GetBytes(ssid)).ToArray();

		async Task Write(string uuid, byte[] value)
		{
			BluetoothGattServer phone;
			lock (gate)
				phone = server;
			if (phone == null)
				return;
			var (status, _) = await phone.Write(this, UUID.FromString(uuid), value);
			lock (gate)
				heard.Add("wrote " + uuid.Substring(uuid.Length - 1) + ": " + status);
		}

		public override void OnNotified(BluetoothGattServer phone, BluetoothGattCharacteristic characteristic, byte[] value)
		{
			var uuid = characteristic.Uuid.ToString();
			if (uuid == SelectNetwork && value != null && value.Length >= 2) {
				var index = value[0];
				var password = Encoding.ASCII.GetString(value, 2, Math.Min(value[1], value.Length - 2));
				var network = index < networks.Count ? networks[index] : null;
				int code;
				lock (gate) {
					if (network != null && network.Password == password) {
						joined = network.Ssid;
						code = internet ? 7 : 8;
					} else {
						joined = null;
						code = 2;
					}
					heard.Add("asked to join " + (network?.Ssid ?? "#" + index));
				}
				Task.Run(() => Write(Status, StatusValue(code, network?.Ssid ?? "")));
			} else if (uuid == Ping) {
				bool answer;
				lock (gate)
					answer = ++pings <= answers;
				if (answer)
					Task.Run(() => Write(Ping, new byte[] { 1 }));
			} else if (uuid == Leave) {
				phone.Disconnect(this);
			}
		}

		public override void OnServerDisconnected(BluetoothGattServer phone)
		{
			lock (gate) {
				if (server == phone)
					server = null;
				heard.Add("disconnected");
			}
		}

		public override void OnAdvertisingStopped() { }

		/// <summary>The phone's `hub` printout.</summary>
		public string Describe()
		{
			lock (gate)
				return "hub " + id + ": " + (server != null ? "connected" : "not connected") + ", Wi-Fi " + (joined ?? "none")
					+ (internet ? "" : " (no internet)") + ", networks " + string.Join(", ", networks.Select(n => n.Ssid)) + ", pings " + pings;
		}
	}
}
