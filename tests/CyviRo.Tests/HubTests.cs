/*
 * Tests the hub screen opened from the left drawer against a simulated hub, HUB-7. The settings
 * set the hub's networks, whether it reaches the internet and how many answers it gives. Each test
 * runs a command script and checks the screen or the "hub" status line printed after a command.
 */
using Xunit;

namespace CyviRo.Tests
{
	public class HubTests
	{
		/// <summary>
		/// answers defaults to int.MaxValue, so the hub falls silent only when a test passes a
		/// small count; Home is the joined network, and Guest takes the password "guest".
		/// </summary>
		static object Settings (bool internet = true, int answers = int.MaxValue) => new {
			shades = new[] { Phone.Shade (1, "Kitchen"), Phone.Shade (2, "Bedroom") },
			hub = new {
				id = "HUB-7",
				internet,
				answers,
				networks = new object[] { new { ssid = "Home", password = "secret", connected = true }, new { ssid = "Guest", password = "guest" } },
			},
		};

		[Fact]
		public void HubJoinsTheChosenNetworkAndIsLeftWithTheScreen ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			// Row 3 of the network list is Guest, after the ID row, the heading and Home; "type -
			// guest" fills the EditText that the password dialog prints with a "-".
			var output = phone.Run ("wait 1000", "tap menu_left", "item list_view 3", "wait 2000", "hub",
				"item gardelorConnectNetworks 3", "type - guest", "button OK", "wait 500", "hub", "back", "hub");

			Assert.Contains ("== GardelorConnectActivity", Phone.After (output, "item list_view 3"));
			Assert.Contains ("  [0] \"ID: HUB-7\"\n  [1] \"CHOOSE A WI-FI NETWORK:\"\n  [2] \"Home\" | \"Connected\"\n  [3] \"Guest\"", Phone.After (output, "wait 2000"));
			Assert.StartsWith ("> hub\nhub HUB-7: connected, Wi-Fi Home", Phone.After (output, "hub", first: true));
			Assert.Contains ("dialog: Enter Password\n  - EditText \"\"\n  buttons: [OK] [Cancel]", Phone.After (output, "item gardelorConnectNetworks 3"));
			Assert.Contains ("  [2] \"Guest\" | \"Connected\"\n  [3] \"Home\"", Phone.After (output, "wait 500"));
			// The third piece of a split on "> hub\n" is the text after the second hub command,
			// which After cannot pick because it takes only the first or the last; Insert puts the
			// prefix back for StartsWith.
			Assert.StartsWith ("> hub\nhub HUB-7: connected, Wi-Fi Guest", output.Split ("> hub\n") [2].Insert (0, "> hub\n"));
			Assert.Contains ("== DrawerMainActivity", Phone.After (output, "back"));
			// After back has left the hub screen, the hub reports itself disconnected.
			Assert.StartsWith ("> hub\nhub HUB-7: not connected", Phone.After (output, "hub"));
		}

		[Fact]
		public void WrongPasswordAndMissingInternetShowTheirErrors ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			var wrong = phone.Run ("wait 1000", "tap menu_left", "item list_view 3", "wait 2000", "item gardelorConnectNetworks 3", "type - nope", "button OK", "wait 500");
			Assert.Contains ("dialog: Error\n  GARDELOR Connect failed to connect to selected WiFi network.", Phone.After (wrong, "wait 500"));

			// With internet false the right password is accepted, yet the hub reports that it has
			// no network access.
			using var offline = new Phone (Settings (internet: false), Phone.TwoGroups);
			var noInternet = offline.Run ("wait 1000", "tap menu_left", "item list_view 3", "wait 2000", "item gardelorConnectNetworks 3", "type - guest", "button OK", "wait 500");
			Assert.Contains ("dialog: Error\n  GARDELOR Connect is connected to WiFi but unable to access network.", Phone.After (noInternet, "wait 500"));
		}

		[Fact]
		public void ScreenPausedBeforeTheHubConnectsLeavesNoLoaderNorAdvertising ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			// home and open come before any wait, so the screen is paused while the hub is still
			// connecting; after resuming, the list appears with no Connecting dialog left over.
			var resumed = phone.Run ("wait 1000", "tap menu_left", "item list_view 3", "home", "open", "wait 3000");
			Assert.Contains ("  [2] \"Home\" | \"Connected\"", Phone.After (resumed, "wait 3000"));
			Assert.DoesNotContain ("dialog: Connecting...", Phone.After (resumed, "wait 3000"));

			using var left = new Phone (Settings (), Phone.TwoGroups);
			// back leaves the screen before the hub connects, and the hub is still disconnected
			// once the connect time has passed.
			var output = left.Run ("wait 1000", "tap menu_left", "item list_view 3", "back", "wait 500", "home", "wait 3500", "hub");
			Assert.StartsWith ("> hub\nhub HUB-7: not connected", Phone.After (output, "hub"));
		}

		[Fact]
		public void HubThatFallsSilentIsReportedLostThirtySecondsAfterItsLastAnswer ()
		{
			using var phone = new Phone (Settings (answers: 1), Phone.TwoGroups);
			// With one answer allowed, no dialog shows during the first 32 seconds of waits (2000
			// + 30000 ms), and the lost-connection error is up by 44 seconds.
			var output = phone.Run ("wait 1000", "tap menu_left", "item list_view 3", "wait 2000", "wait 30000", "wait 12000", "button OK", "hub");

			Assert.DoesNotContain ("dialog:", Phone.After (output, "wait 30000"));
			Assert.Contains ("dialog: Error\n  Lost connection to GARDELOR Connect\n  buttons: [OK]", Phone.After (output, "wait 12000"));
			Assert.Contains ("== DrawerMainActivity", Phone.After (output, "button OK"));
			Assert.StartsWith ("> hub\nhub HUB-7: not connected", Phone.After (output, "hub"));
		}
	}
}
