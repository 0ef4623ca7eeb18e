/*
 * Provides a ViewPager that ignores touch, so pages change only through code, and that moves the
 * wizard fragments' event handlers along with the current page.
 */
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace CyviRo.Android
{
    public class NonSwipeableViewPager : ViewPager
    {
        public NonSwipeableViewPager(Context context) : base(context) { }

        public NonSwipeableViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        /// <summary>
        /// Detaches the handlers from the page being left before attaching them to the target page,
        /// so only the page being shown handles events. The adapter must be a
        /// WizardContentStatePagerAdapter.
        /// </summary>
        public override void SetCurrentItem(int item, bool smoothScroll)
        {
            var fragmentToDetach = (Adapter as WizardContentStatePagerAdapter).GetItem(CurrentItem) as WizardContentFragment;
            if (fragmentToDetach != null)
                fragmentToDetach.DetachEventHandlers();
            var fragmentToAttach = (Adapter as WizardContentStatePagerAdapter).GetItem(item) as WizardContentFragment;
            if (fragmentToAttach != null)
                fragmentToAttach.AttachEventHandlers();
            base.SetCurrentItem(item, smoothScroll);
        }
    }
}
