/*
 * Names six connection phases, including reconnecting and discovered states.
 */
namespace CyviRo.Android
{
	public enum ConnectionState
	{
		Connecting, Connected, Disconnecting, Disconnected, Reconnecting, Discovered
	}
}
