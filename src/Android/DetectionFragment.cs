/*
 * First wizard page: it scans over Bluetooth, connects the wizard's Device once one is discovered,
 * and reports whether that device is new or already configured. State records the current step, is
 * kept across recreation in the saved bundle, and selects both the view and the navigation
 * buttons. Discovery and connection events move State forward with fade animations, and they are
 * subscribed only between OnResume and OnPause. Becoming visible rebuilds the view from State,
 * while leaving stops scanning and clears the content. The center button restarts the whole scan.
 */
using System;
using System.Threading;
using Android.OS;
using Android.Views;
using Android.Animation;
using Android.Widget;
using Android.Content;
using Android.App;
using Android.Graphics;
using Android.Views.Animations;

namespace CyviRo.Android
{
	public class DetectionFragment:WizardContentFragment
	{
		public enum DetectionFragmentState { Scanning, Connecting, NewDeviceFound, PreConfDeviceFound };
		/// <summary>
		/// Root view returned by OnCreateView; it stays null until then, and the visibility setter
		/// uses that to skip work before the view exists.
		/// </summary>
		private View mView;
        public DetectionFragmentState State;
        public DetectionFragmentState BackupState;
        /// <summary>
        /// Marker passed to ViewFadeOut in place of a drawable id; ViewFadeIn recognises it and
        /// reloads the scanning animation instead of an image.
        /// </summary>
        private const int SCANNING_ANIMATION = 777;
        private const string FRAGMENT_STATE_KEY = "detection_fragment_state";
        public override bool UserVisibleHint
        {
            get
            {
                return base.UserVisibleHint;
            }
            set
            {
                base.UserVisibleHint = value;

                // handle if visible and we are on the left Pager
                if (value && mView != null && IsAdded && ((WizardActivity)Activity).ContentPager.CurrentItem == WizardContentStatePagerAdapter.DetectionPage)
                {
                    SetCorrectState();
                }
                // otherwise, handle user leaving this fragment
                else
                {
                    // Any other call, including becoming visible before the view exists or while
                    // another page is current, stops scanning and empties the content.
                    OnFragmentNotVisible();
                }

            }
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A fresh fragment starts by scanning; a recreated one resumes its saved step, which
            // SetCorrectState later checks against the connection. The enum is stored as its int
            // value.
            if (savedInstanceState == null)
            {
                State = DetectionFragmentState.Scanning;
            }
            else
            {
                State = (DetectionFragmentState)savedInstanceState.GetInt(FRAGMENT_STATE_KEY);
            }
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
			mView = base.OnCreateView(inflater, container, savedInstanceState);
			// The center button serves as the rescan button and stays hidden until the new or
			// preconfigured view makes it visible.
			CenterButton.SetImageResource(Resource.Drawable.rescan);
			CenterButton.Visibility = ViewStates.Gone;
			CenterButton.Click += HandleRescan;
            return mView;
		}

        public override void OnResume()
        {
            base.OnResume();
            // An empty content area means OnFragmentNotVisible cleared it or it was never filled,
            // so it is rebuilt from State.
            if (Content.ChildCount == 0)
            {
                SetCorrectState();
            }
            Device device = WizardActivity.Device;
            device.ConnectionStateChanged += OnDeviceStateChanged;
            BTManager.DeviceDiscovered += OnDeviceDiscovered;
        }

        public override void OnPause()
        {
            base.OnPause();
            // Pausing is treated like leaving the page: scanning stops and the content is cleared,
            // to be rebuilt by OnResume.
            OnFragmentNotVisible();
            Device device = WizardActivity.Device;
            device.ConnectionStateChanged -= OnDeviceStateChanged;
            BTManager.DeviceDiscovered -= OnDeviceDiscovered;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt(FRAGMENT_STATE_KEY, (int)State);
        }

        public override void SetNavigationMode()
        {
            // Navigation changes only while this page is attached and current, so a late device
            // event cannot alter another page's buttons.
            if (IsAdded && ((WizardActivity)Activity).ContentPager.CurrentItem == WizardContentStatePagerAdapter.DetectionPage)
            {
                switch (State)
                {
                    case DetectionFragmentState.Scanning:
                    case DetectionFragmentState.Connecting:
                        ((WizardActivity)Activity).MenuChange(NAV_MODE_CANCEL_ONLY);
                        break;

                    // With a new device, continue needs at least one peripheral in Groups; for
                    // example, TotalPeripherals of 0 gives NAV_MODE_NO_DEVICES.
                    case DetectionFragmentState.NewDeviceFound:
                        ((WizardActivity)Activity).MenuChange(
                             (Groups.TotalPeripherals > 0 ? NAV_MODE_CONTINUE_CANCEL : NAV_MODE_NO_DEVICES));
                        break;

                    case DetectionFragmentState.PreConfDeviceFound:
                        WizardActivity wizAct = (WizardActivity)Activity;
                        // A preconfigured device first offers reconfigure; once the wizard has
                        // RequestedReconfigure set, it is handled like a new device.
                        if (wizAct.RequestedReconfigure)
                        {
                            ((WizardActivity)Activity).MenuChange(
                                (Groups.TotalPeripherals > 0 ? NAV_MODE_CONTINUE_CANCEL : NAV_MODE_NO_DEVICES));
                        }
                        else
                        {
                            ((WizardActivity)Activity).MenuChange(NAV_MODE_RECONFIGURE);
                        }
                        break;
                }
            }
        }


        private void SetCorrectState()
        {
            // Rebuilds the view for State and then sets navigation, but only while this page is
            // current; the state methods below may themselves change State.
            if (IsAdded && ((WizardActivity)Activity).ContentPager.CurrentItem == WizardContentStatePagerAdapter.DetectionPage)
            {
                switch (State)
                {
                    case DetectionFragmentState.Scanning:
                        StateScanning();
                        break;

                    case DetectionFragmentState.Connecting:
                        StateConnecting();
                        break;

                    case DetectionFragmentState.NewDeviceFound:
                        StateNewFound();
                        break;

                    case DetectionFragmentState.PreConfDeviceFound:
                        StatePreconfFound();
                        break;
                }
                SetNavigationMode();
            }
        }

        public void StateScanning()
        {
            State = DetectionFragmentState.Scanning;
            // check for BT
            if (((WizardActivity)Activity).IsBluetoothEnabled())
            {
                // Start scanning for devices
                ((WizardActivity)Activity).TryScanInRangeRises();
            }
            else
            {
                ((WizardActivity)Activity).RequestEnableBluetooth();
            }
			Header.Text = Resources.GetString(Resource.String.detection_search_active_device);

			SetContentAsAnimation(Animations.ActivateAndConnect);
		}


		private void StateConnecting()
		{
            // A saved Connecting step cannot be resumed, so any connection attempt is dropped and
            // scanning restarts.
            WizardActivity.Device.Disconnect();
            StateScanning();
		}

		private void StatePreconfFound()
		{
			// The found step is kept only while the device is connected, connecting or
			// reconnecting. Otherwise queued Bluetooth requests are cleared and scanning restarts.
			// StateNewFound applies the same rule.
			if (WizardActivity.Device.ConnectionState == ConnectionState.Connected || WizardActivity.Device.ConnectionState == ConnectionState.Connecting || WizardActivity.Device.ConnectionState == ConnectionState.Reconnecting)
			{
                State = DetectionFragmentState.PreConfDeviceFound;
				SetPreconfigView();
			}
			else
			{  
                BTQueue.Clear();
				StateScanning();
			}
		}

		private void StateNewFound()
		{
			if (WizardActivity.Device.ConnectionState == ConnectionState.Connected || WizardActivity.Device.ConnectionState == ConnectionState.Connecting || WizardActivity.Device.ConnectionState == ConnectionState.Reconnecting)
			{
                State = DetectionFragmentState.NewDeviceFound;
				SetNewView();
			}
			else
			{
                BTQueue.Clear();
				StateScanning();
			}
		}

        private void OnFragmentNotVisible()
        {
            // Content is null-checked because this runs from the visibility setter, which can fire
            // before the view exists.
            if (BTManager.IsScanning)
            {
                BTManager.StopScanningForDevices();
            }
            if (Content != null)
            {
                Content.RemoveAllViews();
            }
        }

        private void OnDeviceDiscovered(object sender, EventArgs e)
        {
            // State becomes Connecting before the connection starts, so a recreation or revisit
            // during this window rescans through StateConnecting.
            State = DetectionFragmentState.Connecting;
            WizardActivity.Device.RefreshCache();
            Activity.RunOnUiThread(() =>
            {
                // connect to the device
                WizardActivity.Device.Connect();
            }
                 );
            // fade images + text
            ViewFadeOut(Content, Resource.Drawable.connected, null);
            ViewFadeOut(Header, Resource.String.detection_connecting, null);
        }

        private void OnDeviceStateChanged(object sender, EventArgs e)
        {
            switch ((sender as Device).ConnectionState)
            {
                case ConnectionState.Connected:
                    OnDeviceConnected(sender, e);
                    break;
            }
        }

		public void OnDeviceConnected(object sender, EventArgs e)
		{
            // A connection completed while another page is current leaves this page's state and
            // views untouched.
            if (((WizardActivity)Activity).ContentPager.CurrentItem == WizardContentStatePagerAdapter.DetectionPage)
            {
                // fade out Content and change text
                Activity.RunOnUiThread(() =>
                {
                    // check for preconf or new connect
                    if (!String.IsNullOrEmpty(WizardActivity.Device.GroupName))
                    {
                        // A non-empty GroupName marks a device configured before; the header
                        // appends its name in parentheses.
                        State = DetectionFragmentState.PreConfDeviceFound;
                        ViewFadeOut(Header, Resource.String.detection_preconfigured_connected, " (\"" + WizardActivity.Device.DeviceName + "\").");
                    }
                    else
                    {
                        State = DetectionFragmentState.NewDeviceFound;
                        ViewFadeOut(Header, Resource.String.detection_unkown_device, null);
                    }


                    // DEFAULT_NO_ANIM keeps the button at alpha 0 for one fade duration and then
                    // fades it in unchanged.
                    ViewFadeOut(CenterButton, Animations.DEFAULT_NO_ANIM, null);
                    ViewFadeOut(Content, Resource.Drawable.connected_prt2, null);
                    SetNavigationMode();
                    CenterButton.Enabled = true;
                }
                    );
            }
		}

		private void SetPreconfigView()
		{
            string newText = Resources.GetString(Resource.String.detection_preconfigured_connected) + " \"" + WizardActivity.Device.DeviceName + "\"";
			// The view is rebuilt only when the header differs, so repeated calls for the same
			// device keep the current view. The parenthesised header from OnDeviceConnected never
			// matches this format, so the first call after it rebuilds.
			if (Header.Text == null || !Header.Text.Equals(newText))
			{
                Header.Text = newText;
                CenterButton.Visibility = ViewStates.Visible;
                Content.RemoveAllViews();
                ImageView img = new ImageView(Activity);
                img.SetImageResource(Resource.Drawable.connected_prt2);
                img.LayoutParameters = GetBasicFLContentParams();
                Content.AddView(img);
			}

		}

        private void SetNewView()
		{
            string newText = Resources.GetString(Resource.String.detection_unkown_device);
            Header.Text = newText;
            CenterButton.Visibility = ViewStates.Visible;
            Content.RemoveAllViews();
            ImageView img = new ImageView(Activity);
            img.SetImageResource(Resource.Drawable.connected_prt2);
            img.LayoutParameters = GetBasicFLContentParams();
            Content.AddView(img);
		}

		/// <summary>
		/// Fades a view out and, through the animator's end event, hands it to ViewFadeIn with the
		/// new id. DEFAULT_NO_ANIM is tested first and animates 0 to 0, acting as a pause. Any
		/// other non-zero id fades from 1 to 0. An id of 0 only fades the view out, with no
		/// fade-in.
		/// </summary>
		public void ViewFadeOut(View v, int newResId, string optionalTextExtra = null)
		{
			// All of the work is posted to the UI thread, so it runs there whatever thread calls
			// this method.
			Activity.RunOnUiThread(() =>
			{
				if (newResId == Animations.DEFAULT_NO_ANIM)
				{
					v.Alpha = 0;
					ObjectAnimator animator = ObjectAnimator.OfFloat(v, "Alpha", 0, 0);
					animator.SetDuration(Constants.FadeDuration);
					animator.AnimationEnd += (a, b) => ViewFadeIn(v, newResId, optionalTextExtra);
					animator.Start();
				}
				else if (newResId != 0)
				{
					v.Alpha = 1;
					ObjectAnimator animator = ObjectAnimator.OfFloat(v, "Alpha", 1, 0);
					animator.SetDuration(Constants.FadeDuration);
					animator.AnimationEnd += (a, b) => ViewFadeIn(v, newResId, optionalTextExtra);
					animator.Start();
				}
				else
				{
					v.Alpha = 1;
					v.Animate().Alpha(0).SetDuration(Constants.FadeDuration);
				}
			});
		}

		/// <summary>
		/// Runs when the fade-out animator ends; by then the fragment may be detached, so nothing
		/// happens unless it is still added.
		/// </summary>
		public void ViewFadeIn(View v, int newResId, string optionalTextExtra = null)
		{
            if(this != null && IsAdded)
            {
                v.Alpha = 0;
                v.Visibility = ViewStates.Visible;
                // Types are matched exactly with GetType, so a subclass of these views gets no new
                // content and only fades back in.
                if (v.GetType() == typeof(ImageView))
                {
                    ((ImageView)v).SetImageResource(newResId);
                }
                else if (v.GetType() == typeof(TextView))
                {
                    ((TextView)v).Text = Resources.GetString(newResId) + optionalTextExtra;
                }
                else if (v.GetType() == typeof(ImageButton))
                {
                    // A button keeps its image; v is pointed at CenterButton and is only faded in.
                    v = CenterButton;
                }
                else if (v.GetType() == typeof(FrameLayout))
                {
                    // A real drawable id stops and disposes Timer, nulls it, and then replaces the
                    // content with a static image. SCANNING_ANIMATION instead reloads the scanning
                    // animation.
                    if (newResId != SCANNING_ANIMATION)
                    {
                        if (Timer != null)
                        {
                            Timer.Change(Timeout.Infinite, Timeout.Infinite);
                            Timer.Dispose();
                            Timer = null;
                        }
                        ((FrameLayout)v).RemoveAllViews();
                        ImageView img = new ImageView(Activity);
                        img.SetImageResource(newResId);
                        img.LayoutParameters = GetBasicFLContentParams();
                        Content.AddView(img);
                    }
                    else
                    {
                        ((FrameLayout)v).RemoveAllViews();
                        SetContentAsAnimation(Animations.ActivateAndConnect);
                        v = Content;
                    }
                }
                v.Animate().Alpha(1).SetDuration(Constants.FadeDuration);
            }
		}

        /// <summary>
        /// Restarts detection from scratch: it guards against a double tap and resets State and the
        /// wizard. It hides the button, fades in the scanning header and animation, and restarts
        /// the progress bar from 0. Finally it drops queued Bluetooth requests and the connection,
        /// and begins a new scan.
        /// </summary>
        public void HandleRescan(object sender, EventArgs ea)
		{
            // disable rescan button if double tap
            CenterButton.Enabled = false;
            // reset fragment state and re-set nav mode
            State = DetectionFragmentState.Scanning;
            ((WizardActivity)Activity).Reset();
            SetNavigationMode();
			// fadeout first cuz we have to wait anyways for BT startup
            BTManager.HasFoundDeviceInRange = false;
            ViewFadeOut(Header, Resource.String.detection_search_active_device);
            ViewFadeOut(Content, SCANNING_ANIMATION);
            // Id 0 only fades the button out; OnDeviceConnected brings it back and re-enables it.
            ViewFadeOut(CenterButton, 0);
            ((WizardActivity)Activity).ProgressBarAnimator.SetIntValues(new int[]{0});
            ((WizardActivity)Activity).ProgressBarAnimator.Start();
            BTQueue.Clear();
            WizardActivity.Device.Disconnect();
            BTQueue.Clear();
            if (BTManager.IsScanning)
            {
                BTManager.StopScanningForDevices();
            }
            ((WizardActivity)Activity).TryScanInRangeRises();
		}

	}
}
