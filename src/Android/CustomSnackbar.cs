/*
 * Shows a message bar with optional action buttons inside an ordinary ViewGroup. Make finds a
 * parent, inflates the bar into it hidden, and sets its text and duration. Show slides the bar in
 * on the UI thread. When that animation ends, the bar either dismisses at once, if Dismiss was
 * requested meanwhile, or starts the timer that dismisses it after the chosen delay. The animating
 * and dismissing flags keep a second animation from starting over a running one. CustomButton
 * supplies the action buttons, using a ripple background from API 21 and touch-driven colour
 * changes below it.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using System.Collections.Generic;
using Android.Graphics;
using Java.Lang;
using Object = Java.Lang.Object;

/*
 Custom implementation of the material design snackbar https://material.io/guidelines/components/snackbars-toasts.html

 This is a copy of the Snackbar object in the Android.Support.Design library,
 but adapted to work without a CoordinatorLayout
*/

namespace CyviRo.Android
{

    public class CustomSnackBar
    {
        /// <summary>
        /// Duration codes, not milliseconds: 0 uses longDurationMs, -1 uses shortDurationMs, and -2
        /// never starts the dismiss timer.
        /// </summary>
        public const int LengthLong = 0;
        public const int LengthShort = -1;
        public const int LengthIndefinite = -2;
        /// <summary>
        /// A random 32-hex-digit id made per instance.
        /// </summary>
        public string ID;
        int currentDuration;

        const int shortDurationMs = 1500;
        const int longDurationMs = 2750;
        const int AnimationDuration = 250;

        public event EventHandler DismissFinished;

        TextView Text;
        View view;
        Activity activity;
        LinearLayout actionLayout;
        /// <summary>
        /// animating is true from a Show or Dismiss request until its animation ends; dismissing
        /// records a Dismiss that could not run at once, for Show's slide-in handler to act on.
        /// </summary>
        bool animating, dismissing;

        System.Timers.Timer dismissTimer;

        /// <summary>
        /// True from the moment the slide-in starts until the slide-out ends, so it also reads true
        /// during both animations.
        /// </summary>
        public bool IsShown { get { return view.Visibility == ViewStates.Visible; } }

        /// <summary>
        /// parent.Context is cast to Activity, so the parent must live in an Activity.
        /// </summary>
        public CustomSnackBar(ViewGroup parent)
        {
            var inflater = LayoutInflater.From(parent.Context);
            ID = Guid.NewGuid().ToString("N");

            activity = (Activity) parent.Context;
            // Passing parent without attaching lets the inflater build layout parameters of the
            // parent's type, which are then used to attach the view.
            view = inflater.Inflate(Resource.Layout.snack_bar, parent, false);
            Text = view.FindViewById<TextView>(Resource.Id.snackbar_text);
            actionLayout = view.FindViewById<LinearLayout>(Resource.Id.AdditionalContent_LinearLayout);

            //Layout work
            //if we are in the legacy Design version of the app we do not need coordinator layout
            var parms = view.LayoutParameters;
            parent.AddView(view, parms);

            dismissTimer = new System.Timers.Timer();
            // This runs inside the constructor, before Make assigns the requested duration, so
            // currentDuration still holds its default here; Make sets the short interval.
            if (currentDuration == CustomSnackBar.LengthLong)
            {
                dismissTimer.Interval = longDurationMs;
            }
            else if (currentDuration == CustomSnackBar.LengthShort)
            {
                dismissTimer.Interval = shortDurationMs;
            }

            // Elapsed fires on a thread-pool thread, so Dismiss is handed to the UI thread, where
            // its check of the animating flag cannot race the UI thread's own calls.
            dismissTimer.Elapsed += (a, b) =>
            {
                activity.RunOnUiThread(Dismiss);
                // Stopping here makes each Start produce a single dismissal even though the timer
                // would otherwise keep repeating.
                dismissTimer.Stop();
            };

            // Starts hidden, because Show only acts on a bar whose visibility is Gone.
            view.Visibility = ViewStates.Gone;
        }


        /// <summary>
        /// The given view is used as the parent if it is a ViewGroup, otherwise its parent is used.
        /// </summary>
        public static CustomSnackBar Make(View view, string text, int duration)
        {
            var p = FindSuitableParent(view);

            var s = new CustomSnackBar(p);
            s.Text.Text = text;
            s.currentDuration = duration;
            // LengthLong and LengthIndefinite keep the long interval set by the constructor;
            // Indefinite simply never starts the timer.
            if (duration == CustomSnackBar.LengthShort)
            {
                s.dismissTimer.Interval = shortDurationMs;
            }

            return s;
        }

        public static CustomSnackBar Make(View view, int resId, int duration)
        {
            return Make(view, view.Resources.GetText(resId), duration);
        }

        public void Dismiss()
        {
            // A timer left from an earlier Show must not dismiss a bar shown again later.
            dismissTimer.Stop();
            // Example: Dismiss during the slide-in finds animating true, so it sets dismissing;
            // when the slide-in ends, the handler sees dismissing and calls Dismiss again, which
            // now runs the slide-out.
            if (!animating && view.Visibility == ViewStates.Visible)
            {
                animating = true;

                activity.RunOnUiThread(() =>
                {
                    var anim = AnimationUtils.LoadAnimation(activity, Resource.Animation.slide_out);
                    anim.Duration = AnimationDuration;
                    anim.AnimationEnd += (a, b) =>
                    {
                        view.Visibility = ViewStates.Gone;
                        animating = false;
                        // Subscribers hear of the dismissal only after the view is hidden and
                        // animating is cleared, so they may call Show again from the handler.
                        this.DismissFinished?.Invoke(this, EventArgs.Empty);
                    };

                    view.StartAnimation(anim);
                });

            }
            else
            {
                dismissing = true;
            }
        }

        public void Show()
        {
            // A Show while the bar is visible or animating is ignored; clearing dismissing drops
            // any request left over from before this showing.
            if (!animating && view.Visibility == ViewStates.Gone)
            {
                animating = true;
                dismissing = false;
                activity.RunOnUiThread(() =>
                {
                    // Made visible before the animation starts so the slide-in is drawn.
                    view.Visibility = ViewStates.Visible;
                    var anim = AnimationUtils.LoadAnimation(activity, Resource.Animation.slide_in);
                    anim.Duration = AnimationDuration;
                    anim.AnimationEnd += (a, b) => {
                        animating = false;
                        if (dismissing)
                        {
                            Dismiss();
                        }
                        else
                        {
                            DismissAfterDelay();
                        }
                    };

                    view.StartAnimation(anim);
                });
            }
        }

        void DismissAfterDelay()
        {
            if (currentDuration != CustomSnackBar.LengthIndefinite)
            {
                // Stopping before starting restarts the countdown from the full interval, rather
                // than keeping time already elapsed.
                if (dismissTimer.Enabled)
                {
                    dismissTimer.Stop();
                }
                dismissTimer.Start();
            }
        }

        public void SetActions(List<string> labels, List<System.Action> actions)
        {
            // If the label and action counts differ, nothing changes and the existing buttons
            // stay.
            if (labels.Count == actions.Count)
            {
                ClearActions();

                actionLayout = view.FindViewById<LinearLayout>(Resource.Id.AdditionalContent_LinearLayout);

                for (int i = 0; i < labels.Count; i++)
                {
                    // Buttons are paired with actions by index, so labels[i] runs actions[i].
                    var button = new CustomButton(activity, null, Resource.Style.Widget_CustomSnackBar_Button);
                    button.Text = labels[i];
                    button.SetAction(actions[i]);
                    actionLayout.AddView(button);

                    // change width of text view behind buttons
                    ResizeText();
                }
            }
        }

        public void ClearActions()
        {
            LinearLayout ll = view.FindViewById<LinearLayout>(Resource.Id.AdditionalContent_LinearLayout);
            ll.RemoveAllViews();
        }

        /// <summary>
        /// Returns null when neither the view nor its parent is a ViewGroup.
        /// </summary>
        static ViewGroup FindSuitableParent(View view)
        {
            if (view.GetType().IsSubclassOf(typeof(ViewGroup)))
            {
                return (ViewGroup)view;
            }
            if (view.Parent.GetType().IsSubclassOf(typeof(ViewGroup)))
            {
                return (ViewGroup)view.Parent;
            }
            return null;
        }

        public void SetText(string text)
        {
            Text.Text = text;
            ResizeText();
        }

        /// <summary>
        /// Depends on actionLayout, which the constructor assigns.
        /// </summary>
        private void ResizeText()
        {
            // make sure the text spans the whole screen when the buttons are added to the actions layout
            actionLayout.Measure(View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            // Example: on a 1080 px wide screen with actions measuring 300 px, the text gets 780
            // px; measuring with Unspecified lets the actions layout report its natural width.
            DisplayMetrics displayMetrics = new DisplayMetrics();
            activity.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            int actionWidth = displayMetrics.WidthPixels - actionLayout.MeasuredWidth;
            // subtract amount of screen filled by the action
            ViewGroup.LayoutParams snackParams = Text.LayoutParameters;
            snackParams.Width = actionWidth;

            Text.LayoutParameters = snackParams;
        }

        /// <summary>
        /// Hides the bar at once without animation and without raising DismissFinished.
        /// </summary>
        public void Remove()
        {
            ClearActions();
            view.Visibility = ViewStates.Gone;
        }
    }

    public class CustomButton : Button
    {
        System.Action Action;

        public CustomButton(Context context, IAttributeSet attribute, int defStyleAttr) :
            base(context, attribute, defStyleAttr)
        {
            LinearLayout.LayoutParams parms =
                new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, PixelUtils.DpToPx(56, context));
            this.LayoutParameters = parms;
            this.SetPadding(PixelUtils.DpToPx(12, context), PixelUtils.DpToPx(18, context), PixelUtils.DpToPx(12, context), PixelUtils.DpToPx(18, context));
            this.SetTextSize(ComplexUnitType.Sp, 14.0f);

            if (isLollipopOrNewer)
            {
                int[] attrsArray = { Resource.Attribute.customColoredRipple };
                // Resolves the theme's ripple drawable id. The TypedArray is recycled before use,
                // as Android requires.
                global::Android.Content.Res.TypedArray array = context.ObtainStyledAttributes(attrsArray);
                int rippleLocation = array.GetResourceId(0, 0);
                array.Recycle();
                this.SetBackgroundResource(rippleLocation);
            }

        }

        private bool isLollipopOrNewer
        {
            // API level 21 is Lollipop, the first with ripple drawables.
            get { return (int)global::Android.OS.Build.VERSION.SdkInt >= 21; }
        }

        /// <summary>
        /// From API 21 the ripple gives press feedback and Click runs the action. Below that, the
        /// Touch handler draws the feedback itself.
        /// </summary>
        public void SetAction(System.Action action)
        {
            Action = action;
            if (!isLollipopOrNewer)
            {
                Touch += CustomButton_Touch;
            }
            else
            {
                Click += (a, b) => { Action.Invoke(); };
            }
        }

        private void CustomButton_Touch(object sender, global::Android.Views.View.TouchEventArgs e)
        {
            // Down shows white as pressed feedback; Up or Cancel restores the primary colour, and
            // only Up runs the action.
            if (e.Event.Action == MotionEventActions.Down)
            {
                SetBackgroundColor(Color.White);
            }
            else if (e.Event.Action == MotionEventActions.Cancel || e.Event.Action == MotionEventActions.Up)
            {

                SetBackgroundColor(Resources.GetColor(Resource.Color.primary));
                if (e.Event.Action == MotionEventActions.Up)
                {
                    Action.Invoke();
                }
            }
        }
    }
}
