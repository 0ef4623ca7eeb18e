/*
 * Collects log lines by writing each message to the console and appending it to the static Output
 * string, prefixed with a local HH:mm:ss stamp and ending in a newline. Output keeps growing
 * across calls for the life of the process, so callers can read the whole history at any time.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Text;

namespace CyviRo
{
	public static class DebugInfo
	{
		public static string Output;

		private static UdpClient UdpClient;

		public static void Log (string s)
		{
			Console.WriteLine (s);
			// Output starts as null, and concatenating null gives an empty string, so the first
			// call needs no setup.
			Output = Output + "[" + DateTime.Now.ToString("HH:mm:ss") + "] " + s + "\n";
		}

		public static void Log (string tag, string s)
		{
			// The tag is shown on the console as well, but the timestamp is added only to the
			// Output copy, giving lines like "[hh:mm:ss] [tag] message".
			string output = "[" + tag + "] " + s;
			Console.WriteLine (output);
			Output = Output + "[" + DateTime.Now.ToString("HH:mm:ss") + "] " + output + "\n";
		}

		private static void Log (string message, bool retry)
		{
			try {
				var stampedMessage = DateTime.Now.ToString("[HH:mm:ss]") + " " + message;

				if (UdpClient == null) {
					UdpClient = new UdpClient();
					UdpClient.Connect (new IPEndPoint (IPAddress.Parse("192.168.0.130"), 9999));
				}

				var send_buffer = Encoding.ASCII.GetBytes (stampedMessage);
				UdpClient.Send (send_buffer, send_buffer.Length);

			} catch (SocketException) {
				try {
					UdpClient.Close ();
				} finally {
					UdpClient = null;
					if (retry) {
						Log (message, false);
					}
				}
			} catch (ObjectDisposedException) {
				UdpClient = null;
				if (retry) {
					Log (message, false);
				}
			} catch (InvalidOperationException) {
				UdpClient = null;
				if (retry) {
					Log (message, false);
				}
			} catch {

			}
		}
	}
}
