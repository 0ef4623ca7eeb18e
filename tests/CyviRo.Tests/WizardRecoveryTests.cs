/*
 * Recovery paths of the setup wizard on the simulated phone: failed connects, lost connections,
 * rescans, back navigation and a nearly empty battery. A shade can be told to refuse a number of
 * connect attempts. Each test reads the dialogs and screens printed after its commands.
 */
using System.Collections.Generic;
using Xunit;

namespace CyviRo.Tests
{
	public class WizardRecoveryTests
	{
		/// <summary>
		/// Sets a 'refuse' count in shade 1's settings. With 1, the first connect fails and the
		/// retry succeeds.
		/// </summary>
		static Dictionary<string, object> Refusing (int times)
		{
			var shade = Phone.Shade (1);
			shade ["refuse"] = times;
			return shade;
		}

		[Fact]
		public void FailedConnectOffersRetryWhichConnects ()
		{
			using var phone = new Phone (new { shades = new[] { Refusing (1) } });
			// The refused first connect offers Retry and Cancel, and Retry then reaches the
			// connected page.
			var output = phone.Run ("tap Close", "wait 1000", "button Retry", "wait 1000");

			var failed = Phone.After (output, "wait 1000", first: true);
			Assert.Contains ("dialog: Couldn't connect", failed);
			Assert.Contains ("buttons: [Retry] [Cancel]", failed);
			Assert.Contains ("textViewWizardHeader TextView \"Connected to a new RISE.\"", Phone.After (output, "wait 1000"));
		}

		[Fact]
		public void CancellingAFailedFirstSetupClosesTheApp ()
		{
			using var phone = new Phone (new { shades = new[] { Refusing (1) } });
			// With no group set up yet, cancelling closes the app instead of returning to a
			// screen.
			var output = phone.Run ("tap Close", "wait 1000", "button Cancel");

			Assert.StartsWith ("> button Cancel\n== (app closed)", Phone.After (output, "button Cancel"));
		}

		[Fact]
		public void LostConnectionShowsTheReconnectingDialog ()
		{
			using var phone = new Phone (new { shades = new[] { Phone.Shade (1) } });
			// Turning Bluetooth off mid-session shows a reconnecting dialog that can be cancelled,
			// and the shade is left not connected.
			var output = phone.Run ("tap Close", "wait 1000", "bluetooth off", "shades");

			Assert.Contains ("dialog: \n  Connection lost. Attempting to reconnect...\n  (working)\n  buttons: [Cancel]", Phone.After (output, "bluetooth off"));
			Assert.Contains (" not connected", Phone.After (output, "shades"));
		}

		[Fact]
		public void RescanDropsTheShadeAndFindsItAgain ()
		{
			using var phone = new Phone (new { shades = new[] { Phone.Shade (1) } });
			// Rescan drops the shade and connects it again, and its flash count reaches 2 (a
			// single setup leaves 1).
			var output = phone.Run ("tap Close", "wait 1000", "tap buttonWizardCenterFunction", "wait 1000", "shades");

			Assert.Contains ("textViewWizardHeader TextView \"Connected to a new RISE.\"", Phone.After (output, "wait 1000"));
			Assert.Contains ("flashes 2", Phone.After (output, "shades"));
		}

		[Fact]
		public void BackStepsToThePreviousPageAndFromTheFirstLeavesAFirstSetupInTheBackground ()
		{
			using var phone = new Phone (new { shades = new[] { Phone.Shade (1) } });
			// The first back from the page after Next returns to the connected page. A second
			// back, from that first page, sends the wizard to the background instead of closing
			// it, and open brings it back.
			var output = phone.Run ("tap Close", "wait 1000", "tap next_btn", "back", "back", "open");

			Assert.Contains ("textViewWizardHeader TextView \"Connected to a new RISE.\"", Phone.After (output, "back", first: true));
			Assert.StartsWith ("> back\n== WizardActivity (in background)", Phone.After (output, "back"));
			Assert.Contains ("== WizardActivity\n", Phone.After (output, "open"));
		}

		[Fact]
		public void NearlyEmptyBatteryIsReportedOnDetection ()
		{
			using var phone = new Phone (new { shades = new[] { Phone.Shade (1, battery: 3) } });
			var output = phone.Run ("tap Close", "wait 1000");

			// A battery reading of 3 appears as 4% in the dialog, and with no group yet only Scan
			// again is offered.
			Assert.Contains ("dialog: Battery almost empty\n  This shade's battery is at 4%.", Phone.After (output, "wait 1000"));
			Assert.Contains ("buttons: [Scan again]", Phone.After (output, "wait 1000"));

			// Once a group exists the dialog also offers Exit, which leaves the wizard and the flat shade.
			using var added = new Phone (new { shades = new[] { Phone.Shade (1, "Kitchen"), Phone.Shade (3, battery: 3) } }, Phone.TwoGroups);
			// Here the wizard is started from the first group's screen, and the flat shade 3 is
			// reported 1.5 s later.
			output = added.Run ("wait 1000", "tap menu_right", "item list_view2 0", "tap imageButtonRight", "wait 1500", "button Exit", "shades");
			Assert.Contains ("buttons: [Scan again] [Exit]", Phone.After (output, "wait 1500"));
			Assert.StartsWith ("> button Exit\n== DevicesActivity", Phone.After (output, "button Exit"));
			Assert.Matches ("C0:00:00:00:00:03 .* not connected", Phone.After (output, "shades"));
		}
	}
}
