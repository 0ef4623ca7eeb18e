/*
 * Unit tests for the shared model types and helpers: trigger equality, ordering and validity,
 * firmware version parsing and comparison, Wi-Fi network ordering, millisecond/DateTime
 * conversion, and fetching weather from a local HTTP server. The networking tests start a fresh
 * HttpListener for each test. Its background loop records each request path and answers with a
 * status that the test chooses, so a test can check both the JSON it gets back and how many
 * attempts were made.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CyviRo;
using Xunit;

namespace CyviRo.Tests
{
	public class TriggerTests
	{
		/// <summary>
		/// Builds a trigger on a fixed January 2026 date. Second and day default to 0 and 1 so that
		/// tests can vary them and show that only hour, minute and the day flags matter.
		/// </summary>
		static Trigger At (int hour, int minute, Schedule days, int second = 0, int day = 1)
		{
			return new Trigger (1, new DateTime (2026, 1, day, hour, minute, second), 50, true, days);
		}

		[Fact]
		public void EqualOnlyAtSameHourAndMinuteOnASharedDay ()
		{
			// Mon|Tue against Tue shares Tuesday. The differing second (59) and date (day 20) are
			// ignored, so the two triggers are equal.
			Assert.True (At (7, 30, Schedule.Mon | Schedule.Tue).Equals (At (7, 30, Schedule.Tue, 59, 20)));
			Assert.False (At (7, 30, Schedule.Mon).Equals (At (7, 30, Schedule.Tue)));
			Assert.False (At (7, 30, Schedule.Mon).Equals (At (7, 31, Schedule.Mon)));
			Assert.False (At (7, 30, Schedule.Mon).Equals (At (8, 30, Schedule.Mon)));
		}

		[Fact]
		public void OrdersByHourThenMinuteOnly ()
		{
			// Sorting 9:00, 7:45 and 7:05 gives 7:05, 7:45, 9:00, read back as minutes 5, 45, 0;
			// the schedules Mon, Sun and Sat play no part.
			var list = new List<Trigger> { At (9, 0, Schedule.Mon), At (7, 45, Schedule.Sun), At (7, 5, Schedule.Sat) };
			list.Sort ();
			Assert.Equal (new[] { 5, 45, 0 }, list.ConvertAll (t => t.Time.Minute));
			// Same hour and minute compares as 0 even though schedule, second and date all differ.
			Assert.Equal (0, At (7, 30, Schedule.Mon, 10, 3).CompareTo (At (7, 30, Schedule.Fri, 50, 9)));
		}

		[Fact]
		public void ValidOnlyWithADay ()
		{
			// Both Schedule.Never and a default Trigger given Schedule.NoDays are invalid, while a
			// single day is enough to make a trigger valid.
			Assert.False (At (7, 30, Schedule.Never).IsValid ());
			Assert.False (new Trigger { Schedule = Schedule.NoDays }.IsValid ());
			Assert.True (At (7, 30, Schedule.Sat).IsValid ());
		}
	}

	public class RiseVersionTests
	{
		[Fact]
		public void ParsesDeviceVersionAfterItsLeadingLetter ()
		{
			// The parse keeps the three numeric parts after the leading 'v' and drops the '-rc'
			// suffix. A part that is not numeric throws instead.
			var version = RiseVersion.ParseDeviceVersion ("v1.12.3-rc");
			Assert.Equal ("v1.12.3", version.ToStringNoPathAndExtension ());
			Assert.Throws<FormatException> (() => RiseVersion.ParseDeviceVersion ("v1.x.3"));
		}

		[Fact]
		public void ParsesFileNamesWithAndWithoutPath ()
		{
			// The iOS parse keeps the folder and the extension but drops the file name up to the
			// version. The Android parse of the same name keeps no path, yet the two compare
			// equal, so the path plays no part in equality or ordering.
			var ios = RiseVersion.ParseIosVersion ("firmware/rise_app_v2.4.17.zip");
			Assert.Equal ("firmware/v2.4.17.zip", ios.ToString ());
			var android = RiseVersion.ParseAndroidVersion ("firmware/rise_app_v2.4.17.zip");
			Assert.Null (android.Path);
			Assert.True (android.Equals (ios));
			Assert.Equal (0, android.CompareTo (ios));
			// 2.4.17 sorts before 2.10.0, so the parts compare as numbers (4 < 10), not as text.
			Assert.True (android.CompareTo (RiseVersion.ParseAndroidVersion ("x_v2.10.0.zip")) < 0);
		}

		[Fact]
		public void MalformedFileNameKeepsWhatWasParsed ()
		{
			// Parsing stops at the non-numeric 'x'. The major 3 is kept, the other parts stay 0
			// and no extension is read.
			var version = RiseVersion.ParseAndroidVersion ("rise_v3.x.1.zip");
			Assert.Equal ("v3.0.0", version.ToStringNoPathAndExtension ());
			Assert.Null (version.Extension);
		}
	}

	public class WifiNetworkTests
	{
		[Fact]
		public void ConnectedFirstThenByIndex ()
		{
			// Network b is connected, so it sorts first despite having index 2; the rest follow by
			// index (a=1, c=3).
			var list = new List<WifiNetwork> {
				new WifiNetwork { Index = 3, Name = "c" },
				new WifiNetwork { Index = 1, Name = "a" },
				new WifiNetwork { Index = 2, Name = "b", IsConnected = true },
			};
			list.Sort ();
			Assert.Equal (new[] { "b", "a", "c" }, list.ConvertAll (n => n.Name));
			Assert.Equal (0, list [0].CompareTo (list [0]));
			// Equality looks only at Index, so networks with different names still compare equal.
			Assert.True (new WifiNetwork { Index = 1, Name = "x" }.Equals (new WifiNetwork { Index = 1, Name = "y" }));
		}
	}

	public class ExtensionsTests
	{
		[Fact]
		public void MillisecondsRoundTripThroughLocalTime ()
		{
			long ms = 1767225600123;
			// Conversion to local time must be exact to the millisecond, since the round trip has
			// to return the same count.
			DateTime local = ms.ToDateTime ();
			Assert.Equal (DateTimeKind.Local, local.Kind);
			Assert.Equal (ms, local.ToTotalMilliseconds ());
		}
	}

	public class NetworkingTests
	{
		/// <summary>
		/// Finds a free loopback port by letting the OS assign one to a TcpListener, then frees it
		/// for the HttpListener. The returned Uri carries a path and query that the tests expect
		/// the server to see unchanged.
		/// </summary>
		static (HttpListener, Uri) Serve (Func<HttpListenerContext, int> answer, List<string> seen)
		{
			var probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
			var listener = new HttpListener ();
			listener.Prefixes.Add ($"http://127.0.0.1:{port}/");
			listener.Start ();
			// Serves requests until the listener is stopped. At that point GetContextAsync throws
			// and the loop returns, which is why the tests dispose the listener with using.
			Task.Run (async () => {
				while (listener.IsListening) {
					HttpListenerContext context;
					try { context = await listener.GetContextAsync (); } catch { return; }
					// Locked because this background task fills the list while the test reads it.
					lock (seen) seen.Add (context.Request.Url.PathAndQuery);
					context.Response.StatusCode = answer (context);
					// Only a 200 answer gets a body: a small JSON with cod and main.temp that the
					// test reads back.
					if (context.Response.StatusCode == 200) {
						var body = Encoding.UTF8.GetBytes ("{\"cod\":200,\"main\":{\"temp\":21.5}}");
						context.Response.OutputStream.Write (body, 0, body.Length);
					}
					context.Response.Close ();
				}
			});
			return (listener, new Uri ($"http://127.0.0.1:{port}/weather?lat=1&lon=2"));
		}

		[Fact]
		public async Task NullUriGivesNull ()
		{
			Assert.Null (await Networking.GetWeatherJson (null));
		}

		[Fact]
		public async Task ReadsJsonFromTheServer ()
		{
			var seen = new List<string> ();
			var (listener, uri) = Serve (c => 200, seen);
			using (listener) {
				var json = await Networking.GetWeatherJson (uri);
				Assert.Equal (200, (int)json ["cod"]);
				Assert.Equal (21.5, (double)json ["main"] ["temp"]);
				Assert.Equal (new[] { "/weather?lat=1&lon=2" }, seen);
			}
		}

		[Fact]
		public async Task FailingServerGivesNullAfterFiveTries ()
		{
			var seen = new List<string> ();
			var (listener, uri) = Serve (c => 500, seen);
			using (listener) {
				// Every request gets a 500, so the client gives up and returns null; the server
				// counts five requests.
				Assert.Null (await Networking.GetWeatherJson (uri));
				Assert.Equal (5, seen.Count);
			}
		}
	}
}
