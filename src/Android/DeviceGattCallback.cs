/*
 * Receives Android GATT callbacks for one Device and turns characteristic reads and notifications
 * into Device properties and events, telling characteristics apart by comparing references with
 * the Device's own characteristic fields. Read, write, descriptor-write and service-discovery
 * callbacks each end by calling BTQueue.Continue, so the next queued Bluetooth operation starts
 * only after the current one completes. Notifications do not call it. Reading the state
 * characteristic yields the trigger IDs and requests each trigger. Trigger response notifications
 * then fill Device.Triggers until it matches the ID count, at which point TriggersSet fires or, if
 * duplicate IDs were seen, the triggers are removed and written back. After a connection, service
 * discovery starts with a ten-second timeout timer.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Bluetooth;
using Java.Lang;

namespace CyviRo.Android
{
	internal class DeviceGattCallback : BluetoothGattCallback
	{
		/// <summary>
		/// Set while parsing the state characteristic when the trigger ID list contained repeats.
		/// It is checked once every requested trigger has been read back, then cleared.
		/// </summary>
		private bool DuplicateTriggersExist;
		protected Device Device;
		/// <summary>
		/// Created lazily, runs on a System.Timers thread pool thread and raises
		/// DiscoverServicesTimeout once per start.
		/// </summary>
		public Timer DiscoverServicesTimer;
		public EventHandler<EventArgs> DiscoverServicesTimeout;

		public DeviceGattCallback(Device device)
		{
			Device = device;
			// Read and notification handling share the trigger lists and the duplicate flag, so
			// both run under this one lock.
			charLock = new object();
		}

		private object charLock;

		public override void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)

		{
			lock (charLock)
			{
				byte[] value = characteristic.GetValue();
				// A null value still releases the queue, so later operations are not held up by a
				// failed read.
				if (value == null) //If the value is null, just return from the function
				{
					DebugInfo.Log(Device.GetCharacteristicString(characteristic) + " value is NULL");
					BTQueue.Continue();
					return;
				}

				if (characteristic == Device.ReadStateCharacteristic) //Only the ReadState characteristic is an array of bytes
				{
					DebugInfo.Log(Device.GetCharacteristicString(characteristic) + " value: [" + string.Join(", ", characteristic.GetValue()) + "]");

				}
				else //Everything else is just a string, otherwise the log would be filled with useless bytes
				{
					DebugInfo.Log(Device.GetCharacteristicString(characteristic) + " value: " + Encoding.Default.GetString(characteristic.GetValue()));
				}

				if (characteristic == Device.DeviceNameCharacteristic)
				{
					string tempStr = CleanString(value); //There may be unprintable spaces at the end of the name field
					// If the name's second-to-last character is not a space, a space is inserted
					// before its last character, e.g. "Shade1" becomes "Shade 1". Names of one
					// character, or that are blank, are left as read.
					if (!string.IsNullOrWhiteSpace(tempStr) && tempStr.Length > 1 && tempStr[tempStr.Length - 2] != ' ')
					{
						tempStr = tempStr.Substring(0, tempStr.Length - 1) + " " + tempStr[tempStr.Length - 1];
					}

					Device.DeviceName = tempStr;
				}
				
				else if (characteristic == Device.SoftwareRevisionCharacteristic)
				{
					string tempStr = CleanString(value);
					// The flag records that the revision has been read, so IsFirmwareUpToDate can
					// be told apart from its default.
					Device.IsFirmwareUpToDateFlagSet = true;
					Device.IsFirmwareUpToDate = !Device.IsUpdateNeeded(tempStr);

				}
				
				
				else if (characteristic == Device.HardwareRevisionCharacteristic)
				{
					Device.HardwareVersion = CleanString(value);
				}
				else if (characteristic == Device.ReadStateCharacteristic)
				{
					// Byte 0 is the state; the remaining bytes are pairs forming 16-bit trigger
					// IDs.
					Device.State = Convert.ToInt16(value[0]);
					Device.StateChanged?.Invoke(Device, EventArgs.Empty);

					//Here we will get all the trigger IDs
					Device.TriggerIds = new List<int>();
					// IDs are read at odd offsets 1, 3, 5 and so on. For a 6-byte value, i is 1, 3
					// and 5, and the last read takes byte 5 plus one padding zero.
					for (var i = 1; i < value.Length; i = i + 2)
					{
						byte[] padded = value;
						// A value shorter than 17 bytes is copied into a zeroed 17-byte buffer, so
						// the missing IDs read as 0 and are not added.
						if (padded.Length < 17)
						{
							byte[] n = new byte[17];
							Array.Copy(padded, n, padded.Length);
							padded = n;
						}

						// BitConverter reads in the platform's byte order, so the low byte of each
						// ID comes first on little-endian devices.
						var id = BitConverter.ToInt16(padded, i);
						if (id != 0)
						{
							Device.TriggerIds.Add(id);
						}
					}

					// Distinct keeps the first occurrence of each ID in order. The count
					// comparison is what records that duplicates were present.
					var distinct = Device.TriggerIds.Distinct().ToList();

					if (distinct.Count != Device.TriggerIds.Count)
					{
						DuplicateTriggersExist = true;
					} else
					{
						DuplicateTriggersExist = false;
					}

					Device.TriggerIds = distinct;

					// Each ReadTrigger answer arrives as a trigger response notification, handled
					// in OnCharacteristicChanged, which counts the results against this
					// deduplicated list.
					foreach (var id in Device.TriggerIds)
					{
						Device.ReadTrigger(id);
					}
				}
				
				else if (characteristic == Device.ParentGroupCharacteristic)
				{
					// An empty value or one equal to the default group hex string means no group,
					// so GroupName is set to empty.
					if (value.Length != 0 && !ByteArrayToString(value).Equals(Constants.DefaultGroupName))
					{
						List<byte> groupBytes = value.ToList();
						// The last byte is dropped, then zero bytes are removed before the ASCII
						// decode, e.g. 'A','B',0,0,x gives "AB".
						groupBytes.RemoveAt(groupBytes.Count - 1);

						Device.GroupName = System.Text.Encoding.ASCII.GetString(groupBytes.Where(b => b != 0).ToArray()).Trim();
					} else
					{
						Device.GroupName = string.Empty;
					}

				}
				else if (characteristic == Device.BatteryCharacteristic)
				{
					Device.BatteryRead = true;
					// Only the first byte is used as the level. The single notification is kept on
					// during a firmware update, so battery changes keep arriving then.
					Device.BatteryLevel = Convert.ToInt16(value[0]);
					if (!Device.IsPerformingFirmwareUpdate)
					{
						Device.DisableSingleNotification(Device.BatteryCharacteristic);
					}
				}
				
				BTQueue.Continue();
			}
		}

		/// <summary>
		/// Declared async void so it can wait 200 ms before discovering services without blocking
		/// the callback thread. Exceptions after the await are not returned to any caller.
		/// </summary>
		public override async void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
		{
			if (gatt == null)
				return;
			DebugInfo.Log((gatt.Device.Name + " " + newState + "; gatt status " + GattStatusToString(status)).ToUpperInvariant());

			base.OnConnectionStateChange(gatt, status, newState);
			// Cleared on every state change, so a battery level must be read again after
			// reconnecting.
			Device.BatteryRead = false;
			switch (newState)
			{

				case ProfileState.Connected:
				// Discovery starts for both connecting and connected, and each one starts or
				// resumes the timeout timer.
				case ProfileState.Connecting:
					await Task.Delay(200);
					gatt.DiscoverServices();
					EnableDiscoverServicesTimer();
					break;

				case ProfileState.Disconnected:
				case ProfileState.Disconnecting:
					System.Console.WriteLine("Device state: {0}", Device.ConnectionState);
					// Skipped when already disconnected, for example after the disconnect write
					// below has set the state, so ConnectionStateChanged is not raised twice.
					if (Device.ConnectionState != ConnectionState.Disconnected)
					{
						Device.ResetCharacteristics();
						Device.ConnectionState = ConnectionState.Disconnected;
						Device.ConnectionStateChanged?.Invoke(Device, EventArgs.Empty);
					}
					break;
			}
		}

		public override void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status)
		{
			base.OnDescriptorWrite(gatt, descriptor, status);
			BTQueue.Continue();
		}

		public override void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status)
		{
			base.OnServicesDiscovered(gatt, status);
			// The queue is released before OnDiscoveredService runs, so operations that method
			// queues can start at once.
			BTQueue.Continue();

			Device.OnDiscoveredService();
		}

		public override void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
		{
			base.OnCharacteristicWrite(gatt, characteristic, status);

			if (characteristic == Device.FirmwareControlCharacteristic)
			{
				// The first written byte is compared with the command code parsed from hex.
				if (characteristic.GetValue()[0] == Convert.ToByte(Constants.CommandDisconnect, 16))
				{
					DebugInfo.Log("Disconnected");
					Device.ResetCharacteristics();
					Device.ConnectionState = ConnectionState.Disconnected;
					Device.ConnectionStateChanged?.Invoke(Device, EventArgs.Empty);
					// Closing here, before the sleep, means this Gatt object is not used again.
					// The 500 ms sleep blocks this callback thread before the queue continues.
					Device.Gatt.Close();

					//Wait 500 mills after close for the device to shutdown service
					System.Threading.Thread.Sleep(500);
				}
				else if (characteristic.GetValue()[0] == Convert.ToByte(Constants.CommandFactoryReset, 16))
				{
					// Blocks for two seconds before the queue continues, so the next operation
					// waits until the factory reset has had that time.
					System.Threading.Thread.Sleep(2000);
				}
				else if (characteristic.GetValue()[0] == Convert.ToByte(Constants.CommandFirmwareUpdate, 16))
				{
					DebugInfo.Log("Wrote firmware update command.");
				}
			}

			// Every write releases the queue, whatever the characteristic or status.
			BTQueue.Continue();
		}

		/// <summary>
		/// Notifications are not queued operations, so this handler never calls BTQueue.Continue.
		/// </summary>
		public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
		{
			
			base.OnCharacteristicChanged(gatt, characteristic);
			lock (charLock)
			{

				try //Some characteristics can't convert bytes to ASCII or Unicode, so we use try/catch
				{
					// Compared by characteristic name rather than reference because only the name
					// string is needed for the log filter.
					if (Device.GetCharacteristicString(characteristic) != "BatteryCharacteristic") //Battery notifications flood the log.
					{
						DebugInfo.Log(Device.GetCharacteristicString(characteristic) + " value: " + Encoding.Default.GetString(characteristic.GetValue()));
					}
				} catch (Java.Lang.Exception e)
				{
					DebugInfo.Log(Device.GetCharacteristicString(characteristic) + " error: " + e.Message);
				}

				//Only the wizard needs the rest of this.
				if (WizardActivity.IsWizardRunning)
				{
					//When the calibration characteristic changes, we check the response code
					if (characteristic == Device.CalibrateCharacteristic)
					{
						// Both 31 and 30 count as calibration success and F0 as failure; any other
						// first byte raises no event. None of this runs unless the wizard is
						// active.
						if (characteristic.GetValue()[0] == Convert.ToByte(Constants.ResponseAutoCalibrateSuccess, 16))
						{
							//The wizard listens to this event
							Device.CalibrateSuccess?.Invoke(Device, EventArgs.Empty);
						}
						else if (characteristic.GetValue()[0] == Convert.ToByte(Constants.ResponseSuccess, 16))
						{
							Device.CalibrateSuccess?.Invoke(Device, EventArgs.Empty);
						}
						else if (characteristic.GetValue()[0] == Convert.ToByte(Constants.ResponseFail, 16))
						{
							Device.CalibrateFail?.Invoke(Device, EventArgs.Empty);
						}
					}
				}

				if (characteristic == Device.TriggerResponseCharacteristic)
				{
					//The trigger responses are GET, SET, EDIT
					var success = characteristic.GetValue()[0] == Convert.ToByte(Constants.ResponseSuccess, 16);
					var command = characteristic.GetValue()[1];
					if (command == Convert.ToByte(Constants.CommandReadTrigger, 16))
					{
						if (success)
						{
							// Read-trigger layout: bytes 2–3 ID, 4–7 timestamp, 8 schedule, 9
							// position, 10 enabled, so the value must be at least 11 bytes.
							var id = BitConverter.ToInt16(characteristic.GetValue(), 2);
							var timestamp = DateTimeUtils.TimestampToDateTime(BitConverter.ToInt32(characteristic.GetValue(), 4));
							var position = Convert.ToInt16(characteristic.GetValue()[9]);
							var enabled = Convert.ToBoolean(characteristic.GetValue()[10]);
							var schedule = (Schedule)Convert.ToInt16(characteristic.GetValue()[8]);
							Device.Triggers.Add(new Trigger(id, timestamp, position, enabled, schedule));
							// Completion is detected only by the count reaching the number of
							// requested IDs, so each ID must produce one successful response.
							if (Device.Triggers.Count == Device.TriggerIds.Count)
							{
								//Remove all triggers and start the add process over because duplicate read issue
								if (DuplicateTriggersExist)
								{
									Device.RemoveAllTriggers();
									// Triggers are copied before both lists are cleared, because
									// AddTrigger runs against the now-empty lists and the copy
									// holds the decoded values.
									var readTriggers = new List<Trigger>();
									foreach (var trigger in Device.Triggers)
									{
										readTriggers.Add(trigger);
									}

									Device.Triggers = new List<Trigger>();
									Device.TriggerIds = new List<int>();

									foreach (var trigger in readTriggers)
									{
										Device.AddTrigger(trigger);
									}

									DuplicateTriggersExist = false;
								} else // When we finish reading the triggers to the list, call the TriggersSet event
								{
									Device.TriggersSet?.Invoke(Device, EventArgs.Empty);
								}
							}
						}
						else
						{
							DebugInfo.Log("Failed to read trigger: " + BitConverter.ToInt16(characteristic.GetValue(), 2));
							// Returns without adding a trigger, so this response cannot bring the
							// count up to the number of requested IDs.
							return;
						}
					}

					else if (success)
					{
						// Add, remove, edit and remove-all responses raise a single success or
						// failure event that carries the echoed command byte, so listeners filter
						// by command.
						Device.TriggerSuccess?.Invoke(Device, new TriggerEventArgs(command));
					}

					else
					{
						Device.TriggerFail?.Invoke(Device, new TriggerEventArgs(command));
					}
				}
				else if (characteristic == Device.BatteryCharacteristic)
				{
					Device.BatteryRead = true;
					Device.BatteryLevel = Convert.ToInt16(characteristic.GetValue()[0]);
				}
				else if (characteristic == Device.ReadStateCharacteristic)
				{
					// Same decoding as the state read, but notifications carry only the state; the
					// trigger IDs are not reparsed here.
					Device.State = Convert.ToInt16(characteristic.GetValue()[0]);
					if (Device.StateChanged != null)
					{
						Device.StateChanged(Device, EventArgs.Empty);
					}
				}
			}
		}



		/// <summary>
		/// Renders each byte as two lowercase hex digits, e.g. {0x20, 0x0A} gives "200a", matching
		/// the format of DefaultGroupName.
		/// </summary>
		private string ByteArrayToString(byte[] bytes)
		{

			var hex = new StringBuilder(bytes.Length * 2);
			foreach (byte b in bytes)
				hex.AppendFormat("{0:x2}", b);
			return hex.ToString();
		}

		/// <summary>
		/// Scans from the end for the last byte that is neither zero nor a space and keeps
		/// everything up to it, e.g. 'A','b',' ',0 gives "Ab". If every byte is padding, lastIndex
		/// stays 0 and only the first byte is kept.
		/// </summary>
		private string CleanString(byte[] bArray)
		{
			int lastIndex = 0;
			var i = bArray.Length;
			while (i-- > 0)
			{
				if (bArray[i] != 0 && bArray[i] != Convert.ToByte(32))
				{
					lastIndex = i;
					break;
				}
			}
			byte[] newArray = new byte[lastIndex + 1];
			for (int j = 0; j < newArray.Length; j++)
			{
				newArray[j] = bArray[j];
			}

			return System.Text.Encoding.ASCII.GetString(newArray);
		}

		/// <summary>
		/// Named cases give readable log text; other statuses fall back to the enum's own ToString.
		/// </summary>
		private string GattStatusToString(GattStatus status)
		{
			switch (status)
			{
				case GattStatus.ConnectionCongested:
					return "ConnectionCongested";
				case GattStatus.Failure:
					return "Failure";
				case GattStatus.InsufficientAuthentication:
					return "InsufficientAuthentication";
				case GattStatus.InsufficientEncryption:
					return "InsufficientEncryption";
				case GattStatus.InvalidAttributeLength:
					return "InvalidAttributeLength";
				case GattStatus.InvalidOffset:
					return "InvalidOffset";
				case GattStatus.ReadNotPermitted:
					return "ReadNotPermitted";
				case GattStatus.RequestNotSupported:
					return "RequestNotSupported";
				case GattStatus.Success:
					return "Success";
				case GattStatus.WriteNotPermitted:
					return "WriteNotPermitted";
				default:
					return status.ToString();
			}
		}

		/// <summary>
		/// The Elapsed handler stops the timer, so the timeout fires once per start until the timer
		/// is started again.
		/// </summary>
		private void EnableDiscoverServicesTimer()
		{
			if (DiscoverServicesTimer == null)
			{
				DiscoverServicesTimer = new Timer();
				DiscoverServicesTimer.Interval = 10000;
				DiscoverServicesTimer.Elapsed += (object o, ElapsedEventArgs e) =>
				{
					DiscoverServicesTimer.Stop();
					DiscoverServicesTimeout?.Invoke(this, EventArgs.Empty);
				};

				//Wait to allow device to discover services normally.
			}

			DiscoverServicesTimer.Start();
		}
		/// <summary>
		/// Stop followed by Start restarts the full ten-second countdown.
		/// </summary>
		private void RestartDiscoverServicesTimer()
		{
			if (DiscoverServicesTimer != null)
			{
				//This is reset when discover services completes.
				DiscoverServicesTimer.Stop();
				DiscoverServicesTimer.Start();
			}
			else
			{
				EnableDiscoverServicesTimer();
			}
		}

		public void StopDiscoverServiceTimer()
		{
			if (DiscoverServicesTimer != null)
			{
				DiscoverServicesTimer.Stop();
			}
		}
		
	}
}
