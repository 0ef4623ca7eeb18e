/*
 * End-to-end start-up tests on a simulated phone whose app data persists across Run calls. Each
 * test launches the app, acts, then launches it again to check what the earlier launch left
 * behind: the first-launch banner, the database and preferences files, and the pruning of scan and
 * connect records on start.
 */
using System;
using System.IO;
using System.Linq;
using CyviRo.Android;
using Xunit;

namespace CyviRo.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstLaunchShowsTheBannerLaterLaunchesGoStraightToTheWizard ()
		{
			using var phone = new Phone ();

			// On the first launch the banner comes first. Read More opens the vendor page, and
			// Close leads into the wizard's search page.
			var first = phone.Run ("tap Read More", "tap Close");
			Assert.StartsWith ("== GardelorBannerActivity\n- Button \"Read More\"\n- Button \"Close\"\n", first);
			Assert.Contains ("opened: https://www.shade-vendor.example", Phone.After (first, "tap Read More"));
			var closed = Phone.After (first, "tap Close");
			Assert.Contains ("== WizardActivity", closed);
			Assert.Contains ("textViewWizardHeader TextView \"Searching for a RISE nearby.", closed);

			// A second launch on the same phone skips the banner and opens the wizard directly.
			var second = phone.Run ();
			Assert.StartsWith ("== WizardActivity\n", second);
			Assert.DoesNotContain ("Read More", second);
			Assert.True (File.Exists (Path.Combine (phone.Data, "RiseDB.db")));
			Assert.Contains ("uuid_key", File.ReadAllText (Path.Combine (phone.Data, "shared_prefs", "cyviro.android_preferences.prefs")));
		}

		[Fact]
		public void StartDropsEarlierDaysScanAndConnectRecordsAndKeepsTodays ()
		{
			using var phone = new Phone ();
			phone.Run ("tap Close");
			var db = Path.Combine (phone.Data, "RiseDB.db");
			// Writes rows straight into the app's database between launches, one from yesterday
			// and one from today in each table.
			using (var connection = new SQLite.SQLiteConnection (db)) {
				connection.Insert (new ScanRecord ("A0:00:00:00:00:00", DateTime.Now.AddDays (-1)));
				connection.Insert (new ScanRecord ("A1:00:00:00:00:00", DateTime.Now));
				connection.Insert (new ConnectRecord ("A0:00:00:00:00:00", DateTime.Now.AddDays (-1)));
				connection.Insert (new ConnectRecord ("A1:00:00:00:00:00", DateTime.Now));
			}

			// Restarting keeps only today's rows, so A0 disappears from both tables while A1
			// stays.
			phone.Run ();
			using (var connection = new SQLite.SQLiteConnection (db)) {
				Assert.Equal (new[] { "A1:00:00:00:00:00" }, connection.Table<ScanRecord> ().Select (r => r.DeviceAddress).ToArray ());
				Assert.Equal (new[] { "A1:00:00:00:00:00" }, connection.Table<ConnectRecord> ().Select (r => r.DeviceAddress).ToArray ());
			}
		}
	}
}
