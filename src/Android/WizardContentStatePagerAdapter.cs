using Android.Support.V4.App;

namespace CyviRo.Android
{
    /// <summary>
    /// Supplies the nine wizard steps in a fixed order; each step fragment is created once and kept
    /// for the adapter's lifetime, so the same instance is returned on every request.
    /// </summary>
    public class WizardContentStatePagerAdapter : FragmentStatePagerAdapter
    {
        /// <summary>
        /// Must equal the number of position constants below and the cases in GetItem; a larger
        /// value makes the pager show blank fragments.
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

        /// <summary>
        /// Page positions, 0 to 8. They double as the switch labels in GetItem, so reordering them
        /// reorders the wizard.
        /// </summary>
        public const int DetectionFragment = 0;
        public const int CenterShadesFragment = 1;
        public const int AttachChainFragment = 2;
        public const int MountToWallFragment = 3;
        public const int ConfiguringFragment = 4;
        public const int CloseShadesFragment = 5;
        public const int OpenShadesFragment = 6;
        public const int SelectGroupFragment = 7;
        public const int CongratsFragment = 8;

        public override int Count
        {
            get { return FRAGMENT_COUNT; }
        }

        public WizardContentStatePagerAdapter(FragmentManager fm) : base (fm)
        {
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

        /// <summary>
        /// Positions outside 0 to 8 get a new empty Fragment instead of an exception.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            switch (position)
            {
                case DetectionFragment:
                    return detectionFragment;

                case CenterShadesFragment:
                    return centerShadeFragment;

                case AttachChainFragment:
                    return attachChainFragment;

                case MountToWallFragment:
                    return mountToWallFragment;

                case ConfiguringFragment:
                    return configuringFragment;

                case CloseShadesFragment:
                    return closeShadesFragment;

                case OpenShadesFragment:
                    return openShadesFragment;

                case SelectGroupFragment:
                    return selectGroupFragment;

                case CongratsFragment:
                    return congratsFragment;
            }

            return new Fragment();
        }

        /// <summary>
        /// Clears every step, including ones not yet shown, so the wizard can be run again from the
        /// start.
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
