/*
 * Holds a three-part version number with an optional path and extension, parsed from device, iOS
 * or Android version strings. Ordering and equality use only Major, Minor and Build, in that
 * order. Path and Extension appear only in the string forms.
 */
using System;

namespace CyviRo
{
	public class RiseVersion : IComparable<RiseVersion>, IEquatable<RiseVersion>
	{
		public string Path { get; private set; }

		public int Major { get; private set; }

		public int Minor { get; private set; }

		public int Build { get; private set; }

		public string Extension { get; private set; }

		/// <summary>
		/// The first field that differs decides the result; for example, 2.1.9 against 2.3.0 is
		/// negative because Minor differs.
		/// </summary>
		public int CompareTo (RiseVersion other)
		{
			if (Major != other.Major) {
				return Major.CompareTo (other.Major);
			}
			if (Minor != other.Minor) {
				return Minor.CompareTo (other.Minor);
			}
			if (Build != other.Build) {
				return Build.CompareTo (other.Build);
			}

			return 0;
		}

		public bool Equals (RiseVersion other)
		{
			if (Major.Equals (other.Major)) {
				if (Minor.Equals (other.Minor)) {
					return Build.Equals (other.Build);
				}
			}

			return false;
		}

		public override string ToString ()
		{
			return Path + "/v" + Major + "." + Minor + "." + Build + "." + Extension;
		}

		public string ToStringNoPath ()
		{
			return "v" + Major + "." + Minor + "." + Build + "." + Extension;
		}

		public string ToStringNoPathAndExtension ()
		{
			return "v" + Major + "." + Minor + "." + Build;
		}

		public static RiseVersion ParseDeviceVersion (string versionString)
		{
			// Splitting on both '.' and '-' separates any dash suffix into its own part, so
			// "v1.4.12-beta" gives v1, 4, 12 and beta, and Substring(1) strips the leading v.
			// Malformed input throws.
			var details = versionString.Split (new char[] { '.', '-' });
			var parsed = new RiseVersion ();

			parsed.Major = int.Parse (details [0].Substring (1));
			parsed.Minor = int.Parse (details [1]);
			parsed.Build = int.Parse (details [2]);

			return parsed;
		}

		public static RiseVersion ParseIosVersion (string versionString)
		{
			var parsed = new RiseVersion ();

			try {
				// The text after the last underscore, minus one more character, is split on dots,
				// so "builds/app_v2.0.7.ipa" gives 2, 0, 7 and ipa, and Path becomes "builds".
				var details = versionString.Substring (versionString.LastIndexOf ('_') + 2).Split (new char[] { '.' });
				parsed.Path = versionString.Split (new char[] { '/' }) [0];
				parsed.Major = int.Parse (details [0]);
				parsed.Minor = int.Parse (details [1]);
				parsed.Build = int.Parse (details [2]);
				parsed.Extension = details [3];
			} catch (Exception) {
			}

			// Exceptions are swallowed, so on malformed input any fields parsed before the failure
			// keep their values and the rest stay zero or null.
			return parsed;
		}

		public static RiseVersion ParseAndroidVersion (string versionString)
		{
			var parsed = new RiseVersion ();

			try {
				// Uses the same layout as the iOS form, but leaves Path unset.
				var details = versionString.Substring (versionString.LastIndexOf ('_') + 2).Split (new char[] { '.' });
				parsed.Major = int.Parse (details [0]);
				parsed.Minor = int.Parse (details [1]);
				parsed.Build = int.Parse (details [2]);
				parsed.Extension = details [3];
			} catch (Exception) {
			}

			return parsed;
		}
	}
}
