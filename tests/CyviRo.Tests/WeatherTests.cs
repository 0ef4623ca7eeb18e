/*
 * Weather panel tests. The simulated phone supplies a position from its location services and a
 * weather answer with a set temperature, icon and HTTP status. Tests choose a location on the map
 * or from location services, then check the panel and the stored preferences. The preferences are
 * read from the app's preference file, where each line is a tab-separated key, type letter and
 * URL-encoded value.
 */
using System.IO;
using Xunit;

namespace CyviRo.Tests
{
	public class WeatherTests
	{
		static object Settings (int status = 200) => new {
			shades = new[] { Phone.Shade (1, "Kitchen"), Phone.Shade (2, "Bedroom") },
			location = new { lat = 52.37, lon = 4.89 },
			weather = new { temp = 21.2, icon = "10n", status },
		};

		static string Preferences (Phone phone) => File.ReadAllText (Path.Combine (phone.Data, "shared_prefs", "cyviro.android_preferences.prefs"));

		[Fact]
		public void LocationPickedOnTheMapIsStoredAndItsWeatherShown ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			var output = phone.Run ("wait 1000", "tap weather_error", "button OK", "map 48.85 2.35", "tap location_toolbar_confirm", "wait 500");

			// Before any location is stored, the panel shows an error. Tapping it offers two ways
			// to set a location, with the map selected first.
			Assert.Contains ("weather_error TextView \"Location not set\"", Phone.After (output, "wait 1000"));
			Assert.Contains ("dialog: Set your location\n  [0] (x) On the map\n  [1] ( ) From the phone's location services", Phone.After (output, "tap weather_error"));
			Assert.Contains ("== LocationActivity", Phone.After (output, "button OK"));
			Assert.Contains ("- MapView markers: 48.85,2.35", Phone.After (output, "map 48.85 2.35"));
			var weather = Phone.After (output, "wait 500");
			// A temperature of 21.2 is shown as 21°C, and icon 10n as the rain10n image.
			Assert.Contains ("weather_image ImageView [rain10n]\ntemperature_text TextView \"21°C\"\ndate_text TextView \"", weather);
			Assert.DoesNotContain ("weather_error", weather);
			Assert.DoesNotContain ("sun_background ImageView [bgResultDawn]", weather);
			var preferences = Preferences (phone);
			// The chosen point is stored URL-encoded as lat=48.85&lon=2.35, together with a
			// sunrise value.
			Assert.Contains ("user_location\ts\tlat%3D48.85%26lon%3D2.35", preferences);
			Assert.Contains ("sunrise_key\ti\t", preferences);
		}

		[Fact]
		public void LocationServicesGiveThePhonesPosition ()
		{
			using var phone = new Phone (Settings (), Phone.TwoGroups);
			var output = phone.Run ("wait 1000", "tap weather_error", "choose 1", "button OK", "wait 500");

			Assert.Contains ("temperature_text TextView \"21°C\"", Phone.After (output, "wait 500"));
			// Location services give the position from the settings, 52.37/4.89, which is stored
			// the same way as a map pick.
			Assert.Contains ("user_location\ts\tlat%3D52.37%26lon%3D4.89", Preferences (phone));
		}

		[Fact]
		public void FailingWeatherShowsTheErrorAndTappingItAsksForALocationAgain ()
		{
			using var phone = new Phone (Settings (500), Phone.TwoGroups);
			var output = phone.Run ("wait 1000", "tap weather_error", "choose 1", "button OK", "wait 500", "tap weather_error");

			// A 500 answer replaces the temperature with a retry message, and tapping it goes back
			// to the location dialog.
			Assert.Contains ("weather_error TextView \"Error fetching weather data. Tap here to retry.\"", Phone.After (output, "wait 500"));
			Assert.DoesNotContain ("temperature_text", Phone.After (output, "wait 500"));
			Assert.Contains ("dialog: Set your location", Phone.After (output, "tap weather_error"));

			// With the network off, both the panel and confirming a location report that there is
			// no internet connection.
			using var offline = new Phone (new { shades = new[] { Phone.Shade (1, "Kitchen") }, network = false }, Phone.TwoGroups);
			output = offline.Run ("wait 1000", "tap weather_error", "choose 1", "button OK");
			Assert.Contains ("weather_error TextView \"No internet connection\"", Phone.After (output, "wait 1000"));
			Assert.Contains ("toast: No internet connection", Phone.After (output, "button OK"));
		}
	}
}
