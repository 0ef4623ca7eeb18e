/*
 * Wizard page that asks the user to attach the chain, showing an animation and a three-button
 * control whose center button stops the device. Navigation offers continue and cancel, and
 * pressing stop sets the same mode again.
 */
using Android.OS;
using Android.App;
using Android.Views;
using Android.Content;
using Android.Widget;
using System;

namespace CyviRo.Android
{
	public class AttachChainFragment:WizardContentFragment
	{
		public override void SetNavigationMode()
		{
			((WizardActivity)Activity).MenuChange(NAV_MODE_CONTINUE_CANCEL);
		}
		public override void SetContent()
		{
			Header.Text = Resources.GetString(Resource.String.attach_chain);
			SetContentAsAnimation(Animations.AttachChain);
			EnableThreeButtonedControl();
		}

		public override void AttachEventHandlers()
		{
			CenterButton.Click += Stop;
		}

		public override void DetachEventHandlers()
		{
			CenterButton.Click -= Stop;
		}

		private void Stop(object sender, EventArgs e)
		{
			WizardActivity.Device.Stop();
			((WizardActivity)Activity).MenuChange(NAV_MODE_CONTINUE_CANCEL);
		}

	}
}
