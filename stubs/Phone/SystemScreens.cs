// The phone's own screens that the app's intents open: a browser, the mail chooser and the
// system's "turn on Bluetooth" prompt.
using System;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Runtime;

namespace Phone
{
	public static class SystemScreens
	{
		public static bool Open(Activity caller, Intent intent, int requestCode)
		{
			switch (intent.Action) {
			case Intent.ActionView:
				Host.Notice("opened: " + intent.Data);
				return true;
			case Intent.ActionChooser:
				intent.ExtraIntents.TryGetValue(Intent.ExtraIntent, out var target);
				var to = target?.GetStringArrayExtra(Intent.ExtraEmail);
				Host.Notice("opened: chooser \"" + intent.GetStringExtra(Intent.ExtraTitle) + "\" (" + target?.Type + ")"
					+ "\n  to: " + string.Join(", ", to ?? new string[0])
					+ "\n  subject: " + target?.GetStringExtra(Intent.ExtraSubject)
					+ "\n  text: " + (target?.GetStringExtra(Intent.ExtraText) ?? "").Replace("\n", "\n    "));
				return true;
			case BluetoothAdapter.ActionRequestEnable:
				Host.Post(() => AskToEnableBluetooth(caller, requestCode));
				return true;
			}
			return false;
		}

		/// <summary>The system asks the user; the answer comes back to the app as an activity result.</summary>
		static void AskToEnableBluetooth(Activity caller, int requestCode)
		{
			Host.PauseForSystemScreen(caller);
			var prompt = new AlertDialog.Builder(caller)
				.SetTitle("Bluetooth permission request")
				.SetMessage("An app wants to turn on Bluetooth.")
				.SetCancelable(false)
				.SetNegativeButton("Deny", (s, e) => Host.DeliverResult(caller, requestCode, Result.Canceled, null))
				.SetPositiveButton("Allow", (s, e) => {
					Radio.SetEnabled(true);
					Host.DeliverResult(caller, requestCode, Result.Ok, null);
				})
				.Create();
			prompt.Show();
		}
	}
}
