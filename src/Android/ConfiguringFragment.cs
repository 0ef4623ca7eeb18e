/*
 * Wizard page that runs the device's automatic calibration and moves on when it succeeds.
 * Calibration starts when the page becomes visible, and again when the device reports Connected,
 * as long as CalibrateDone is false. The first CalibrateSuccess sets CalibrateDone, which changes
 * navigation from cancel only to continue/cancel. If this page is showing at that moment, it also
 * advances the wizard. Reset clears the flag so the next pass calibrates again.
 */
using Android.OS;
using Android.App;
using Android.Views;
using Android.Content;
using Android.Widget;
using System;
using Android.Runtime;

using Android.Support.V4.Content;

namespace CyviRo.Android
{
    public class ConfiguringFragment:WizardContentFragment
    {
        public bool CalibrateDone = false;
        public override void SetNavigationMode()
        {
            if (CalibrateDone) {
                ((WizardActivity)Activity).MenuChange(NAV_MODE_CONTINUE_CANCEL);
            } else {
                ((WizardActivity)Activity).MenuChange(NAV_MODE_CANCEL_ONLY);
            }
        }
		public override void SetContent()
		{
			Header.Text = Resources.GetString(Resource.String.configuring);
            SetContentAsAnimation(Animations.Configuring);
		}

		public override bool UserVisibleHint
		{
			get
			{
				return base.UserVisibleHint;
			}
			set
			{
				base.UserVisibleHint = value;
                // Only a change to visible starts calibration; hiding the page, or showing it
                // again after a success, does nothing.
                if (value && !CalibrateDone)
                {
                    WizardActivity.Device.AutoCalibrate();
                }
			}
		}

		public override void AttachEventHandlers()
		{
            WizardActivity.Device.ConnectionStateChanged += OnDeviceStateChanged;
            WizardActivity.Device.CalibrateSuccess += OnCalibrateSuccess;
		}

        public override void DetachEventHandlers()
        {
            WizardActivity.Device.ConnectionStateChanged -= OnDeviceStateChanged;
            WizardActivity.Device.CalibrateSuccess -= OnCalibrateSuccess;
        }

        public override void Reset()
        {
            CalibrateDone = false;
        }

        private void OnDeviceStateChanged(object sender, EventArgs e)
        {
            // Only Connected is acted on; every other connection state is ignored.
            switch ((sender as Device).ConnectionState)
            {
                case ConnectionState.Connected:
                    OnDeviceConnected(sender, e);
                    break;
            }
        }

        private void OnDeviceConnected(object sender, EventArgs e)
        {
            if (!CalibrateDone)
            {
                WizardActivity.Device.AutoCalibrate();
            }
        }

        private void OnCalibrateSuccess(object sender, EventArgs e)
        {
            // Only the first success after Reset counts; later successes leave the flag set and do
            // not turn the page again.
            if (!CalibrateDone)
            {
                CalibrateDone = true;
                // If we are on this page automatically move on
                if (((WizardActivity)Activity).ContentPager.CurrentItem == WizardContentStatePagerAdapter.ConfiguringPage)
                {
                    // The page change is posted to the UI thread rather than made directly in the
                    // device event callback.
                    Activity.RunOnUiThread(() =>
                                           {
                        // next holds all logic for nav mode...
                        ((WizardActivity)Activity).NextPage();
                    }
                        );
                }
            }
        }

	}
}
