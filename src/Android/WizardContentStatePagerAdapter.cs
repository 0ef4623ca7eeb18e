/*
 * Supplies the setup wizard's nine pages to a fragment pager. One instance of each page fragment
 * is built up front, and that same instance is returned for its position, so GetItem and Reset
 * work on the same objects. The page constants serve as the switch cases and give callers names
 * for positions 0 to 8.
 */
using Android.Support.V4.App;

namespace CyviRo.Android
{
    public class WizardContentStatePagerAdapter : FragmentStatePagerAdapter
    {
        /// <summary>
        /// Must match the page constants and switch cases; a larger value would have the pager ask
        /// for positions that fall through to a blank Fragment.
        /// </summary>
        private const int FRAGMENT_COUNT = 9;

        readonly DetectionFragment detectionFragment;
        readonly CenterShadeFragment centerShadeFragment;
        readonly AttachChainFragment attachChainFragment;
        readonly MountToWallFragment mountToWallFragment;
        readonly ConfiguringFragment configuringFragment;
        readonly CloseShadesFragment closeShadesFragment;
        readonly OpenShadesFragment openShadesFragment;
        readonly SelectGroupFragment selectGroupFragment;
        readonly CongratsFragment congratsFragment;

        public const int DetectionPage = 0;
        public const int CenterShadePage = 1;
        public const int AttachChainPage = 2;
        public const int MountToWallPage = 3;
        public const int ConfiguringPage = 4;
        public const int CloseShadesPage = 5;
        public const int OpenShadesPage = 6;
        public const int SelectGroupPage = 7;
        public const int CongratsPage = 8;

        public override int Count
        {
            get { return FRAGMENT_COUNT; }
        }

        public WizardContentStatePagerAdapter(FragmentManager fm) : base (fm)
        {
            // Every page is created once here rather than in GetItem, so each position keeps
            // returning the same fragment object for the adapter's lifetime.
            detectionFragment = new DetectionFragment();
            centerShadeFragment = new CenterShadeFragment();
            attachChainFragment = new AttachChainFragment();
            mountToWallFragment = new MountToWallFragment();
            configuringFragment = new ConfiguringFragment();
            closeShadesFragment = new CloseShadesFragment();
            openShadesFragment = new OpenShadesFragment();
            selectGroupFragment = new SelectGroupFragment();
            congratsFragment = new CongratsFragment();
        }

        public override Fragment GetItem(int position)
        {
            switch (position)
            {
                case DetectionPage:
                    return detectionFragment;

                case CenterShadePage:
                    return centerShadeFragment;

                case AttachChainPage:
                    return attachChainFragment;

                case MountToWallPage:
                    return mountToWallFragment;

                case ConfiguringPage:
                    return configuringFragment;

                case CloseShadesPage:
                    return closeShadesFragment;

                case OpenShadesPage:
                    return openShadesFragment;

                case SelectGroupPage:
                    return selectGroupFragment;

                case CongratsPage:
                    return congratsFragment;
            }

            // Reached only for a position outside 0 to 8, which gets an empty fragment instead of
            // an exception.
            return new Fragment();
        }

        /// <summary>
        /// Calls Reset on each of the nine held fragments, in page order. These are the same
        /// instances GetItem hands out.
        /// </summary>
        public void Reset()
        {
            detectionFragment.Reset();
            centerShadeFragment.Reset();
            attachChainFragment.Reset();
            mountToWallFragment.Reset();
            configuringFragment.Reset();
            closeShadesFragment.Reset();
            openShadesFragment.Reset();
            selectGroupFragment.Reset();
            congratsFragment.Reset();
        }
    }
}
