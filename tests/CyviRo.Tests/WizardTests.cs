/*
 * Main-path and naming tests of the setup wizard. A new shade is calibrated, named and put in a
 * new group; empty, non-ASCII and taken group names are refused; and a shade that is already set
 * up is either kept as it is or reset. Each test drives the wizard through taps, typing and waits,
 * then checks the printed screens and the shade dump. The dump lists name, group, position,
 * calibration steps, battery, timers and flash count.
 */
using Xunit;

namespace CyviRo.Tests
{
	public class WizardTests
	{
		/// <summary>
		/// Newline-separated commands passed as one Run argument. They close the banner, wait for
		/// the connect, then tap Next six times to reach the group page.
		/// </summary>
		const string ToSelectGroup = "tap Close\nwait 1000\ntap next_btn\ntap next_btn\ntap next_btn\ntap next_btn\ntap next_btn\ntap next_btn";

		[Fact]
		public void NewShadeIsCalibratedNamedAndPutInANewGroup ()
		{
			using var phone = new Phone (new { shades = new[] { Phone.Shade (1) } });
			// After the right-hand function, Next stays hidden until the center function is used.
			// At that point the dump has no 'position 0 ', which appears only once setup is
			// finished.
			var output = phone.Run ("tap Close", "wait 1000", "tap next_btn", "tap next_btn",
				"tap buttonWizardRightFunction", "wait 300", "tap buttonWizardCenterFunction", "shades",
				"tap next_btn", "tap next_btn", "tap buttonWizardCenterFunction", "tap next_btn", "tap buttonWizardCenterFunction", "tap next_btn",
				"tap buttonWizardCenterFunction", "type - Living", "tap buttonWizardCenterFunction", "tap next_btn", "tap done_btn", "wait 500", "shades");

			Assert.Contains ("textViewWizardHeader TextView \"Connected to a new RISE.\"", Phone.After (output, "wait 1000"));
			Assert.DoesNotContain ("next_btn", Phone.After (output, "tap buttonWizardRightFunction"));
			Assert.Contains ("next_btn Button \"Next\"", Phone.After (output, "tap buttonWizardCenterFunction", first: true));
			Assert.DoesNotContain ("position 0 ", Phone.After (output, "shades", first: true));
			Assert.Contains ("- RadioButton \"Living\" checked", Phone.After (output, "tap buttonWizardCenterFunction"));
			var main = Phone.After (output, "tap done_btn");
			Assert.Contains ("== DrawerMainActivity", main);
			Assert.Contains ("group_name_text TextView \"Living\"", main);
			// The finished shade is named Living1 after its group, with all three calibration
			// steps recorded, one flash and a live connection.
			Assert.Contains ("name \"Living1\" group \"Living\" position 0 calibration [auto lowest highest] battery 70 timers [] flashes 1 clock", Phone.After (output, "shades"));
			Assert.Contains (" connected", Phone.After (output, "shades"));
		}

		[Fact]
		public void EmptyNonAsciiAndTakenGroupNamesAreRefused ()
		{
			using var phone = new Phone (new { shades = new[] { Phone.Shade (1) } });
			var output = phone.Run (ToSelectGroup, "tap buttonWizardCenterFunction", "tap buttonWizardCenterFunction",
				"type - Küche", "tap buttonWizardCenterFunction", "type - Living", "tap buttonWizardCenterFunction",
				"tap buttonWizardCenterFunction", "type - LIVING", "tap buttonWizardCenterFunction", "type - Conservatory1");

			// Split on the center-function tap, so outputs[n] is what followed the nth tap. Index
			// 2 is the empty name, 3 the non-ASCII one, 4 Living accepted, and 6 LIVING refused as
			// taken, which shows the name check ignores case.
			var outputs = output.Split ("> tap buttonWizardCenterFunction\n");
			Assert.Contains ("toast: Group names must be 1 to 13 characters long.", outputs [2]);
			Assert.Contains ("toast: Group names can only use plain letters", outputs [3]);
			Assert.Contains ("- RadioButton \"Living\" checked", outputs [4]);
			Assert.Contains ("toast: A group with this name already exists.", outputs [6]);
			Assert.DoesNotContain ("next_btn", outputs [6]);
			// The edit row made anew after "Living" was added still has its handlers.
			Assert.Contains ("toast: Group names are limited to 13 characters", Phone.After (output, "type - Conservatory1"));
		}

		[Fact]
		public void PreconfiguredShadeKeepsItsGroupAndTimersWhenUsedAsItIs ()
		{
			using var phone = new Phone (new { shades = new[] { Phone.Shade (1, "Kitchen", position: 35, timers: Phone.Timer (3, "07:30", 62, 20)) } });
			var output = phone.Run ("tap Close", "wait 1000", "tap current_config_btn", "tap done_btn", "wait 500", "shades", "tap menu_right", "item list_view2 1");

			// The shade with a group is recognised, and keeping its setup leaves group, position
			// 35 and the 07:30 timer as they were. The main screen's seek bar reads 39 of 104 for
			// that position.
			Assert.Contains ("textViewWizardHeader TextView \"Connected to a shade that is already set up (\"Kitchen 1\").\"", Phone.After (output, "wait 1000"));
			Assert.Contains ("group_name_text TextView \"Kitchen\"", Phone.After (output, "tap done_btn"));
			Assert.Contains ("seekBar1 SeekBar 39/104", Phone.After (output, "tap done_btn"));
			Assert.Contains ("name \"Kitchen1\" group \"Kitchen\" position 35 calibration [] battery 70 timers [07:30 days 62 to 20]", Phone.After (output, "shades"));
			Assert.Contains ("time_text_view \"07:30\" | days_text_view \"Mon Tue Wed Thu Fri \"", Phone.After (output, "item list_view2 1"));
		}

		[Fact]
		public void PreconfiguredShadeIsResetWhenSetUpAgain ()
		{
			using var phone = new Phone (new { shades = new[] { Phone.Shade (1, "Kitchen", timers: Phone.Timer (3, "07:30", 62, 20)) } });
			var output = phone.Run ("tap Close", "wait 1000", "tap reconfig_btn", "button OK", "wait 500", "tap next_btn", "shades");

			// Setting the shade up again asks first, then restarts calibration and clears name,
			// group and timers.
			Assert.Contains ("dialog: Set up again?", Phone.After (output, "tap reconfig_btn"));
			Assert.Contains ("textViewWizardHeader TextView \"Center the shade on the window.\"", Phone.After (output, "wait 500"));
			Assert.Contains ("textViewWizardHeader TextView \"Attach the chain", Phone.After (output, "tap next_btn"));
			Assert.Contains ("name \"\" group \"\" position 0 calibration [] battery 70 timers []", Phone.After (output, "shades"));
		}
	}
}
