/*
 * Models a named group of devices, stored with sqlite-net with Name as the primary key and runtime
 * members marked Ignore. Adding to or removing from Peripherals subscribes or unsubscribes the
 * group to each device's events, and the handlers aggregate them. Connection changes are re-raised
 * with the device, State is averaged over devices, and trigger replies are counted per batch. The
 * group's Triggers list is kept as the union of device triggers and pushed back to devices that
 * lack entries. Movement and most trigger commands go only to connected devices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using SQLite;

namespace CyviRo.Android
{
	public class Group
	{
		/// <summary>
		/// Counts device replies in the current trigger batch; it is shared by the TriggersSet,
		/// TriggerSuccess and TriggerFail handlers, each of which resets it to 0 when its batch
		/// ends.
		/// </summary>
		private int triggerSaveCounter = 0;

		[PrimaryKey, Unique]
		public string Name { get; set; }

		[Ignore]
		public int Count {
			get { return Peripherals.Count; }
		}

		[Ignore]
		public bool ShouldBeConnecting { get; internal set; }

		[Ignore]
		public int ConnectedDevicesCount {
			get {
				int connectedCount = 0;

				foreach (Device device in Peripherals) {
					if (device.ConnectionState == ConnectionState.Connected) {
						connectedCount++;
					}
				}

				return connectedCount;
			}
		}

		[Ignore]
		public int NeedToBeConnectedCount {
			get {
				int needToBeConnectedCount = 0;

				foreach (Device device in Peripherals) {
					if (device.NeedsToBeConnected) {
						needToBeConnectedCount++;
					}
				}

				return needToBeConnectedCount;
			}
		}

		[Ignore]
		public bool NeededDevicesConnected {
			get {
				var devicesConnected = true;

				foreach (Device device in Peripherals) {
					if (device.NeedsToBeConnected &&
						device.ConnectionState != ConnectionState.Connected) {
						devicesConnected = false;
					}
				}

				return devicesConnected;
			}
		}

		/// <summary>
		/// A group with no device marked as needed counts as not connected even if devices are
		/// connected; otherwise every needed device must be connected.
		/// </summary>
		[Ignore]
		public bool IsConnected {
			get {
				if (NeedToBeConnectedCount > 0) {
					return NeededDevicesConnected;
				} else {
					return false;
				}
			}
		}

		public bool IsReconnecting {
			get {
				foreach (var device in Peripherals) {
					if (device.ConnectionState == ConnectionState.Reconnecting) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Average device position; integer division truncates, e.g. device states 40 and 55 give
		/// 47.
		/// </summary>
		[Ignore]
		public int State { get; private set; }

		public List<Trigger> Triggers;

		[Ignore]
		public bool IsEmpty {
			get { return Count == 0; }
		}

		public readonly ObservableCollection<Device> Peripherals;

		public System.EventHandler<EventArgs> StateChanged;

		public System.EventHandler<ConnectionEventArgs> ConnectionStateChanged;

		public System.EventHandler<TriggerEventArgs> TriggerSuccess;

		public System.EventHandler<TriggerEventArgs> TriggerFail;

		public Group()
		{
			Triggers = new List<Trigger>();
			Peripherals = new ObservableCollection<Device>();
			Peripherals.CollectionChanged += OnPeripheralsCollectionChanged;
		}

		private void OnPeripheralsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Either list is null when the change carries no items of that kind, e.g. OldItems on
			// an Add.
			if (e.OldItems != null) {
				foreach (Device d in e.OldItems) {
					// need to unsubscribe event when Device is removed
					d.ConnectionStateChanged -= OnDeviceConnectionChanged;
					d.StateChanged -= OnDeviceStateChanged;
					d.TriggersSet -= OnDeviceTriggersSet;
					d.TriggerSuccess -= OnDeviceTriggerSuccess;
					d.TriggerFail -= OnDeviceTriggerFail;
					d.DiscoverServicesTimeout -= OnDiscoverServicesTimeout;
				}
			}
			if (e.NewItems != null) {
				foreach (Device d in e.NewItems) {
					d.ConnectionStateChanged += OnDeviceConnectionChanged;
					d.StateChanged += OnDeviceStateChanged;
					d.TriggersSet += OnDeviceTriggersSet;
					d.TriggerSuccess += OnDeviceTriggerSuccess;
					d.TriggerFail += OnDeviceTriggerFail;
					d.DiscoverServicesTimeout += OnDiscoverServicesTimeout;
				}
			}
		}

		private void OnDeviceConnectionChanged(object sender, EventArgs e)
		{
			// Tell the main list that our state changed.

			if (sender.GetType() == typeof(Device)) {
				var device = sender as Device;
				if (device != null) {
					// Only Connected causes a State recalculation; every state is then re-raised
					// with the device.
					switch (device.ConnectionState) {
						case ConnectionState.Connected:
							OnDeviceConnected(sender, e);
							break;
						case ConnectionState.Connecting:
							break;
						case ConnectionState.Disconnecting:
							break;
						case ConnectionState.Disconnected:
							break;
						case ConnectionState.Reconnecting:
							break;
					}
					if (ConnectionStateChanged != null) {
						ConnectionStateChanged(this, new ConnectionEventArgs { Device = device });
					}
				}
			}
		}

		/// <summary>
		/// Recomputes State as the average over needed devices, but only once all of them are
		/// connected; any needed device still unconnected leaves State unchanged. Example: needed
		/// devices at 30 and 61 give (30+61)/2 = 45. Unlike OnDeviceStateChanged, no StateChanged
		/// is raised.
		/// </summary>
		private void OnDeviceConnected(object sender, EventArgs e)
		{
			var connectedState = 0;

			foreach (Device d in Peripherals) {
				if (d.NeedsToBeConnected &&
					d.ConnectionState == ConnectionState.Connected) {
					connectedState += d.State;
				} else if (d.NeedsToBeConnected &&
						   d.ConnectionState != ConnectionState.Connected) {
					return;
				}
			}

			// Guards the division below when no device is marked as needed.
			if (NeedToBeConnectedCount == 0) {
				return;
			}

			State = connectedState / NeedToBeConnectedCount;
		}

		/// <summary>
		/// Averages over all peripherals, not only needed ones, and returns without an event as
		/// soon as one is not connected; when it gets through, ConnectedDevicesCount equals Count.
		/// </summary>
		private void OnDeviceStateChanged(object sender, EventArgs e)
		{
			var connectedState = 0;

			foreach (Device d in Peripherals) {
				if (d.ConnectionState == ConnectionState.Connected) {
					connectedState += d.State;
				} else {
					return;
				}
			}

			State = connectedState / ConnectedDevicesCount;

			var handler = StateChanged;
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Waits until as many TriggersSet events as there are devices have arrived, e.g. the third
		/// of three. It then checks that all devices hold the same triggers and copies any missing
		/// ones.
		/// </summary>
		private void OnDeviceTriggersSet(object sender, EventArgs e)
		{
			triggerSaveCounter = triggerSaveCounter + 1;
			if (triggerSaveCounter == Count) {
				// check consistency here
				if (!CheckTriggerConsistency()) {
					FixTriggerConsistency();
				}

				triggerSaveCounter = 0;
			}
		}

		private void OnDeviceTriggerSuccess(object sender, TriggerEventArgs e)
		{
			// TriggerSuccess fires once per batch, only after every connected device has
			// succeeded, not on each reply; only connected devices are sent the request.
			triggerSaveCounter++;
			// With >=, the batch also completes if the connected count drops below the replies
			// already counted.
			if (triggerSaveCounter >= ConnectedDevicesCount) {
				if (TriggerSuccess != null) {
					TriggerSuccess(this, e);
				}
				triggerSaveCounter = 0;
			}
		}

		/// <summary>
		/// Failures are passed on at once rather than counted; the counter is reset only when a
		/// listener exists.
		/// </summary>
		private void OnDeviceTriggerFail(object sender, TriggerEventArgs e)
		{
			if (TriggerFail != null) {
				TriggerFail(this, e);
				triggerSaveCounter = 0;
			}
		}

		/// <summary>
		/// Rebuilds this.Triggers as the union of all device triggers in first-seen order, which
		/// FixTriggerConsistency relies on, so this must run first. Returns false if any device
		/// lacks any trigger in the union; membership uses Trigger.Equals.
		/// </summary>
		private bool CheckTriggerConsistency()
		{
			var triggerModel = new List<Trigger>();

			//collect all triggers
			foreach (Device d in Peripherals) {
				foreach (Trigger trigger in d.Triggers) {
					if (!(triggerModel.Contains(trigger))) {
						triggerModel.Add(trigger);
					}
				}
			}

			var isConsistent = true;

			this.Triggers = new List<Trigger>();
			//check if each device contains collected triggers
			foreach (var trigger in triggerModel) {
				this.Triggers.Add(trigger);
				foreach (Device d in Peripherals) {
					isConsistent &= d.Triggers.Contains(trigger);
				}
			}

			return isConsistent;
		}

		/// <summary>
		/// Makes no connection check, unlike the group's other trigger commands.
		/// </summary>
		private void FixTriggerConsistency()
		{
			foreach (var trigger in this.Triggers) {
				foreach (Device d in Peripherals) {
					if (!(d.Triggers.Contains(trigger))) {
						d.AddTrigger(trigger);
					}
				}
			}
		}

		public bool Contains(Device device)
		{
			return Peripherals.Contains(device);
		}

		public Device GetDevice(int index)
		{
			return Peripherals[index];
		}

		public void AddDevice(Device device)
		{
			Peripherals.Add(device);

			//state recalculation as in OnDeviceConnected
			var connectedState = 0;

			foreach (Device d in Peripherals) {
				if (d.NeedsToBeConnected &&
					d.ConnectionState == ConnectionState.Connected) {
					connectedState += d.State;
				} else if ((d.NeedsToBeConnected && d.ConnectionState != ConnectionState.Connected) || NeedToBeConnectedCount == 0) {
					return;
				}
			}

			State = connectedState / NeedToBeConnectedCount;
		}

		public void RemoveDevice(Device device)
		{
			Peripherals.Remove(device);
		}

		/// <summary>
		/// Sets the group State immediately, before any device confirms, and sends the position
		/// only to connected devices.
		/// </summary>
		public void MoveTo(int percent)
		{
			State = percent;
			foreach (var d in Peripherals)
			{
				if (d.ConnectionState == ConnectionState.Connected) {
					d.MoveTo(percent);
				}
			}
		}

		public void MoveUp()
		{
			foreach (var d in Peripherals) {
				if (d.ConnectionState == ConnectionState.Connected) {
					d.MoveUp();
				}
			}
		}

		public void MoveDown()
		{
			foreach (var d in Peripherals) {
				if (d.ConnectionState == ConnectionState.Connected) {
					d.MoveDown();
				}
			}
		}

		public void Stop()
		{
			foreach (var d in Peripherals) {
				if (d.ConnectionState == ConnectionState.Connected) {
					d.Stop();
				}
			}
		}

		/// <summary>
		/// Looks only in the group's own Triggers list, so an id held only by a device throws.
		/// </summary>
		public Trigger GetTriggerById(int id)
		{
			foreach (Trigger t in Triggers) {
				if (t.Id == id) {
					return t;
				}
			}
			throw new Exception("Invalid trigger id");
		}

		/// <summary>
		/// Collects distinct ids from the devices' triggers, not from the group list, in first-seen
		/// order.
		/// </summary>
		public List<int> GetTriggerIds()
		{
			var list = new List<int>(); // list bude obsahovat uz pouzite triggery

			foreach (Device d in Peripherals) {
				foreach (Trigger t in d.Triggers) {
					if (list.IndexOf(t.Id) < 0) //position of existing item in list
					{
						list.Add(t.Id);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Rejects a trigger equal to one with a different id, so saving a trigger with its own
		/// current values is allowed.
		/// </summary>
		public bool CanAddTrigger(Trigger trigger)
		{
			foreach (Trigger t in Triggers) {
				if (t.Id != trigger.Id && t.Equals(trigger)) {
					return false;
				}
			}

			return true;
		}

		public void AddTriggerToModelIfNeeded(Trigger trigger)
		{
			//adds trigger to model so other devices easily pickup new change
			if (!(Triggers.Contains(trigger))) {
				Triggers.Add(trigger);
			}
		}

		/// <summary>
		/// The model keeps the trigger even if sending fails; the first unconnected device raises
		/// TriggerFail with CommandAddTrigger and stops the loop, so later devices are not sent it.
		/// </summary>
		public void AddTrigger(Trigger t)
		{
			// List.Sort uses Trigger's own ordering.
			Triggers.Add(t);
			Triggers.Sort();

			foreach (var d in Peripherals) {
				if (d.ConnectionState == ConnectionState.Connected) {
					d.AddTrigger(t);
				} else {
					if (TriggerFail != null) {
						// CommandAddTrigger is parsed as a hex string into the byte carried by the
						// event.
						this.TriggerFail(this, new TriggerEventArgs(Convert.ToByte(Constants.CommandAddTrigger, 16)));
					}
					break;
				}
			}
		}

		/// <summary>
		/// Each trigger goes through AddTrigger separately, so an unconnected device raises
		/// TriggerFail once per trigger.
		/// </summary>
		public void AddTriggers(List<Trigger> triggers)
		{
			foreach (var trigger in triggers) {
				AddTrigger(trigger);
			}
		}

		/// <summary>
		/// Copies the editable fields into the matching model entry in place, keeping its Id and
		/// object identity.
		/// </summary>
		public void EditTrigger(Trigger trigger)
		{
			//update trigger in model
			foreach (Trigger t in Triggers) {
				if (t.Id == trigger.Id) {
					t.Time = trigger.Time;
					t.IsEnabled = trigger.IsEnabled;
					t.TargetState = trigger.TargetState;
					t.Schedule = trigger.Schedule;
				}
			}

			//update trigger on each device
			foreach (var d in Peripherals) {
				if (d.ConnectionState == ConnectionState.Connected) {
					d.EditTrigger(trigger);
				}
			}
		}

		/// <summary>
		/// Leaves the group's Triggers list unchanged.
		/// </summary>
		public void RemoveTrigger(Trigger t)
		{
			foreach (var d in Peripherals) {
				if (d.ConnectionState == ConnectionState.Connected) {
					d.RemoveTrigger(t);
				}
			}
		}

		public void RemoveAllTriggers()
		{
			Triggers = new List<Trigger>();

			foreach (var d in Peripherals) {
				if (d.ConnectionState == ConnectionState.Connected) {
					d.RemoveAllTriggers();
				}
			}
		}

		public void ReadTrigger(int id)
		{
			foreach (var d in Peripherals) {
				if (d.ConnectionState == ConnectionState.Connected) {
					d.ReadTrigger(id);
				}
			}
		}

		/// <summary>
		/// For each device, copies connection state and peripheral from an initialised in-range
		/// device with the same address and marks it as needed. Initialised devices that are
		/// neither connected nor connecting are then asked to connect. A NullReferenceException
		/// stops the loop and is only logged, so later devices are skipped.
		/// </summary>
		public void Connect()
		{
			ShouldBeConnecting = true;

			try {
				foreach (var device in Peripherals) {
					foreach (var found in DeviceList.RisesInRange) {
						if (device.Address.Equals(found.Address) && found.IsInitialised) {
							device.ConnectionState = found.ConnectionState;
							device.Peripheral = found.Peripheral; //maybe dangerous
							device.IsInitialised = true;
							device.NeedsToBeConnected = true;
						}
					}
					if (device.IsInitialised &&
						device.ConnectionState != ConnectionState.Connected &&
						device.ConnectionState != ConnectionState.Connecting) {
						device.Connect();
					}
				}
			} catch (NullReferenceException ex) {
				DebugInfo.Log(ex.StackTrace);
			}
		}

		/// <summary>
		/// Clears BTQueue before asking devices to disconnect; devices already disconnecting or
		/// disconnected are skipped.
		/// </summary>
		public void Disconnect()
		{
			ShouldBeConnecting = false;

			BTQueue.Clear();

			foreach (var d in Peripherals) {
				if ((d.ConnectionState != ConnectionState.Disconnecting) &&
					(d.ConnectionState != ConnectionState.Disconnected)) {
					d.Disconnect();
				}
			}
		}

		public bool IsConnecting()
		{
			foreach (var device in Peripherals) {
				if (device.ConnectionState == ConnectionState.Connecting) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Only needed devices are touched. Connected or connecting ones are cycled, disconnected
		/// ones get a plain Connect, and other states are left alone.
		/// </summary>
		public void DisconnectAndReconnect()
		{
			foreach (var device in Peripherals) {
				if (!device.NeedsToBeConnected) {
					continue;
				}

				if (device.ConnectionState == ConnectionState.Connected ||
					device.ConnectionState == ConnectionState.Connecting) {
					device.DisconnectAndReconnect();
				} else if (device.ConnectionState == ConnectionState.Disconnected) {
					device.Connect();
				}
			}
		}

		public void DisconnectAndConnect()
		{
			foreach (var device in Peripherals) {
				if (!device.NeedsToBeConnected) {
					continue;
				}

				device.DisconnectAndConnect();
			}
		}

		/// <summary>
		/// Only connected devices whose up-to-date flag has been set count; unset devices are
		/// excluded.
		/// </summary>
		public List<Device> GetOutOfDateDevices()
		{
			List<Device> outOfDateDevicesList = new List<Device>();

			foreach (var device in Peripherals) {
				if (!device.IsFirmwareUpToDate && device.IsFirmwareUpToDateFlagSet && device.ConnectionState == ConnectionState.Connected) {
					outOfDateDevicesList.Add(device);
				}
			}

			return outOfDateDevicesList;
		}

		public bool AreAnyDiscoverServicesTimersRunning()
		{
			foreach (var device in Peripherals) {
				if (device.IsDiscoverServicesTimerRunning()) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A timeout on any device refreshes the cache of every connected device in the group.
		/// </summary>
		private void OnDiscoverServicesTimeout(System.Object src, EventArgs args)
		{
			RefreshGroupsCache();
		}

		private void RefreshGroupsCache()
		{
			foreach (var device in Peripherals) {
				if (device.ConnectionState == ConnectionState.Connected) {
					device.RefreshCache();
				}
			}
		}
	}
}
