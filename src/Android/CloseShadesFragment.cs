/*
 * Wizard page for the first centering step, where the blind closes and the user presses the center
 * button at the lowest point. That press stops the device and sends SetIsInLowestPos. The device's
 * CalibrateSuccess or CalibrateFail then switches navigation between continue/cancel and cancel
 * only. Leaving the page without a press sends the lowest position on detach, and Reset rearms
 * this for the next pass.
 */
using Android.OS;
using Android.App;
using Android.Views;
using Android.Content;
using Android.Widget;
using System;
using Android.Graphics;

namespace CyviRo.Android
{
    public class CloseShadesFragment:WizardContentFragment
    {
        /// <summary>
        /// Set once the center button has sent the lowest position, so DetachEventHandlers does not
        /// send it a second time.
        /// </summary>
        private bool sentLowestPos = false;
        /// <summary>
        /// Starts true, so continue is offered before any calibration result arrives; only a
        /// CalibrateFail turns it off.
        /// </summary>
        private bool LowestPosSuccess = true;
        public override void SetNavigationMode()
        {
            if (LowestPosSuccess) {
                ((WizardActivity)Activity).MenuChange(NAV_MODE_CONTINUE_CANCEL);
            } else {
                ((WizardActivity)Activity).MenuChange(NAV_MODE_CANCEL_ONLY);
            }
        }
		public override void SetContent()
		{
			Header.Text = Resources.GetString(Resource.String.center_shades_first_blind_close);
			SetContentAsImage(Resource.Drawable.centervertical);
			EnableThreeButtonedControl();
		}

        public override void AttachEventHandlers()
        {
            CenterButton.Click += Stop;
            WizardActivity.Device.CalibrateSuccess += OnDeviceLowestPosSuccess;
            WizardActivity.Device.CalibrateFail += OnDeviceLowestPosFail;
        }

        public override void DetachEventHandlers()
        {
            CenterButton.Click -= Stop;
            WizardActivity.Device.CalibrateSuccess -= OnDeviceLowestPosSuccess;
            WizardActivity.Device.CalibrateFail -= OnDeviceLowestPosFail;

            // The handlers are already removed at this point, so this page never sees the device's
            // answer to this send.
            if (!sentLowestPos)
            {
                WizardActivity.Device.SetIsInLowestPos();
            }
        }

        public override void Reset()
        {
            sentLowestPos = false;
        }

        // FIRST CENTERING, CLOSING BLINDS
		private void Stop(object sender, EventArgs e)
		{
            sentLowestPos = true;
			WizardActivity.Device.Stop();
            WizardActivity.Device.SetIsInLowestPos();
		}

        private void OnDeviceLowestPosSuccess(object sender, EventArgs e)
        {
            // Other wizard pages subscribe to the same device events, so a result is ignored
            // unless this fragment is attached and the pager is on the close-shades page.
            if (IsAdded && ((WizardActivity)Activity).ContentPager.CurrentItem == WizardContentStatePagerAdapter.CloseShadesPage)
            {
                LowestPosSuccess = true;
                SetNavigationMode();
            }
        }

        private void OnDeviceLowestPosFail(object sender, EventArgs e)
        {
            if (IsAdded && ((WizardActivity)Activity).ContentPager.CurrentItem == WizardContentStatePagerAdapter.CloseShadesPage)
            {
                LowestPosSuccess = false;
                SetNavigationMode();
            }
        }
    }
}
