// A small weather service on loopback. The phone points the app's HTTP at it as its proxy, so the
// app's request goes out unchanged; the service answers it with the temperature and icon from the
// phone's settings and the day's sunrise and sunset for the asked latitude and longitude.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Phone
{
	public class Weather
	{
		readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		readonly double temperature;
		readonly string icon;
		readonly int status;

		public Weather(JsonElement w)
		{
			temperature = w.TryGetProperty("temp", out var t) ? t.GetDouble() : 18.5;
			icon = w.TryGetProperty("icon", out var i) ? i.GetString() : "01d";
			status = w.TryGetProperty("status", out var s) ? s.GetInt32() : 200;
		}

		public Uri Start()
		{
			listener.Start();
			Task.Run(Serve);
			return new Uri("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
		}

		async Task Serve()
		{
			while (true) {
				var client = await listener.AcceptTcpClientAsync();
				_ = Task.Run(() => Answer(client));
			}
		}

		void Answer(TcpClient client)
		{
			using (client) {
				var stream = client.GetStream();
				var reader = new StreamReader(stream, Encoding.ASCII);
				var requestLine = reader.ReadLine() ?? "";
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				var target = requestLine.Split(' ').Length > 1 ? requestLine.Split(' ')[1] : "";
				var body = Reply(target);
				var bytes = Encoding.UTF8.GetBytes(body);
				var head = Encoding.ASCII.GetBytes((status == 200 ? "HTTP/1.1 200 OK" : "HTTP/1.1 " + status + " Error")
					+ "\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(bytes, 0, bytes.Length);
			}
		}

		/// <summary>The service's answer to a query with lat and lon, as the app reads it.</summary>
		string Reply(string target)
		{
			var lat = Regex.Match(target, @"[?&]lat=(-?[0-9.]+)");
			var lon = Regex.Match(target, @"[?&]lon=(-?[0-9.]+)");
			if (status != 200 || !lat.Success || !lon.Success)
				return "{\"cod\":" + (status != 200 ? status : 400) + ",\"message\":\"no weather for this query\"}";
			var latitude = double.Parse(lat.Groups[1].Value, CultureInfo.InvariantCulture);
			var longitude = double.Parse(lon.Groups[1].Value, CultureInfo.InvariantCulture);
			var (sunrise, sunset) = SunTimes(DateTime.UtcNow.AddHours(longitude / 15).Date, latitude, longitude);
			return string.Format(CultureInfo.InvariantCulture,
				"{{\"cod\":200,\"main\":{{\"temp\":{0}}},\"weather\":[{{\"icon\":\"{1}\"}}],\"sys\":{{\"sunrise\":{2},\"sunset\":{3}}}}}",
				temperature, icon, sunrise, sunset);
		}

		/// <summary>Sunrise and sunset (seconds since 1970, UTC) for a day and place, by the
		/// standard solar declination and hour angle; polar day or night gives the day's ends.</summary>
		public static (long sunrise, long sunset) SunTimes(DateTime dayUtc, double latitude, double longitude)
		{
			var dayOfYear = dayUtc.DayOfYear;
			var gamma = 2 * Math.PI / 365 * (dayOfYear - 1);
			var equationOfTime = 229.18 * (0.000075 + 0.001868 * Math.Cos(gamma) - 0.032077 * Math.Sin(gamma)
				- 0.014615 * Math.Cos(2 * gamma) - 0.040849 * Math.Sin(2 * gamma));
			var declination = 0.006918 - 0.399912 * Math.Cos(gamma) + 0.070257 * Math.Sin(gamma) - 0.006758 * Math.Cos(2 * gamma)
				+ 0.000907 * Math.Sin(2 * gamma) - 0.002697 * Math.Cos(3 * gamma) + 0.00148 * Math.Sin(3 * gamma);
			var phi = latitude * Math.PI / 180;
			var cosHourAngle = Math.Cos(90.833 * Math.PI / 180) / (Math.Cos(phi) * Math.Cos(declination)) - Math.Tan(phi) * Math.Tan(declination);
			var hourAngle = Math.Acos(Math.Max(-1, Math.Min(1, cosHourAngle))) * 180 / Math.PI;
			var noon = 720 - 4 * longitude - equationOfTime;
			var midnight = (long)(dayUtc - new DateTime(1970, 1, 1)).TotalSeconds;
			return (midnight + (long)((noon - 4 * hourAngle) * 60), midnight + (long)((noon + 4 * hourAngle) * 60));
		}
	}
}
