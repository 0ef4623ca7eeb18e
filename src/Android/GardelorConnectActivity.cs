/*
 * Runs the GARDELOR Connect setup screen, which starts Bluetooth advertising once the app's own
 * peripherals are idle and then lists the Wi-Fi networks the device reports. OnResume subscribes
 * to the static events of GardelorConnectPeripheralClient and starts a pool thread that waits
 * before advertising, and OnPause undoes those steps. Client events update the networks list and
 * the connected network name, and each change hands a sorted copy to NetworksAdapter on the UI
 * thread. Picking a network asks for a password and sends it with SetNetwork. A 30-second timer,
 * which the client can reset, together with the loader and the error dialogs, tracks progress.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Timer = System.Timers.Timer;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace CyviRo.Android
{
	[Activity(ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
	public class GardelorConnectActivity : Activity
	{
		private ListView listView;
		/// <summary>
		/// Master list fed by client events. The adapter only ever gets copies of it, so the list
		/// the UI binds is not changed while this one is edited or sorted.
		/// </summary>
		private readonly List<WifiNetwork> networks = new List<WifiNetwork>();
		/// <summary>
		/// The single error dialog reference. Every handler that opens an error dismisses the one
		/// still showing before replacing it.
		/// </summary>
		private AlertDialog errorAlert;
		private ImageButton backButton;
		private ProgressDialog loader;
		/// <summary>
		/// Null when no timeout is armed. It is created by ResetConnectionTimeout and disposed
		/// either there or in OnPause.
		/// </summary>
		private Timer timeoutTimer;
		/// <summary>
		/// Name from the last connected-state event, and empty after a disconnected one.
		/// OnNetworkAdded sets connection flags only while it is non-empty.
		/// </summary>
		private string connectedNetworkName;
		/// <summary>
		/// Cancelled in OnPause to end the wait for idle Bluetooth that this resume started.
		/// </summary>
		private CancellationTokenSource advertisingWait;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.GardelorConnect);

			backButton = FindViewById<ImageButton>(Resource.Id.headerButton);
			backButton.SetImageResource(Resource.Drawable.back);
			FindViewById<TextView>(Resource.Id.headerText).Text = "GARDELOR Connect";
			FindViewById<ImageButton>(Resource.Id.headerRight).Visibility = ViewStates.Invisible;

			listView = FindViewById<ListView>(Resource.Id.gardelorConnectNetworks);
			listView.Adapter = new NetworksAdapter(this);
			listView.ChoiceMode = ChoiceMode.Single;

			//Background
			BackgroundManager.ManageBackground(this, null);
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Handlers are added here and removed in OnPause, so each resume holds one handler per
			// event. It also means the static client events do not keep a paused activity
			// reachable.
			backButton.Click += Back;
			listView.ItemClick += OnNetworkSelected;
			GardelorConnectPeripheralClient.Connected += OnDeviceConnected;
			GardelorConnectPeripheralClient.IdChanged += OnDeviceIdChanged;
			GardelorConnectPeripheralClient.NetworkAdded += OnNetworkAdded;
			GardelorConnectPeripheralClient.TimeoutReset += ResetConnectionTimeout;
			GardelorConnectPeripheralClient.NetworkConnectionStateChanged += OnNetworkConnectionStateChanged;
			GardelorConnectPeripheralClient.BluetoothDisabled += OnBluetoothDisabled;
			GardelorConnectPeripheralClient.Unsupported += OnUnsupported;

			// The loader stays until the device connects, a connected state arrives or an error
			// dialog replaces it. Cancelling it finishes the screen.
			ShowConnectionLoader();

			//Wait till queue is empty and all devices are disconnected and then start advertising
			var waiting = advertisingWait = new CancellationTokenSource();
			ThreadPool.QueueUserWorkItem(_ =>
			{
				// Exits when every peripheral in every group is Disconnected and the Bluetooth
				// queue is empty, or when the screen pauses; it checks again every 100 ms.
				while (!waiting.IsCancellationRequested)
				{
					var isBusy = false;

					foreach (var group in Groups.List)
					{
						foreach (var peripheral in group.Peripherals)
						{
							if (peripheral.ConnectionState != ConnectionState.Disconnected)
							{
								isBusy = true;
							}
						}
					}

					if (!isBusy && BTQueue.IsEmpty)
					{
						break;
					}

					Thread.Sleep(100);
				}

				// The suffix is a random number from 1 to 998 (the upper bound is exclusive),
				// giving names from RISEAPP1 to RISEAPP998. A paused screen starts no advertising.
				RunOnUiThread(() =>
				{
					if (!waiting.IsCancellationRequested)
					{
						GardelorConnectPeripheralClient.StartAdvertising("RISEAPP" + (new Random().Next(1, 999)));
					}
				});
			});
		}

		protected override void OnPause()
		{
			base.OnPause();

			// Cancelling first stops the pool thread's polling. It also makes the queued UI
			// callback skip StartAdvertising if the loop has already exited.
			advertisingWait.Cancel();
			if (timeoutTimer != null)
			{
				if (timeoutTimer.Enabled)
				{
					timeoutTimer.Stop();
				}
				timeoutTimer.Dispose();
				timeoutTimer = null;
			}

			backButton.Click -= Back;
			listView.ItemClick -= OnNetworkSelected;
			GardelorConnectPeripheralClient.Connected -= OnDeviceConnected;
			GardelorConnectPeripheralClient.IdChanged -= OnDeviceIdChanged;
			GardelorConnectPeripheralClient.NetworkAdded -= OnNetworkAdded;
			GardelorConnectPeripheralClient.TimeoutReset -= ResetConnectionTimeout;
			GardelorConnectPeripheralClient.NetworkConnectionStateChanged -= OnNetworkConnectionStateChanged;
			GardelorConnectPeripheralClient.BluetoothDisabled -= OnBluetoothDisabled;
			GardelorConnectPeripheralClient.Unsupported -= OnUnsupported;

			// Ends advertising and any link to the device, so the next OnResume advertises again
			// under a newly drawn name.
			GardelorConnectPeripheralClient.StopAdvertisingAndDisconnect();
		}

		private void Back(object sender, EventArgs e)
		{
			Finish();
		}

		private void OnDeviceConnected()
		{
			if (loader != null && loader.IsShowing)
			{
				loader.Dismiss();
			}

			if (errorAlert != null && errorAlert.IsShowing)
			{
				errorAlert.Dismiss();
			}

			GardelorConnectPeripheralClient.StopAdvertising();

			// Connected is raised for each network the bridge reports; ResetConnectionTimeout
			// disposes an earlier timer before it starts a new one.
			ResetConnectionTimeout();
		}

		private void OnDeviceIdChanged(object sender, IdChangedEventArgs e)
		{
			// Row 0 of the adapter shows this id, so the list is refreshed to redraw it.
			RunOnUiThread(() =>
			{

				((NetworksAdapter)listView.Adapter).Id = e.Id;
				((NetworksAdapter)listView.Adapter).NotifyDataSetChanged();
			});
		}

		private void OnDeviceDisconnected()
		{
			ShowConnectionLoader();
		}

		private void OnNetworkAdded(object sender, NetworkEventArgs e)
		{
			// Contains and IndexOf match by WifiNetwork's equality. A repeated network keeps its
			// slot and only its Name is updated; other fields of the new object are ignored.
			if (networks.Contains(e.Network))
			{
				networks[networks.IndexOf(e.Network)].Name = e.Network.Name;
			}
			else
			{
				networks.Add(e.Network);
			}

			// Example: with connectedNetworkName "Home" and networks Home and Office, Home is
			// marked connected and Office is not. With no name known, the flags stay as they
			// arrived.
			if (!string.IsNullOrEmpty(connectedNetworkName))
			{
				foreach (WifiNetwork network in networks)
				{
					if (network.Name == connectedNetworkName)
					{
						network.IsConnected = true; 
					}
					else
					{
						network.IsConnected = false; 
					}
				}
			}

			// Sort uses WifiNetwork's own ordering, and the adapter shows the rows in this order
			// after its two header rows.
			networks.Sort();
			// The copy is made here, on the thread that changes the list, not on the UI thread.
			var copy = new List<WifiNetwork>(networks);

			RunOnUiThread(() =>
			{
				((NetworksAdapter)listView.Adapter).Networks = copy;
				((NetworksAdapter)listView.Adapter).NotifyDataSetChanged();
			});
		}

		private void ResetConnectionTimeout()
		{
			if (timeoutTimer != null)
			{
				if (timeoutTimer.Enabled)
				{
					timeoutTimer.Stop();
				}
				timeoutTimer.Dispose();
				timeoutTimer = null;
			}

			// The interval is 30000 ms, and AutoReset keeps its default of true, so Elapsed fires
			// every 30 s until the timer is reset or disposed. Elapsed runs on a pool thread,
			// which is why ShowTimeoutError posts to the UI thread.
			timeoutTimer = new Timer(30000);
			timeoutTimer.Elapsed += (timer, e) =>
			{
				ShowTimeoutError();
			};
			timeoutTimer.Start();
		}

		private void OnNetworkConnectionStateChanged(object sender, NetworkConnectionEventArgs e)
		{
			// A connected state records the name and marks only the networks with that exact name.
			// It also dismisses the loader and any error dialog.
			if (e.IsConnected)
			{
				connectedNetworkName = e.NetworkName;
				foreach (WifiNetwork network in networks)
				{
					if (network.Name == connectedNetworkName)
					{
						network.IsConnected = true;
					}
					else
					{
						network.IsConnected = false;
					}
				}
				networks.Sort();
				var copy = new List<WifiNetwork>(networks);

				RunOnUiThread(() =>
				{
					((NetworksAdapter)listView.Adapter).Networks = copy;
					((NetworksAdapter)listView.Adapter).NotifyDataSetChanged();

					if (loader != null && loader.IsShowing)
					{
						loader.Dismiss();
					}

					if (errorAlert != null && errorAlert.IsShowing)
					{
						errorAlert.Dismiss();
					}
				});

			}
			else
			{
				// The name is set to empty rather than null, so OnNetworkAdded's IsNullOrEmpty
				// check also skips its flag pass after a disconnect.
				connectedNetworkName = string.Empty;
				foreach (WifiNetwork network in networks)
				{
					network.IsConnected = false;
				}
				networks.Sort();
				var copy = new List<WifiNetwork>(networks);

				RunOnUiThread(() =>
				{
					((NetworksAdapter)listView.Adapter).Networks = copy;
					((NetworksAdapter)listView.Adapter).NotifyDataSetChanged();
				});
			}

			// This check runs after either branch. Status 2 opens the LAN error and 8 the WAN
			// error; any other code opens no dialog.
			if (e.IsError)
			{
				if (e.StatusCode == 2)
				{
					ShowLanError();
				}
				else if (e.StatusCode == 8)
				{
					ShowWanError();
				}
			}
		}

		private void OnBluetoothDisabled()
		{
			RunOnUiThread(() =>
			{
				if (loader != null && loader.IsShowing)
				{
					loader.Dismiss();
				}

				if (errorAlert != null && errorAlert.IsShowing)
				{
					errorAlert.Dismiss();
				}

				// Pressing OK finishes the activity, as it does for the unsupported-device and
				// timeout alerts.
				errorAlert = new AlertDialog.Builder(this)
					.SetTitle("Error")
					.SetMessage("Your device's bluetooth is disabled. Enabled bluetooth and try again.")
					.SetNeutralButton("OK", (sender, e) =>
					{
						Finish();
					})
					.Show();
			});
		}

		private void OnUnsupported()
		{
			RunOnUiThread(() =>
			{
				if (loader != null && loader.IsShowing)
				{
					loader.Dismiss();
				}

				if (errorAlert != null && errorAlert.IsShowing)
				{
					errorAlert.Dismiss();
				}

				errorAlert = new AlertDialog.Builder(this)
					.SetTitle("Error")
					.SetMessage("Configuring GARDELOR Connect is not supported on your Android device. Please use some other supported Android or iOS device for configuring.")
					.SetNeutralButton("OK", (sender, e) =>
					{Finish();})
					.Show();
			});
		}

		private void OnNetworkSelected(object sender, AdapterView.ItemClickEventArgs e)
		{
			EditText input = new EditText(this)
			{
				InputType = global::Android.Text.InputTypes.ClassText | global::Android.Text.InputTypes.TextVariationPassword
			};
			// The adapter disables its two header rows, so a click lands on a network row. The
			// indexer then returns Networks[e.Position - 2].
			WifiNetwork network = ((NetworksAdapter)listView.Adapter)[e.Position];

			AlertDialog alert = new AlertDialog.Builder(this)
                .SetTitle("Enter Password")
                .SetView(input)
                .SetPositiveButton("OK", (dialog, args) =>
                {
	                ((AlertDialog)dialog).Cancel();
	                ((AlertDialog)dialog).Dismiss();

	                // The network is sent by its Index with the typed text as its password. The
	                // loader then waits for a connection-state event or the timeout.
	                GardelorConnectPeripheralClient.SetNetwork(network.Index, input.Text);
	                ShowConnectionLoader();
                })
                .SetNegativeButton("Cancel", (dialog, args) =>
                {
	                ((AlertDialog)dialog).Cancel();
	                ((AlertDialog)dialog).Dismiss();
                }).Create();

			// Focus and the soft keyboard are requested only once the dialog is shown and the
			// input view is attached.
			alert.ShowEvent += (a, b) =>
			{
				input.RequestFocus();
				var imm = (InputMethodManager)GetSystemService(InputMethodService);
				imm.ShowSoftInput(input, global::Android.Views.InputMethods.ShowFlags.Implicit);
			};
			alert.Show();
		}

		private void ShowConnectionLoader()
		{
			RunOnUiThread(() =>
            {
                // An earlier loader still showing is dismissed before the new one replaces it.
                if (loader != null && loader.IsShowing)
                {
                    loader.Dismiss();
                }
                // The loader is indeterminate and cancelable; cancelling it, for example with
                // Back, finishes the activity.
                loader = ProgressDialog.Show(this, "Connecting...", string.Empty, true, true, (a, b) => Finish());
			});
		}

		private void ShowLanError()
		{
			RunOnUiThread(() =>
			{
				if (loader != null && loader.IsShowing)
				{
					loader.Dismiss();
				}

				if (errorAlert != null && errorAlert.IsShowing)
				{
					errorAlert.Dismiss();
				}

				// Pressing OK only closes the alert and leaves the list open, so another network
				// or password can be tried; the WAN error behaves the same way.
				errorAlert = new AlertDialog.Builder(this)
					.SetTitle("Error")
					.SetMessage("GARDELOR Connect failed to connect to selected WiFi network. Review entered data and try again.")
					.SetNeutralButton("OK", (sender, e) =>
					{
					})
					.Show();
			});
		}

		private void ShowWanError()
		{
			RunOnUiThread(() =>
			{
				if (loader != null && loader.IsShowing)
				{
					loader.Dismiss();
				}

				if (errorAlert != null && errorAlert.IsShowing)
				{
					errorAlert.Dismiss();
				}

				errorAlert = new AlertDialog.Builder(this)
					.SetTitle("Error")
					.SetMessage("GARDELOR Connect is connected to WiFi but unable to access network. Try restarting your router and try again.")
					.SetNeutralButton("OK", (sender, e) =>
					{
					})
					.Show();
			});
		}

		private void ShowTimeoutError()
		{
			RunOnUiThread(() =>
            {
				if (loader != null && loader.IsShowing)
				{
					loader.Dismiss();
				}

				if (errorAlert != null && errorAlert.IsShowing)
				{
					errorAlert.Dismiss();
				}

				// Unlike the LAN and WAN errors, pressing OK here finishes the activity.
				errorAlert = new AlertDialog.Builder(this)
                    .SetTitle("Error")
                    .SetMessage("Lost connection to GARDELOR Connect")
                    .SetNeutralButton("OK", (sender, e) =>
                    {
	                    Finish();
                    })
                    .Show();
            });
		}
	}
}
