using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;

// Each test runs a phone of its own, with timing on its screens: one at a time keeps them steady.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CyviRo.Tests
{
	/// <summary>
	/// Runs the phone (stubs/Phone) as its own process on a data folder of its own, feeds it
	/// commands and returns what it printed.
	/// </summary>
	public sealed class Phone : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
		public string Data => Path.Combine(Folder, "data");
		readonly object settings;

		public Phone(object settings = null, string template = null)
		{
			Directory.CreateDirectory(Folder);
			this.settings = settings ?? new { };
			if (template != null)
				foreach (var file in Directory.GetFiles(template, "*", SearchOption.AllDirectories)) {
					var copy = Path.Combine(Data, Path.GetRelativePath(template, file));
					Directory.CreateDirectory(Path.GetDirectoryName(copy));
					File.Copy(file, copy);
				}
		}

		static readonly Lazy<string> twoGroups = new Lazy<string>(() => {
			var phone = new Phone(new { shades = new[] { Shade(1, "Kitchen"), Shade(2, "Bedroom") } });
			phone.Run("tap Close", "wait 1000", "tap current_config_btn", "tap done_btn", "tap menu_right", "item list_view2 0",
				"tap imageButtonRight", "wait 1500", "tap current_config_btn", "tap done_btn", "back", "tap menu_left", "item list_view 1");
			return phone.Data;
		});

		/// <summary>A data folder where the app has the groups "Kitchen" (shade 1) and "Bedroom"
		/// (shade 2) set up, Kitchen selected; made once by running the wizard.</summary>
		public static string TwoGroups => twoGroups.Value;

		static string PhoneDll()
		{
			var dir = new DirectoryInfo(AppContext.BaseDirectory);
			var configuration = dir.Parent.Name;
			while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "Phone")))
				dir = dir.Parent;
			return Path.Combine(dir.FullName, "stubs", "Phone", "bin", configuration, "net10.0", "Phone.dll");
		}

		/// <summary>Starts the app, runs the commands and returns the printout.</summary>
		public string Run(params string[] commands)
		{
			var merged = JsonSerializer.SerializeToNode(settings).AsObject();
			merged["data"] = Data;
			var settingsPath = Path.Combine(Folder, "settings.json");
			File.WriteAllText(settingsPath, merged.ToJsonString());
			var start = new ProcessStartInfo("dotnet") {
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			};
			start.ArgumentList.Add(PhoneDll());
			start.ArgumentList.Add(settingsPath);
			using var process = Process.Start(start);
			var error = process.StandardError.ReadToEndAsync();
			process.StandardInput.Write(string.Join("\n", commands.Append("quit")) + "\n");
			process.StandardInput.Close();
			var output = process.StandardOutput.ReadToEnd();
			if (!process.WaitForExit(120000))
				process.Kill(true);
			File.WriteAllText(Path.Combine(Folder, "log.txt"), error.Result);
			return output;
		}

		/// <summary>Adds a shade to a group in the app's database, as the wizard would have.</summary>
		public void AddToGroup(int number, string group)
		{
			using var db = new SQLite.SQLiteConnection(Path.Combine(Data, "RiseDB.db"));
			db.Execute("INSERT INTO Device (Address, GroupName, DeviceName, ManufacturerID) VALUES (?, ?, ?, ?)",
				"C0:00:00:00:00:0" + number, group, group + " " + number, "a1b2c" + number);
		}

		/// <summary>A simulated shade for the settings.</summary>
		public static Dictionary<string, object> Shade (int number, string group = "", int battery = 70, int position = 0, params object[] timers)
		{
			return new Dictionary<string, object> {
				["address"] = "C0:00:00:00:00:0" + number,
				["id"] = "a1b2c" + number,
				["battery"] = battery,
				["position"] = position,
				["group"] = group,
				["name"] = group.Length > 0 ? group + number : "",
				["timers"] = timers,
			};
		}

		/// <summary>A timer as the shade holds it.</summary>
		public static object Timer (int id, string time, int days, int position) => new { id, time, days, position };

		/// <summary>The screen printed after the command (its last run, or its first with first
		/// set), up to the next command.</summary>
		public static string After(string output, string command, bool first = false)
		{
			var start = first ? output.IndexOf("> " + command + "\n", StringComparison.Ordinal) : output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal);
			if (start < 0)
				return "";
			var end = output.IndexOf("\n> ", start + 2, StringComparison.Ordinal);
			return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
		}

		public void Dispose()
		{
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}
}
