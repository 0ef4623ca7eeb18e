// The phone: a stand-in for an Android phone running the app. It loads the app, starts it as
// Android would (through stubs/Android's host), prints each screen as text and takes typed taps
// from standard input, one command a line. See README for the commands and the settings file.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Android.Runtime;

namespace Phone
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			var screen = new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true };
			// The app's own log goes to standard error; standard output is the screen.
			Console.SetOut(Console.Error);

			var settingsPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "phone.json");
			var settings = Settings.Load(settingsPath);
			settings.Apply();

			var appDir = AppContext.BaseDirectory;
			Host.ResourceDir = Path.Combine(appDir, "Android", "Resources");
			Host.SystemIntent = SystemScreens.Open;
			var app = Assembly.Load("CyviRo.Android");
			Host.Start(app);
			Host.WaitIdle();
			Printer.Print(screen);

			string line;
			while ((line = Console.In.ReadLine()) != null) {
				var command = line.Trim();
				var hash = command.IndexOf('#');
				if (hash >= 0)
					command = command.Substring(0, hash).Trim();
				if (command.Length == 0)
					continue;
				if (command == "quit")
					break;
				screen.WriteLine("> " + command);
				try {
					Commands.Run(command, screen);
				} catch (Exception e) {
					var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
					screen.WriteLine("error: " + inner.Message);
					Console.Error.WriteLine(inner);
				}
				Host.WaitIdle();
				Printer.Print(screen);
			}
			return 0;
		}
	}

	/// <summary>The phone's settings: API level, Bluetooth, network, data folder, position, and the
	/// shades, hub and weather service it reaches.</summary>
	public class Settings
	{
		public int Api = 23;
		public bool Bluetooth = true;
		public bool Network = true;
		public string Data = "phone-data";
		public (double lat, double lon)? Location;
		public static readonly System.Collections.Generic.List<Shade> Shades = new System.Collections.Generic.List<Shade>();
		public static Hub Hub;
		Weather weather = new Weather(JsonDocument.Parse("{}").RootElement);

		public static Settings Load(string path)
		{
			var settings = new Settings();
			var root = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).RootElement;
			if (root.TryGetProperty("api", out var api))
				settings.Api = api.GetInt32();
			if (root.TryGetProperty("bluetooth", out var bluetooth))
				settings.Bluetooth = bluetooth.GetBoolean();
			if (root.TryGetProperty("network", out var network))
				settings.Network = network.GetBoolean();
			if (root.TryGetProperty("data", out var data))
				settings.Data = data.GetString();
			settings.Data = Path.GetFullPath(settings.Data, Path.GetDirectoryName(Path.GetFullPath(path)));
			if (root.TryGetProperty("location", out var location) && location.ValueKind == JsonValueKind.Object)
				settings.Location = (location.GetProperty("lat").GetDouble(), location.GetProperty("lon").GetDouble());
			if (root.TryGetProperty("shades", out var shades))
				foreach (var shade in shades.EnumerateArray())
					Shades.Add(new Shade(shade));
			if (root.TryGetProperty("hub", out var hub))
				Hub = new Hub(hub);
			if (root.TryGetProperty("weather", out var weather))
				settings.weather = new Weather(weather);
			return settings;
		}

		public void Apply()
		{
			Directory.CreateDirectory(Data);
			Host.DataDir = Data;
			// The app keeps its database in the user's documents folder: here, the data folder.
			Environment.SetEnvironmentVariable("HOME", Data);
			Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Data);
			Android.OS.Build.VERSION.SdkInt = (Android.OS.BuildVersionCodes)Api;
			Android.Bluetooth.Radio.SetEnabled(Bluetooth);
			Android.Net.ConnectivityManager.Online = Network;
			Android.Gms.Location.LocationServices.PhoneLocation = Location;
			Android.Bluetooth.Radio.Peers.AddRange(Shades);
			if (Hub != null)
				Android.Bluetooth.Radio.Peers.Add(Hub);
			// The app's HTTP goes through the weather service, as through a proxy.
			System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy(weather.Start());
		}
	}
}
