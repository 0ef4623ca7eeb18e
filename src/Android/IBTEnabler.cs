/*
 * Declares one method for requesting that Bluetooth be turned on.
 */
namespace CyviRo.Android
{
	public interface IBTEnabler
	{
		void RequestEnableBluetooth();
	}

}
