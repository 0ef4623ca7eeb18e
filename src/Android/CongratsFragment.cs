/*
 * Shows the wizard's closing page: a header and an image that, when tapped, calls the wizard
 * activity's FinishSetup, with the menu switched to its done mode.
 */
using Android.OS;
using Android.Views;

namespace CyviRo.Android
{
    public class CongratsFragment : WizardContentFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            //Stock Call
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            Header.Text = Resources.GetString(Resource.String.congrats_header);

            SetContentAsImage(Resource.Drawable.congrats);

            Content.Click += Done;

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Detaching here pairs with the += in OnCreateView, so a rebuilt view never leaves
            // Done attached twice.
            Content.Click -= Done;
        }

        public override void SetNavigationMode()
        {
            ((WizardActivity)Activity).MenuChange(WizardActivity.MENU_DONE);
        }

        private void Done(object sender, System.EventArgs e)
        {
            ((WizardActivity)Activity).FinishSetup();
        }
    }
}
