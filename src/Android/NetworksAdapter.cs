/*
 * Adapts the network list for the ListView, with two fixed header rows, the ID line and a prompt,
 * placed before the networks. Every position is shifted by 2: Count adds 2, the indexer and
 * GetItemId return null and 0 for rows 0 and 1, and IsEnabled disables those rows. For example, 3
 * networks give a Count of 5, and position 4 maps to Networks[2].
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Object = Java.Lang.Object;

namespace CyviRo.Android
{
	public class NetworksAdapter : BaseAdapter<WifiNetwork>
	{
		private readonly Activity context;

		/// <summary>
		/// Shown on row 0, or "N/A" when null or empty.
		/// </summary>
		public string Id;
		public List<WifiNetwork> Networks = new List<WifiNetwork>();

		public NetworksAdapter(Activity context)
		{
			this.context = context;
		}

		public override int Count => Networks.Count + 2;

		public override WifiNetwork this[int position]
		{
			get
			{
				if (position == 0 || position == 1)
				{
					return null;
				}

				return Networks[position - 2];
			}
		}

		public override long GetItemId(int position)
		{
			if (position == 0 || position == 1)
			{
				return 0;
			}

			// The network's Index serves as the row id.
			return Networks[position - 2].Index;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView as LinearLayout;

			if (view == null)
			{
				view = context.LayoutInflater.Inflate(Resource.Layout.GardelorConnectNetworkRow, null) as LinearLayout;
			}

			var text = view.FindViewById<TextView>(global::Android.Resource.Id.Text1);
			var statusText = view.FindViewById<TextView>(global::Android.Resource.Id.Text2);

			if (position == 0)
			{
				text.Text = "ID: " + (string.IsNullOrEmpty(Id) ? "N/A" : Id);
				text.SetTextColor(Color.White);
				((LinearLayout.LayoutParams)statusText.LayoutParameters).Weight = 0;
				statusText.Text = string.Empty;
			}
			else if (position == 1)
			{
				text.Text = "CHOOSE A WI-FI NETWORK:";
				text.SetTextColor(Color.White);
				((LinearLayout.LayoutParams)statusText.LayoutParameters).Weight = 0;
				statusText.Text = string.Empty;
			}
			else
			{
				text.Text = Networks[position - 2].Name;
				text.SetTextColor(Color.White);

				if (Networks[position - 2].IsConnected)
				{
					((LinearLayout.LayoutParams)statusText.LayoutParameters).Weight = 1;
					statusText.Text = "Connected";
					statusText.SetTextColor(Color.White);
				}
				else
				{
					((LinearLayout.LayoutParams)statusText.LayoutParameters).Weight = 0;
					statusText.Text = string.Empty;
				}
			}

			return view;
		}

		public override bool AreAllItemsEnabled()
		{
			return false;
		}

		public override bool IsEnabled(int position)
		{
			return position > 1;
		}
	}
}
