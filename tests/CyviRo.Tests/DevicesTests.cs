/*
 * Drives the app's list of shades in a group through a separate phone process. Each test starts a
 * Phone on a copy of the TwoGroups data folder, runs a command script, and uses Phone.After to
 * check the screen text printed after a given command. Settings lists the simulated shades.
 * Database changes stay in the Phone's data folder, so a second Run on the same Phone sees them.
 */
using Xunit;

namespace CyviRo.Tests
{
	public class DevicesTests
	{
		/// <summary>
		/// Kitchen is shade 1 with one timer (id 1, 07:30, days 62, position 20), and Bedroom is
		/// shade 2; api is the phone's API level, 23 unless given.
		/// </summary>
		static object Settings (int api = 23, params object[] extra)
		{
			var shades = new System.Collections.Generic.List<object> {
				Phone.Shade (1, "Kitchen", timers: Phone.Timer (1, "07:30", 62, 20)),
				Phone.Shade (2, "Bedroom"),
			};
			// Extra shades are simulated on the phone only, since the TwoGroups database knows
			// just shades 1 and 2.
			shades.AddRange (extra);
			return new { api, shades };
		}

		[Fact]
		public void ShadesAreListedFlashedAndDeleted ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			var output = phone.Run ("wait 1000", "tap menu_right", "item list_view2 0", "tap Kitchen 1", "shades",
				"tap imageButtonDevicesDelete", "button Delete", "wait 500", "shades", "tap menu_left");

			Assert.Contains ("textViewActionBarTitle TextView \"Edit group\"", Phone.After (output, "item list_view2 0"));
			Assert.Contains ("  [1] textViewDeviceName \"Kitchen 1\" | textViewBatteryPercentage \"93%\"", Phone.After (output, "item list_view2 0"));
			// With first: true this reads the printout from before the deletion; the later
			// "shades" printout shows the same shade with its name, group and timers emptied.
			Assert.Contains ("flashes 1", Phone.After (output, "shades", first: true));
			Assert.Contains ("dialog: Delete shade?\n  Do you want to remove the shade \"Kitchen 1\"?", Phone.After (output, "tap imageButtonDevicesDelete"));
			Assert.Contains ("name \"\" group \"\" position 0 calibration [] battery 70 timers [] flashes 1 clock", Phone.After (output, "shades"));
			Assert.Contains (" not connected\n", Phone.After (output, "shades"));
			// Kitchen held only shade 1, so removing it leaves Bedroom as the shown group.
			Assert.Contains ("group_name_text TextView \"Bedroom\"", Phone.After (output, "wait 500"));
			Assert.DoesNotContain ("Kitchen", Phone.After (output, "tap menu_left"));
		}

		[Fact]
		public void DeletingTheLastShadeOpensTheWizard ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			phone.Run ("wait 1000", "tap menu_right", "item list_view2 0", "tap imageButtonDevicesDelete", "button Delete", "wait 500");
			// The first Run removed Kitchen's only shade in the shared data folder, so this run
			// lists Bedroom's shade, and deleting it leaves no shade in any group.
			var output = phone.Run ("wait 1000", "tap menu_right", "item list_view2 0", "tap imageButtonDevicesDelete", "button Delete", "wait 500");

			Assert.Contains ("textViewDeviceName \"Bedroom 1\"", Phone.After (output, "item list_view2 0"));
			Assert.Contains ("== WizardActivity", Phone.After (output, "wait 500"));
		}

		[Fact]
		public void AddingAShadeStopsAtTheLimitOfTheApiLevel ()
		{
			using var old = new Phone (Settings (api: 18), Phone.TwoGroups);
			// Adds shades 3 to 5 as rows in the database only, giving Kitchen four shades together
			// with shade 1.
			for (int i = 3; i <= 5; i++)
				old.AddToGroup (i, "Kitchen");
			var output = old.Run ("wait 1000", "tap menu_right", "item list_view2 0", "tap imageButtonRight");
			Assert.Contains ("dialog: Error\n  The group \"Kitchen\" is full. A group can hold up to 4 shades.", Phone.After (output, "tap imageButtonRight"));

			using var current = new Phone (Settings (), Phone.TwoGroups);
			for (int i = 3; i <= 5; i++)
				current.AddToGroup (i, "Kitchen");
			// At API 23 the same four shades pass the check, and the add goes on to the wizard.
			Assert.Contains ("== WizardActivity", Phone.After (current.Run ("wait 1000", "tap menu_right", "item list_view2 0", "tap imageButtonRight"), "tap imageButtonRight"));
		}

		[Fact]
		public void TimersOfAShadeAddedWithItsSettingsAreWrittenToTheGroup ()
		{
			using var phone = new Phone (Settings (23, Phone.Shade (3, "Kitchen", timers: Phone.Timer (2, "21:00", 127, 100))), Phone.TwoGroups);
			var output = phone.Run ("wait 1000", "tap menu_right", "item list_view2 0", "tap imageButtonRight", "wait 1000",
				"tap current_config_btn", "tap done_btn", "wait 12000", "shades");

			Assert.Contains ("textViewDeviceName \"Kitchen 2\"", Phone.After (output, "tap done_btn"));
			// Index 0 is the "> shades" echo that After keeps, so [1] and [3] are checked as the
			// lines of the two Kitchen shades.
			var shades = Phone.After (output, "shades").Split ('\n');
			Assert.Contains ("timers [07:30 days 62 to 20", shades [1]);
			Assert.Contains ("21:00 days 127 to 100", shades [1]);
			Assert.Contains ("timers [07:30 days 62 to 20", shades [3]);
			Assert.Contains ("21:00 days 127 to 100", shades [3]);
			Assert.DoesNotContain (" off", shades [1] + shades [3]);
		}
	}
}
