/*
 * Wizard page for the second centering step, where the blind opens and the user presses the center
 * button at the highest point. That press stops the device and sends SetIsInHighestPos. Only after
 * the press do CalibrateSuccess or CalibrateFail set HighestPosSuccess, which chooses between
 * continue/cancel and retry/continue. The result survives recreation through the saved instance
 * state, and Reset clears both flags for a new pass.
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
    public class OpenShadesFragment:WizardContentFragment
    {
        /// <summary>
        /// Bundle key under which HighestPosSuccess is saved and restored.
        /// </summary>
        private const string HIGHEST_POS_SUCCESS_KEY = "highest_post_success_key";
        /// <summary>
        /// Guards the result handlers so that device events raised before the user presses stop are
        /// ignored.
        /// </summary>
        private bool HighestPosSent = false;
        /// <summary>
        /// Starts false, so the page offers retry/continue until the device confirms the highest
        /// position.
        /// </summary>
        private bool HighestPosSuccess = false;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Restored when the view is created; with no saved state the field keeps its current
            // value.
            if (savedInstanceState != null)
            {
                HighestPosSuccess = savedInstanceState.GetBoolean(HIGHEST_POS_SUCCESS_KEY);
            }
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void SetNavigationMode()
        {
            if (HighestPosSuccess)
            {
                ((WizardActivity)Activity).MenuChange(NAV_MODE_CONTINUE_CANCEL);
            }
            else
            {
                ((WizardActivity)Activity).MenuChange(NAV_MODE_RETRY_CONTINUE);
            }
        }

        public override void SetContent()
        {
            Header.Text = Resources.GetString(Resource.String.center_shades_second);
            SetContentAsImage(Resource.Drawable.centerup);
            EnableThreeButtonedControl();
        }

        public override void AttachEventHandlers()
        {
            CenterButton.Click += Stop;
            WizardActivity.Device.CalibrateSuccess += OnDeviceHighestPosSuccess;
            WizardActivity.Device.CalibrateFail += OnDeviceHighestPosFail;
        }

        /// <summary>
        /// Unlike the close-shades page, leaving without a press sends no position to the device.
        /// </summary>
        public override void DetachEventHandlers()
        {
            CenterButton.Click -= Stop;
            WizardActivity.Device.CalibrateSuccess -= OnDeviceHighestPosSuccess;
            WizardActivity.Device.CalibrateFail -= OnDeviceHighestPosFail;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean(HIGHEST_POS_SUCCESS_KEY, HighestPosSuccess);
        }

        public override void Reset()
        {
            HighestPosSent = false;
            HighestPosSuccess = false;
        }

        // SECOND CENTERING, OPENING BLINDS
        private void Stop(object sender, EventArgs e)
        {
            HighestPosSent = true;
            WizardActivity.Device.Stop();
            WizardActivity.Device.SetIsInHighestPos();
        }

        private void OnDeviceHighestPosSuccess(object sender, EventArgs e)
        {
            // Stop must have been pressed, the fragment must be attached, and the pager must show
            // this page, because other pages handle the same device events.
            if (HighestPosSent && IsAdded && ((WizardActivity)Activity).ContentPager.CurrentItem == WizardContentStatePagerAdapter.OpenShadesPage)
            {
                HighestPosSuccess = true;
                SetNavigationMode();
            }
        }

        private void OnDeviceHighestPosFail(object sender, EventArgs e)
        {
            if (HighestPosSent && IsAdded && ((WizardActivity)Activity).ContentPager.CurrentItem == WizardContentStatePagerAdapter.OpenShadesPage)
            {
                HighestPosSuccess = false;
                SetNavigationMode();
            }
        }
    }
}
