/*
 * Carries the device whose connection state changed, for group-level events.
 */
using System;

namespace CyviRo.Android
{
	public class ConnectionEventArgs : EventArgs
	{
		public Device Device { get; set; }
	}
}
