/*
 * Represents a scanned Wi-Fi network whose Index alone decides equality and the hash code, keeping
 * both consistent for use in sets and dictionaries.
 */
using System;

namespace CyviRo
{
	public class WifiNetwork : IEquatable<WifiNetwork>, IComparable<WifiNetwork>
	{
		public int Index { get; set; }

		public string Name { get; set; }

		public bool IsConnected { get; set; }

		/// <summary>
		/// Connected networks sort first and the rest follow by ascending Index, so a connected
		/// index 3 comes before an unconnected index 0.
		/// </summary>
		public int CompareTo (WifiNetwork other)
		{
			if (IsConnected && !other.IsConnected) {
				return -1;
			}
			if (other.IsConnected && !IsConnected) {
				return 1;
			}
			return Index.CompareTo (other.Index);
		}

		public bool Equals (WifiNetwork other)
		{
			return Index.Equals (other.Index);
		}

		public override bool Equals (object obj) => obj is WifiNetwork other && Equals (other);

		public override int GetHashCode () => Index.GetHashCode ();
	}
}
