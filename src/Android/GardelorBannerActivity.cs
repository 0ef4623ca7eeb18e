using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace CyviRo.Android
{
	/// <summary>
	/// Full-screen banner with Read More and Close buttons pinned to the bottom.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class GardelorBannerActivity : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			//Create a relative layout as root view (better for placing buttons at the bottom)
			var relativeLayout = new RelativeLayout(this);

			//Banner image
			var image = new ImageView(this);
			image.SetImageResource(Resource.Drawable.advtv);
			image.SetScaleType(ImageView.ScaleType.FitXy);
			relativeLayout.AddView(image, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.FillParent)); //Fills the whole screen

			//Have buttons padded by about 30dp
			float scale = Resources.DisplayMetrics.Density;
			// Converts 30 dp to pixels; on a density 3.0 screen pad is 90 px.
			int pad = (int)(30 * scale);

			//Buttons layout
			var buttons = new LinearLayout(this);
			buttons.Orientation = Orientation.Horizontal; //Buttons next to each other

			//Read more button
			var readMore = new Button(this);
			readMore.Text = "Read More";
			readMore.SetTextColor(Color.Blue);
			readMore.SetPadding(0, pad, 0, pad);
			readMore.Click += ReadMore;

			//Close button
			var close = new Button(this);
			close.Text = "Close";
			close.SetTextColor(Color.Blue);
			close.SetPadding(0, pad, 0, pad);
			close.Click += Close;

			//Buttons layout params, buttons have equal 50/50 split
			var buttonParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent);
			buttonParams.Weight = 1;
			// The button row spans the whole width.
			var rowParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			rowParams.AddRule(LayoutRules.AlignParentBottom); //Always at the bottom

			//Add buttons
			buttons.AddView(readMore, buttonParams);
			// Both buttons share one params object; they hold the same width and weight values.
			buttons.AddView(close, buttonParams);

			//Add layout
			relativeLayout.AddView(buttons, rowParams);

			SetContentView(relativeLayout);
		}

		private void ReadMore(object sender, System.EventArgs e)
		{
			//Open the browser with the custom link
			Intent intent = new Intent(Intent.ActionView, Uri.Parse("https://www.shade-vendor.example"));
			// The browser opens on top, and the banner stays in the back stack.
			this.StartActivity(intent);

		}

		/// <summary>
		/// Starts the main screen before finishing, so the user is not sent back to whatever was
		/// behind the banner.
		/// </summary>
		private void Close(object sender, System.EventArgs e)
		{
			//Open the main app screen instead of activity
			StartActivity(typeof(DrawerMainActivity));

			//End this activity
			Finish();
		}
	}
}
