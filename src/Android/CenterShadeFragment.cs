/*
 * Static wizard page that asks the user to center the shades first, with a header and an image, no
 * event handlers, and continue and cancel always offered.
 */
using Android.Content;
using Android.Views;
using System;
using Android.Support.V4.App;
using Android.OS;
using Android.Views.Animations;
using Android.Widget;

namespace CyviRo.Android
{
    public class CenterShadeFragment:WizardContentFragment
    {
		public override void SetNavigationMode()
		{
            ((WizardActivity)Activity).MenuChange(NAV_MODE_CONTINUE_CANCEL);
		}

		public override void SetContent()
		{
			Header.Text = Resources.GetString(Resource.String.center_shades_first);
            SetContentAsImage(Resource.Drawable.centerhorizontal);
		}
    }
}
