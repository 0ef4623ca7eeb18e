/*
 * Tests the main screen of the selected group: connecting shades and moving them with the seek
 * bar, the connecting snackbar, switching and deleting groups, battery warnings, Bluetooth, the
 * app going to the background, and the hidden debug log. Each test runs a fresh phone process on a
 * copy of TwoGroups, where Kitchen is selected. It reads the screens and the "shades" printout
 * with Phone.After.
 */
using System.IO;
using Xunit;

namespace CyviRo.Tests
{
	public class MainScreenTests
	{
		/// <summary>
		/// Kitchen starts at position 30 and Bedroom at 80; Shade takes no refuse parameter, so
		/// refuse is set on the dictionary it returns.
		/// </summary>
		static object Settings (int kitchenBattery = 70, int kitchenRefuses = 0, int bedroomBattery = 20)
		{
			var kitchen = Phone.Shade (1, "Kitchen", kitchenBattery, position: 30);
			kitchen ["refuse"] = kitchenRefuses;
			return new {
				shades = new[] { kitchen, Phone.Shade (2, "Bedroom", bedroomBattery, position: 80) },
				location = new { lat = 52.37, lon = 4.89 },
			};
		}

		[Fact]
		public void TheGroupConnectsAndTheSeekBarMovesItsShades ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			var output = phone.Run ("wait 1000", "seek seekBar1 54", "shades");

			// The bar reads position plus 4 out of 104: Kitchen at 30 shows 34, and seeking to 54
			// leaves the shade at 50.
			Assert.Contains ("seekBar1 SeekBar 34/104\n", Phone.After (output, "wait 1000"));
			Assert.Contains ("name \"Kitchen1\" group \"Kitchen\" position 50 ", Phone.After (output, "shades"));
			Assert.Contains ("clock", Phone.After (output, "shades"));
		}

		[Fact]
		public void ConnectingSnackbarOffersStopThenReconnectAndHelp ()
		{
			using var phone = new Phone (Settings (kitchenRefuses: 50), Phone.TwoGroups);
			var output = phone.Run ("wait 1000", "tap Stop", "tap Help");

			// Only Kitchen's shade is in the shown group, and with refuse at 50 it is still
			// unconnected after 1000 ms, so the count reads 0 of 1.
			Assert.Contains ("snackbar_text TextView \"0 of 1 shades connected\"\nAdditionalContent_LinearLayout LinearLayout\n- CustomButton \"Stop\"\n- CustomButton \"Help\"", Phone.After (output, "wait 1000"));
			Assert.Contains ("- CustomButton \"Reconnect\"", Phone.After (output, "tap Stop"));
			Assert.Contains ("dialog: Connection help", Phone.After (output, "tap Help"));
		}

		[Fact]
		public void LeftDrawerSwitchesTheGroup ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			// Row 0 of the drawer is the title, so "item list_view 0" is refused and the group
			// stays Kitchen; row 2 picks Bedroom, whose position 80 shows as 84.
			var output = phone.Run ("wait 1000", "tap menu_left", "item list_view 0", "item list_view 2", "wait 1000", "shades");

			Assert.Contains ("  [1] \"Kitchen\"\n  [2] \"Bedroom\"\n  [3] \"GARDELOR Connect\"", Phone.After (output, "tap menu_left"));
			Assert.Contains ("group_name_text TextView \"Bedroom\"", Phone.After (output, "wait 1000"));
			Assert.Contains ("seekBar1 SeekBar 84/104", Phone.After (output, "wait 1000"));
			Assert.DoesNotContain ("left_drawer", Phone.After (output, "wait 1000"));
			var shades = Phone.After (output, "shades");
			Assert.Matches ("Kitchen.* not connected\n.*Bedroom.* connected", shades);
			// The title row takes no tap.
			var title = Phone.After (output, "item list_view 0");
			Assert.Contains ("group_name_text TextView \"Kitchen\"", title);
			Assert.Contains ("item 0 of list_view takes no tap", title);
			// log.txt holds the standard error of the last Run, so this checks that the app
			// printed no exception during it.
			Assert.DoesNotContain ("Exception", File.ReadAllText (Path.Combine (phone.Folder, "log.txt")));
		}

		[Fact]
		public void AScanThatEndedEarlyLeavesTheNextGroupsScanItsTenSeconds ()
		{
			// Only Kitchen's shade is simulated, so the Bedroom scan after the switch finds
			// nothing: there is no dialog after 8500 ms, and the not-found dialog is up by 11000
			// ms, a full ten seconds.
			using var phone = new Phone (new { shades = new[] { Phone.Shade (1, "Kitchen") } }, Phone.TwoGroups);
			var output = phone.Run ("wait 3000", "tap menu_left", "item list_view 2", "wait 8500", "wait 2500");

			Assert.DoesNotContain ("dialog:", Phone.After (output, "wait 8500"));
			Assert.Contains ("dialog: Shades not found", Phone.After (output, "wait 2500"));
		}

		[Fact]
		public void DeletingAGroupShowsTheNextOneAndTheLastOpensTheWizard ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			var output = phone.Run ("wait 1000", "tap menu_right", "tap delete_button", "button Yes", "wait 500", "shades",
				"tap menu_right", "tap delete_button", "button Yes", "wait 500");

			Assert.Contains ("dialog: Delete group\n  Do you want to delete the group \"Kitchen\"?", Phone.After (output, "tap delete_button", first: true));
			var next = Phone.After (output, "wait 500", first: true);
			Assert.Contains ("group_name_text TextView \"Bedroom\"", next);
			Assert.Contains ("Kitchen1\" group \"Kitchen\" position 30 calibration [] battery 70 timers [] flashes 0 clock", Phone.After (output, "shades"));
			Assert.Contains ("not connected", Phone.After (output, "shades").Split ('\n') [1]);
			Assert.Contains ("== WizardActivity", Phone.After (output, "wait 500"));
			// A new Run restarts the app on the same data, which now holds no group, so the app
			// opens straight on the wizard.
			var second = phone.Run ("tap menu_left");
			Assert.StartsWith ("== WizardActivity", second);
		}

		[Fact]
		public void LowBatteryButtonOpensTheDevicesScreen ()
		{
			using var phone = new Phone (Settings (kitchenBattery: 20), Phone.TwoGroups);
			var output = phone.Run ("wait 1000", "tap low_battery_button");

			Assert.Contains ("low_battery_button ImageButton [low_battery]", Phone.After (output, "wait 1000"));
			// A battery of 20 shows as 26%, as DevicesTests sees 93% for 70.
			Assert.Contains ("textViewDeviceName \"Kitchen 1\" | textViewBatteryPercentage \"26%\"", Phone.After (output, "tap low_battery_button"));
		}

		[Fact]
		public void BatteryDropSinceTheBaselineAndAnEmptyBatteryAreWarned ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			var first = phone.Run ("wait 1000");
			Assert.DoesNotContain ("dialog:", first);

			// Using phone.Data as the template copies the folder the first run left behind, so
			// Kitchen's earlier 70 is the baseline for the new 40.
			using var dropped = new Phone (Settings (kitchenBattery: 40), phone.Data);
			Assert.Contains ("dialog: Battery dropped\n  The battery of \"Kitchen 1\" dropped", dropped.Run ("wait 1000"));

			using var empty = new Phone (Settings (bedroomBattery: 3), Phone.TwoGroups);
			Assert.Contains ("dialog: Low battery\n  The battery of \"Bedroom 1\" is almost empty.", empty.Run ("wait 1000", "tap menu_left", "item list_view 2", "wait 1000"));
		}

		[Fact]
		public void TurningBluetoothOffAsksToEnableItAndEnablingReconnects ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			// The prompt is SystemScreens' Bluetooth dialog; Allow turns the radio back on and
			// returns Ok to the app, which then reconnects.
			var output = phone.Run ("wait 1000", "bluetooth off", "wait 1500", "shades", "button Allow", "wait 1000", "shades");

			Assert.Contains ("dialog: Bluetooth permission request\n  An app wants to turn on Bluetooth.\n  buttons: [Allow] [Deny]", Phone.After (output, "wait 1500"));
			Assert.Contains ("Kitchen\" position 30 calibration [] battery 70 timers [] flashes 0 clock", Phone.After (output, "shades", first: true));
			Assert.Contains (" not connected", Phone.After (output, "shades", first: true).Split ('\n') [1]);
			Assert.EndsWith (" connected", Phone.After (output, "shades").Split ('\n') [1]);
			Assert.DoesNotContain (" not connected", Phone.After (output, "shades").Split ('\n') [1]);
		}

		[Fact]
		public void GoingToTheBackgroundDisconnectsAfterTwoSecondsAndComingBackReconnects ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			// After home, shade 1 is still connected at 1000 ms and disconnected by 2500 ms; open
			// reconnects it within 1000 ms.
			var output = phone.Run ("wait 1000", "home", "wait 1000", "shades", "wait 1500", "shades", "open", "wait 1000", "shades");

			// Pieces 1 to 3 follow the three "shades" commands, and the first line of each is
			// Kitchen's shade.
			var lines = output.Split ("> shades\n");
			Assert.DoesNotContain (" not connected", lines [1].Split ('\n') [0]);
			Assert.EndsWith (" not connected", lines [2].Split ('\n') [0]);
			Assert.DoesNotContain (" not connected", lines [3].Split ('\n') [0]);
		}

		[Fact]
		public void FiveTapsOnTheTitleOpenTheLogWhichIsSentByMail ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			var output = phone.Run ("wait 1000", "tap group_name_text", "tap group_name_text", "tap group_name_text", "tap group_name_text",
				"tap group_name_text", "tap DebugSendMailButton");

			// The last of the five title taps shows the debug screen with the log text.
			var log = Phone.After (output, "tap group_name_text");
			Assert.Contains ("== DebugActivity\nDebugSendMailButton Button \"Send\"\nDebugTextView2 TextView \"", log);
			Assert.Contains ("] *******************RAISING CONNECTED: C0:00:00:00:00:01", log);
			var mail = Phone.After (output, "tap DebugSendMailButton");
			// The chooser line comes from SystemScreens.Open, which prints the title, the mail
			// type, the recipients and the subject; only the start of the subject is checked.
			Assert.Contains ("opened: chooser \"Send mail...\" (message/rfc822)\n  to: debug@support.example\n  subject: RISE debug @ ", mail);
			Assert.Contains ("RAISING CONNECTED: C0:00:00:00:00:01", mail);
		}
	}
}
