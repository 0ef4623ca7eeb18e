/*
 * Timer tests on simulated shades in two groups: Kitchen gets the timers given and Bedroom gets
 * none. Each test drives the Kitchen group's triggers screen and then dumps the shades. That
 * checks both what the list shows and what the shades store, including refused timers and how
 * timers are made the same across a group when one member is away or when members disagree.
 */
using System.Linq;
using Xunit;

namespace CyviRo.Tests
{
	public class TimerTests
	{
		static object Settings (params object[] timers) => new {
			shades = new[] { Phone.Shade (1, "Kitchen", timers: timers), Phone.Shade (2, "Bedroom") },
		};

		[Fact]
		public void TimersAreListedAddedEditedAndDeletedOnTheShades ()
		{
			// The list puts the new 06:15 Sat timer (days 64, position 40) at [1] above 07:30, but
			// the shade keeps timers in the order they were added, so its dump reads 07:30 then
			// 06:15. Editing list item 2 therefore changes 07:30 to 09:30 and keeps its minute,
			// and deleting item 1 removes 06:15.
			using var phone = new Phone (Settings (Phone.Timer (1, "07:30", 62, 20)), Phone.TwoGroups);
			var output = phone.Run ("wait 1000", "tap menu_right", "item list_view2 1",
				"tap imageButtonRight", "item grid_days 6", "pick date_picker_hours 6", "pick date_picker_minut 15", "seek blinds_seekbar 40", "tap imagebutton_right", "wait 500", "shades",
				"item triggersLV 2", "pick date_picker_hours 9", "tap imagebutton_right", "wait 500", "shades",
				"item triggersLV 1", "tap imagebutton_delete_timer", "button OK", "wait 500", "shades");

			Assert.Contains ("  [1] time_text_view \"07:30\" | days_text_view \"Mon Tue Wed Thu Fri \" | setting_view height", Phone.After (output, "item list_view2 1"));
			Assert.Contains ("textview_title TextView \"New timer\"", Phone.After (output, "tap imageButtonRight"));
			Assert.Contains ("  [1] time_text_view \"06:15\" | days_text_view \"Sat\"", Phone.After (output, "wait 500", first: true));
			Assert.Contains ("timers [07:30 days 62 to 20, 06:15 days 64 to 40]", Phone.After (output, "shades", first: true));
			// The second of the three shade dumps, taken after the edit.
			Assert.Contains ("timers [09:30 days 62 to 20, 06:15 days 64 to 40]", output.Split ("> shades\n") [2]);
			Assert.Contains ("dialog: Delete timer", Phone.After (output, "tap imagebutton_delete_timer"));
			Assert.Contains ("timers [09:30 days 62 to 20]", Phone.After (output, "shades"));
			Assert.DoesNotContain ("06:15", Phone.After (output, "wait 500"));
		}

		[Fact]
		public void TimersWithoutADayOnAnOverlappingDayOrPastEightAreRefused ()
		{
			using var phone = new Phone (Settings (Phone.Timer (1, "07:30", 62, 20)), Phone.TwoGroups);
			// Saving with no day picked is refused first. A timer at 07:30 on a day that the
			// existing days-62 timer also covers then counts as the same timer, which matches
			// Trigger equality.
			var output = phone.Run ("wait 1000", "tap menu_right", "item list_view2 1", "tap imageButtonRight", "tap imagebutton_right",
				"item grid_days 1", "pick date_picker_hours 7", "pick date_picker_minut 30", "tap imagebutton_right", "shades");

			Assert.Contains ("toast: Please pick at least one day for the timer.", Phone.After (output, "tap imagebutton_right", first: true));
			Assert.Contains ("toast: This group already has the same timer.", Phone.After (output, "tap imagebutton_right"));
			Assert.Contains ("timers [07:30 days 62 to 20]", Phone.After (output, "shades"));

			// Eight timers at 01:00 to 08:00 fill the group, so opening a ninth is refused and the
			// screen stays on the list.
			var eight = Enumerable.Range (1, 8).Select (i => Phone.Timer (i, "0" + i + ":00", 1, 0)).ToArray ();
			using var full = new Phone (Settings (eight), Phone.TwoGroups);
			var refused = full.Run ("wait 1000", "tap menu_right", "item list_view2 1", "tap imageButtonRight");
			Assert.Contains ("toast: A group can have up to 8 timers.", Phone.After (refused, "tap imageButtonRight"));
			Assert.Contains ("== TriggersActivity", Phone.After (refused, "tap imageButtonRight"));
		}

		[Fact]
		public void TimersChangeOnTheConnectedShadesWhileAnotherOfTheGroupIsAway ()
		{
			using var phone = new Phone (Settings (Phone.Timer (1, "07:30", 62, 20)), Phone.TwoGroups);
			// Shade 3 joins the Kitchen group in the app but is not among the simulated shades, so
			// it cannot be reached. Changes then need Continue, and the dump shows them applied to
			// shade 1.
			phone.AddToGroup (3, "Kitchen");
			var output = phone.Run ("wait 11000", "button OK", "wait 1500", "tap menu_right", "item list_view2 1",
				"item triggersLV 1", "pick date_picker_hours 9", "tap imagebutton_right", "button Continue", "wait 1000",
				"item triggersLV 1", "tap imagebutton_delete_timer", "button OK", "wait 1000", "shades");

			Assert.Contains ("  [1] time_text_view \"09:30\"", Phone.After (output, "button Continue"));
			Assert.StartsWith ("== TriggersActivity", Phone.After (output, "wait 1000").Split ('\n', 2) [1]);
			Assert.Contains ("Kitchen1\" group \"Kitchen\" position 0 calibration [] battery 70 timers [] ", Phone.After (output, "shades"));
		}

		[Fact]
		public void OnConnectTheClocksAreSetAndTheTimersMadeTheSameAcrossTheGroup ()
		{
			// The two Kitchen shades start with different timers. After connecting, each holds
			// both timers, its own first and the other's appended, and each dump shows flashes 0
			// followed by its clock.
			using var phone = new Phone (new {
				shades = new[] {
					Phone.Shade (1, "Kitchen", timers: Phone.Timer (1, "07:30", 62, 20)),
					Phone.Shade (3, "Kitchen", timers: Phone.Timer (2, "21:00", 127, 100)),
				},
			}, Phone.TwoGroups);
			phone.AddToGroup (3, "Kitchen");
			var shades = Phone.After (phone.Run ("wait 2000", "shades"), "shades").Split ('\n');

			Assert.Contains ("timers [07:30 days 62 to 20, 21:00 days 127 to 100] flashes 0 clock", shades [1]);
			Assert.Contains ("timers [21:00 days 127 to 100, 07:30 days 62 to 20] flashes 0 clock", shades [2]);
		}
	}
}
