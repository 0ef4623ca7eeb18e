/*
 * Declares one method that returns an Android root View.
 */
using Android.Views;

namespace CyviRo.Android
{
	public interface IProvideRootView
	{
		View GetRootView();
	}
}
