/*
 * Lists the devices of one group on the devices screen and carries out deleting a device from it.
 * A row's delete button opens a confirmation dialog. Confirming removes the device from the group,
 * the database and the in-range list at once. A connected device is also factory-reset and
 * disconnected, and a progress dialog stays open until its Disconnected state arrives. Both paths
 * end in the same clean-up, which may delete the emptied group, start the wizard when no devices
 * remain in any group, or finish the activity with another group's name as its result.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Preferences;
using Android.Widget;
using Android.Views;
using Android.Graphics.Drawables;

namespace CyviRo.Android
{
	public partial class DeviceAdapter : BaseAdapter<string>
	{
		/// <summary>
		/// Public so the activity can swap in a reloaded group; NotifyDataSetChanged must follow so
		/// that Count and the rows reflect the new group.
		/// </summary>
		public Group Group;

		readonly DevicesActivity Context;
		ProgressDialog deleteDialog;

		public DeviceAdapter (DevicesActivity context, Group group)
		{
			this.Context = context;
			Group = group;
		}

		public override long GetItemId (int position)
		{
			// Ids are row positions, not device identities, so they shift after a deletion.
			return position;
		}

		public override string this [int index] {
			get { return Group.GetDevice (index).DeviceName; }
		}

		public override int Count {
			get {
				return Group.Count;
			}
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var device = Group.GetDevice (position);

			// Each call inflates a fresh row, so the click handlers attached below belong to this
			// new view alone and do not pile up on a reused one.
			convertView = Context.LayoutInflater.Inflate (Resource.Layout.DevicesLVItem, null);
			convertView.FindViewById<TextView> (Resource.Id.textViewDeviceName).Text = device.DeviceName;
			convertView.FindViewById<TextView> (Resource.Id.textViewDeviceName).Click += delegate(object sender, System.EventArgs e) {
				device.Notify ();
			};

			// A BatteryLevel of exactly 1 on a device that is not connected shows text instead of
			// a percentage. The background is dropped, and the view is measured with unspecified
			// specs (0,0) so that its width can grow to fit the text.
			if (device.BatteryLevel == 1 && device.ConnectionState != ConnectionState.Connected) {
				var batteryLevelView = convertView.FindViewById<TextView> (Resource.Id.textViewBatteryPercentage);
				batteryLevelView.Background = null;
				batteryLevelView.Text = "Not Connected";
				batteryLevelView.Measure (0,0);

				var layoutParams = batteryLevelView.LayoutParameters;
				layoutParams.Width = batteryLevelView.MeasuredWidth;
			} else {
				// Otherwise the level gets a percent sign, e.g. 80 becomes "80%".
				convertView.FindViewById<TextView> (Resource.Id.textViewBatteryPercentage).Text = device.BatteryLevel + "%";
			}
				
			convertView.FindViewById<ImageButton> (Resource.Id.imageButtonDevicesDelete).Click += delegate(object sender, EventArgs e) {
				DeleteConfirm (position);
			};

			return convertView;
		}

		public override void NotifyDataSetChanged ()
		{
			base.NotifyDataSetChanged ();

			// Every refresh, including the ones this adapter triggers after a deletion, also
			// updates the activity's connection snackbar.
			Context.UpdateConnectionSnack ();
		}

		void ShowDeleteDialog()
		{
			deleteDialog = new ProgressDialog (Context);
			deleteDialog.Indeterminate = true;
			deleteDialog.SetCanceledOnTouchOutside (false);
			deleteDialog.SetMessage (Context.Resources.GetString (Resource.String.DeletingBlind));

			if (!Context.IsFinishing) {
				deleteDialog.Show ();
			}
		}

		void DeleteConfirm (int position)
		{
			// The Device object is captured now, so the dialog's Delete button acts on this device
			// even if rows shift before it is pressed.
			var deviceToDelete = Group.GetDevice (position);
			string devicesOrMotors = Context.Resources.GetString (Resource.String.DevicesOrMotors);
			string message = devicesOrMotors + " \"" + Group.GetDevice (position).DeviceName + "\"?";
			
			var builder = new AlertDialog.Builder (Context);
			builder.SetTitle (Resource.String.DeleteQuestion);
			builder.SetMessage (message);
			builder.SetPositiveButton (Resource.String.Delete, (o, e) => {
				DeleteDevice (deviceToDelete);
			});
			builder.SetNegativeButton (Resource.String.Cancel, (o, e) => {});

			if (!Context.IsFinishing) {
				builder.Create ().Show ();
			}
		}

		void DeleteDevice (Device deviceToReset)
		{
			try {
				if (deviceToReset.ConnectionState == ConnectionState.Connected) {
					// The device leaves the model first. The handler is then attached before
					// FactoryReset and Disconnect, so the Disconnected event that ends the
					// deletion reaches OnDeviceStateChanged.
					ShowDeleteDialog ();

					DeleteDeviceFromModel (deviceToReset, false);

					deviceToReset.ConnectionStateChanged += OnDeviceStateChanged;

					deviceToReset.FactoryReset ();
					deviceToReset.Disconnect ();
				} else {
					// An unconnected device raises no Disconnected event, so DeleteDeviceFromModel
					// runs the clean-up itself.
					DeleteDeviceFromModel (deviceToReset, true);
					Context.UpdateConnectionSnack ();
				}
			} catch (Exception ex) {
				// Any exception is logged by its stack trace and not rethrown.
				DebugInfo.Log (ex.StackTrace);
			}
		}

		/// <summary>
		/// Takes the motor out of its group, the database and the in-range list. A motor that was
		/// not connected gets no Disconnected event, so its clean-up runs here.
		/// </summary>
		void DeleteDeviceFromModel (Device device, bool wasNotConnected)
		{
			Group.RemoveDevice (device);
			RiseDB.DeleteDeviceFromDb (device);
			DeviceList.RisesInRange.Remove (device);
			NotifyDataSetChanged ();

			if (wasNotConnected) {
				OnDeviceToDeleteDisconnected (device, EventArgs.Empty);
			}
		}

		void OnDeviceStateChanged (object sender, EventArgs e)
		{
			// Only Disconnected leads anywhere; in the other states the handler stays attached and
			// waits.
			switch ((sender as Device).ConnectionState) {
			case ConnectionState.Connecting:
				break;
			case ConnectionState.Connected:
				break;
			case ConnectionState.Disconnecting:
				break;
			case ConnectionState.Disconnected:
				OnDeviceToDeleteDisconnected (sender, e);
				break;
			case ConnectionState.Reconnecting:
				break;
			}
		}

		void OnDeviceToDeleteDisconnected (Object source, EventArgs args)
		{
			var device = (Device)source;
			// Detaching first stops later state changes of this device from running the clean-up
			// again.
			device.ConnectionStateChanged -= OnDeviceStateChanged;

			if (deleteDialog != null && deleteDialog.IsShowing) {
				deleteDialog.Dismiss ();
			}

			Context.UpdateConnectionSnack ();

			if (Group.Peripherals.Count == 0) {
				RiseDB.DeleteGroupFromDb (this.Group);
				Groups.Delete (Group);
			}

			// With no devices left in any group, the stored group name is reset and the wizard is
			// started. Otherwise, if only this group emptied, the last group in Groups.List is
			// saved as the selection and returned to the caller as "group_name", and the activity
			// finishes.
			if (Groups.TotalPeripherals == 0) {
				var editor = PreferenceManager.GetDefaultSharedPreferences (Context).Edit ();
				editor.PutString ("last_selected_group_name", "No Groups Added");
				editor.Commit ();

                Context.StartActivityForResult (typeof(WizardActivity), Constants.PossibleGroupChange);
				
			} else if(Group.Peripherals.Count == 0) {
				var resultIntent = new Intent ();
				var groupNameToConnect = FindGroupNameToConnectTo ();

				var editor = PreferenceManager.GetDefaultSharedPreferences (Context).Edit ();
				editor.PutString ("last_selected_group_name", groupNameToConnect);
				editor.Commit ();

				resultIntent.PutExtra ("group_name", groupNameToConnect);
				Context.SetResult (Result.Ok, resultIntent);
				Context.Finish ();
			}
		}

		string FindGroupNameToConnectTo()
		{
			// Picks the last group in Groups.List; the list must hold at least one group here.
			return Groups.List [Groups.List.Count - 1].Name;
		}
	}
}
