/*
 * Static wizard page that tells the user to mount the shades, with a header and an animation;
 * continue and cancel are always offered.
 */
using Android.OS;
using Android.App;
using Android.Views;
using Android.Content;
using Android.Widget;
using System;

namespace CyviRo.Android
{
	public class MountToWallFragment:WizardContentFragment
	{
		public override void SetNavigationMode()
		{
			((WizardActivity)Activity).MenuChange(NAV_MODE_CONTINUE_CANCEL);
		}
		public override void SetContent()
		{
			Header.Text = Resources.GetString(Resource.String.mount_shades);
			SetContentAsAnimation(Animations.MountToWall);
		}

	}
}
