/*
 * Shows the accumulated debug log and lets the user email it through a chooser of mail apps. The
 * text view is filled once in OnCreate, while the email reads DebugInfo.Output again at click
 * time, so lines logged later appear only in the mail.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Util;

namespace CyviRo.Android
{
	[Activity]
	public class DebugActivity : Activity
	{
		private Button button;

		private TextView textView;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			RequestWindowFeature(WindowFeatures.NoTitle);

			SetContentView(Resource.Layout.DebugLayout);

			// Get our UI controls from the loaded layout
			textView = FindViewById<TextView>(Resource.Id.DebugTextView2);
			textView.Text = DebugInfo.Output;
			button = FindViewById<Button>(Resource.Id.DebugSendMailButton);

			button.Click += SendMail;
		}

		private void SendMail(object sender, EventArgs e)
		{
			Intent emailIntent = new Intent(Intent.ActionSend);

			emailIntent.SetType("message/rfc822");
			emailIntent.PutExtra(Intent.ExtraEmail, new [] { "debug@support.example" });
			emailIntent.PutExtra(Intent.ExtraSubject, "RISE debug @ " + DateTime.Now.ToString("U"));
			emailIntent.PutExtra(Intent.ExtraText, DebugInfo.Output);

			try {
				// Any exception from starting the chooser is reported to the user as no mail
				// client being installed.
				this.StartActivity(Intent.CreateChooser(emailIntent, "Send mail..."));
			} catch {
				Toast.MakeText(this, "There are no email clients installed.", ToastLength.Short).Show();
			}
		}
	}
}
