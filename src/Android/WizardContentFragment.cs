/*
 * A base fragment for one wizard step. It sizes a content square to three quarters of the screen
 * width and wires the header and the up and down buttons. Once the view exists and the step is
 * visible, it calls the overridable SetNavigationMode and SetContent. When the step is hidden or
 * its view is destroyed, RemoveContent stops any animation timer and drops the image. Content is
 * either a static image or a timer-driven animation that decodes frames into three rotating static
 * bitmaps. Helpers read Group rows from SQLite into a list or stacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using SQLite;
using Android.Content;
using Android.Support.V7.App;
using Java.IO;
using Android.Util;
using Android.App;
using Android.Support.Design.Widget;

namespace CyviRo.Android {
	public class WizardContentFragment : global::Android.Support.V4.App.Fragment {
	
		public override bool UserVisibleHint {
			get {
				return base.UserVisibleHint;
			}

			set {
				base.UserVisibleHint = value;
				// The hint can arrive before OnCreateView, so isCreated keeps the calls from
				// touching views that do not exist yet; OnCreateView repeats them once the views
				// exist. The else branch also runs when the step is visible but not yet created,
				// which is harmless because RemoveContent checks for null.
				if (value && isCreated) {					
					System.Console.WriteLine (Class.SimpleName + " UserVisible");
					SetNavigationMode ();
					SetContent ();
				} else {
					RemoveContent ();
				}
			}
		}

		/// <summary>
		/// The wizard's navigation modes, as WizardActivity.MenuChange takes them.
		/// </summary>
		public const int NAV_MODE_CANCEL_ONLY = Constants.WizNavBack;
		public const int NAV_MODE_CONTINUE_CANCEL = Constants.WizNavPrevNext;
		public const int NAV_MODE_NO_DEVICES = Constants.WizNavNext;
		public const int NAV_MODE_RECONFIGURE = Constants.WizNavConfig;
		/// <summary>
		/// NAV_MODE_NO_DEVICES and NAV_MODE_RETRY_CONTINUE share one value, so MenuChange cannot
		/// tell them apart.
		/// </summary>
		public const int NAV_MODE_RETRY_CONTINUE = Constants.WizNavNext;

		bool isCreated = false;
		public Timer Timer;
		public TextView Header;
		protected ImageView ImageView;
		protected FrameLayout Content;
		protected ImageButton LeftButton;
		protected ImageButton CenterButton;
		protected ImageButton RightButton;
		private int bmpToggle = 1;
		private static Bitmap bmp1;
		private static Bitmap bmp2;
		private static Bitmap bmp3;
		private static readonly object frameLock = new object ();

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			System.Console.WriteLine (Class.SimpleName + " OnCreateView");
			View v = inflater.Inflate (Resource.Layout.fragment_wizardstep, container, false);
			Display display = 
			Activity.WindowManager.DefaultDisplay;
			Point size = new Point ();
			display.GetSize (size);

			Header = v.FindViewById<TextView> (Resource.Id.textViewWizardHeader);
			Content = v.FindViewById<FrameLayout> (Resource.Id.contentSquare);
			// For example, a screen 1080 px wide gives a content height of 810 px.
			Content.LayoutParameters.Height = (int)(size.X * (3.0f/4.0f));
			LeftButton = v.FindViewById<ImageButton> (Resource.Id.buttonWizardLeftFunction);
			CenterButton = v.FindViewById<ImageButton> (Resource.Id.buttonWizardCenterFunction);
			RightButton = v.FindViewById<ImageButton> (Resource.Id.buttonWizardRightFunction);
			// Below 560 dp of height, the header takes its size from a dimension, scaled by 1.42
			// on density 1. For example, 28 px becomes 39.76, which is truncated to 39.
			if (Resources.Configuration.ScreenHeightDp < 560) {
				DisplayMetrics dm = new DisplayMetrics ();
				Activity.WindowManager.DefaultDisplay.GetMetrics(dm);
				double textMult = 1;
				if (dm.Density == 1) {
					textMult = 1.42;
				}
				Header.SetTextSize (ComplexUnitType.Px, (int)(Resources.GetDimensionPixelSize (Resource.Dimension.wiz_step_header_2line_text) * textMult));
			} else {
				Header.SetLines (3);
			}
			Header.Click += HeaderClick;
			LeftButton.Click += MoveUp;
			RightButton.Click += MoveDown;

			isCreated = true;
			if (UserVisibleHint) {
				SetNavigationMode ();
				SetContent ();
			}

			return v;
		}

		public override void OnDestroyView () {
			base.OnDestroyView ();
			// A destroyed activity never sets the hint to false, so its animation stops here.
			RemoveContent ();
		}

		/// <summary>
		/// These are empty hooks for subclasses; only SetNavigationMode and SetContent are called
		/// from here, on becoming visible.
		/// </summary>
		public virtual void SetNavigationMode () {}

		public virtual void SetContent() {}

		/// <summary>
		/// Changing the timer to Infinite stops further ticks, but a tick already running can still
		/// post a frame, which is why that posted action checks ImageView for null.
		/// </summary>
		public virtual void RemoveContent () {
			if (Timer != null) {
				Timer.Change (Timeout.Infinite, Timeout.Infinite);
				Timer.Dispose ();
				Timer = null;
			}
			if (ImageView != null) {
				Content.RemoveView (ImageView);
				ImageView.Dispose ();
				ImageView = null;
			}
		}

		public virtual void AttachEventHandlers() {}

		public virtual void DetachEventHandlers() {}

		public virtual void Reset() {}

		public void HeaderClick(object sender, EventArgs e) {
			// The dialog opens only while the header shows the enable text, matched by string
			// equality.
			if (Header.Text.Equals (Resources.GetString (Resource.String.wiz_step_enable_header))) {
				ShowActivateDialog ();
			}
		}

		void MoveUp (object sender, EventArgs e) {
            // The hosting activity must be a WizardActivity, or the cast yields null. The menu is
            // emptied after each move.
            WizardActivity.Device.MoveUp ();
            (this.Activity as WizardActivity).MenuChange (Constants.WizNavNoItems);
		}

		private void MoveDown (object sender, EventArgs e) {
            WizardActivity.Device.MoveDown();
            (this.Activity as WizardActivity).MenuChange (Constants.WizNavNoItems);
		}

		public void SetContentAsImage (int resourceID) {
			ImageView = new ImageView (Activity);
			ImageView.LayoutParameters = new ViewGroup.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			ImageView.SetImageResource (resourceID);
			ImageView.SetScaleType (ImageView.ScaleType.FitXy);
			Content.AddView (ImageView);
		}

		public void SetContentAsAnimation (List<int> animationList) {
			// Stopping the old timer first keeps two animations from writing into the same view.
			if (Timer != null) {
				Timer.Change (Timeout.Infinite, Timeout.Infinite);
				Timer.Dispose ();
				Timer = null;
			}
			// The old view is removed only if it is still inside Content.
			if (ImageView != null && ImageView.Parent != null && ImageView.Parent.Equals (Content)) {
				Content.RemoveView (ImageView);
			}
			ImageView = new ImageView (Activity);
			ImageView.LayoutParameters = GetBasicFLContentParams ();
			Content.AddView (ImageView);
			ManageAnimation (animationList);
		}

		private void ManageAnimation (List<int> animationList) {
			// The captured index wraps around; with three frames it runs 0, 1, 2, 0.
			int current = 0;
			// The timer fires immediately, then every frame duration, on a pool thread. Decoding
			// happens there, and only SetImageBitmap is posted to the UI thread.
			Timer = new Timer (a => {
				// A slow decode must not overlap the next tick: both would share the frame
				// counters and the static bitmaps.
				if (!Monitor.TryEnter (frameLock)) {
					return;
				}
				// A NullReferenceException, for example from a detached Activity, ends that tick
				// silently.
				try {
					var bitmap = ReuseBitmap (animationList [current]);
					if (current < animationList.Count - 1) {
						current++;
					} else {
						current = 0;
					}
					Activity.RunOnUiThread(() => {if (ImageView != null) ImageView.SetImageBitmap (bitmap);});
				} catch (System.NullReferenceException) {
				} finally {
					Monitor.Exit (frameLock);
				}
			}, null, 0, Constants.WizardAnimationFrameDuration);
		}

		/// <summary>
		/// Decoding rotates through bmp1, bmp2 and bmp3, and each decode reuses the matching
		/// bitmap's memory via InBitmap, which needs mutable bitmaps. The bitmap overwritten on a
		/// tick is the one handed to the view two ticks earlier, so the frame on screen is not
		/// decoded into. The bitmaps are static and shared by all instances, while bmpToggle
		/// belongs to each instance.
		/// </summary>
		private Bitmap ReuseBitmap (int resId) {
			BitmapFactory.Options options = new BitmapFactory.Options ();
			options.InMutable = true;
			options.InSampleSize = 1;

			switch (bmpToggle) {
			case 1:
				if (bmp1 != null && bmp1.IsMutable) {
					options.InBitmap = bmp1;
				}
				bmpToggle = 2;
				bmp1 = BitmapFactory.DecodeResource (Activity.Resources, resId, options);
				return bmp1;
			case 2:
				if (bmp2 != null && bmp2.IsMutable) {
					options.InBitmap = bmp2;
				}
				bmpToggle = 3;
				bmp2 = BitmapFactory.DecodeResource (Activity.Resources, resId, options);
				return bmp2;
			case 3:
				if (bmp3 != null && bmp3.IsMutable) {
					options.InBitmap = bmp3;
				}
				bmpToggle = 1;
				bmp3 = BitmapFactory.DecodeResource (Activity.Resources, resId, options);
				return bmp3;
			}
			// bmpToggle only ever holds 1, 2 or 3 here.
			return null;
		}
		
		private void ShowActivateDialog () {
			var dialog = new global::Android.Support.V7.App.AlertDialog.Builder (Activity);
			dialog.SetTitle (Resource.String.wiz_step_enable_dialog);
			dialog.SetMessage (Resource.String.wiz_step_enable_dialog_body);
			dialog.SetPositiveButton (Resource.String.OK, (sender, e) => {});
			// The dialog is skipped while the activity is finishing.
			if (!Activity.IsFinishing) dialog.Show ();
		}

		public void EnableThreeButtonedControl () {
			LeftButton.SetImageResource (Resource.Drawable.btn_wizard_circular_up);
			CenterButton.SetImageResource (Resource.Drawable.btn_wizard_circular_middle);
			RightButton.SetImageResource (Resource.Drawable.btn_wizard_circular_down);
		}

		public FrameLayout.LayoutParams GetBasicFLContentParams () {
			var p = new FrameLayout.LayoutParams (FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.MatchParent);
			p.Gravity = GravityFlags.Center;
			return p;
		}

		public List<Group> GetGroupsList (SQLiteConnection dbConnection) {
			// An empty table yields one unsaved placeholder group, so callers always get at least
			// one entry.
			List<Group> groupsList = dbConnection.Table<Group> ().ToList ();
            if (groupsList.Count == 0)
            {
                groupsList.Add(
                    new Group
                    {
                        Name = "No Groups Added"
                    });
            }
            return groupsList;
		}

		public Stack<Group> GetGroupStack (SQLiteConnection dbConnection) {
			var list = GetGroupsList (dbConnection);
			// The Stack constructor pushes items in order, so reversing first puts the first row
			// on top: rows A, B, C give A on top.
			list.Reverse ();
			return new Stack<Group>(list);
		}

		/// <summary>
		/// No reversal happens here, so the last group's name ends on top: groups A, B, C give C on
		/// top.
		/// </summary>
		public Stack<String> GetGroupNamesStack (List<Group> groups) {
			var list = new Stack<String> ();
			foreach (Group g in groups) {
				list.Push (g.Name);
			}
			return list;
		}
	}
}
