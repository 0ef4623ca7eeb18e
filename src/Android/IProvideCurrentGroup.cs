/*
 * Declares one method that returns the current Group to its caller.
 */
namespace CyviRo.Android
{
	public interface IProvideCurrentGroup
	{
		Group GetCurrentGroup();
	}
}
