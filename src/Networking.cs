/*
 * Fetches a JSON document with an HTTP GET and parses the response body on a worker thread. Any
 * failure triggers a retry against a shared static attempt counter, and null is returned once the
 * attempts run out.
 */
using System;
using System.IO;
using System.Net;
using System.Json;
using System.Threading.Tasks;

namespace CyviRo
{
	public static class Networking
	{
		const int WEATHER_UPDATE_RETRIES_MAX = 5;
		static int weatherRetriesCount = 0;

		public async static Task<JsonValue> GetWeatherJson (Uri uri)
		{
			if (uri == null) {
				return null;
			}

			// The counter is static, so it counts attempts across the recursive retries. With a
			// maximum of five, failures at counts 1 to 4 retry and the fifth failure returns null,
			// which makes five attempts in all.
			weatherRetriesCount++;

			try {
				// Create the web request  
				HttpWebRequest request = WebRequest.Create (uri) as HttpWebRequest;

				request.ContentType = "application/json";
				request.Method = "GET";

				// Retrieve response as an asynchronous operation
				using WebResponse response = await request.GetResponseAsync ();

				// Access the JSON response results
				using Stream stream = response.GetResponseStream ();
				JsonValue jsonDoc = await Task.Run (() => JsonValue.Load (stream));
				// The counter is reset on success here and on final failure below, so the next
				// request starts with a full set of attempts.
				weatherRetriesCount = 0;
				return jsonDoc;
			} catch {
				if (weatherRetriesCount < WEATHER_UPDATE_RETRIES_MAX) {
					return await GetWeatherJson (uri);
				}
				weatherRetriesCount = 0;
				return null;
			}
		}
	}
}
