/*
 * Opened from a notification tap: if it is the task's root, it starts the drawer screen with the
 * tap's extras, then always finishes.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace CyviRo.Android
{
	public class NotificationActivity : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			if (IsTaskRoot) {
				Intent intent = new Intent(this, typeof(DrawerMainActivity));
				intent.PutExtras(this.Intent.Extras);
				StartActivity(intent);
			}

			Finish();
		}
	}
}
