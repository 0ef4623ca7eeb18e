/*
 * Forwards Android GATT callbacks as C# events without checking the GattStatus they report.
 * Completed characteristic reads and writes raise their event first and then call
 * BTQueue.Continue. Descriptor writes only call BTQueue.Continue, while connection,
 * service-discovery and change notifications raise events without touching the queue.
 */
using System;
using Android.Bluetooth;

namespace CyviRo.Android
{
	public class GardelorConnectGattCallback : BluetoothGattCallback
	{
		public event Action Connected;
		public event Action Disconnected;
		public event Action ServicesDiscovered;
		public event EventHandler<BluetoothCharacteristicEventArgs> CharacteristicRead;
		public event EventHandler<BluetoothCharacteristicEventArgs> CharacteristicWrite;
		public event EventHandler<BluetoothCharacteristicEventArgs> CharacteristicChanged;

		/// <summary>
		/// Only newState decides the outcome; other states, such as Connecting, raise no event.
		/// </summary>
		public override void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
		{
			if (newState == ProfileState.Connected)
			{
				Connected?.Invoke();
			}
			else if (newState == ProfileState.Disconnected)
			{
				Disconnected?.Invoke();
			}
			else if ((int)newState == 133) //Device is not advertising for some reason
			{
				Disconnected?.Invoke();
			}
		}

		public override void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status)
		{
			ServicesDiscovered?.Invoke();
		}

		public override void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
		{
			// Handlers run before BTQueue.Continue, so they see this result before the queue
			// advances.
			CharacteristicRead?.Invoke(this, new BluetoothCharacteristicEventArgs(characteristic));
			BTQueue.Continue();
		}

		public override void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
		{
			CharacteristicWrite?.Invoke(this, new BluetoothCharacteristicEventArgs(characteristic));
			BTQueue.Continue();
		}

		public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
		{
			CharacteristicChanged?.Invoke(this, new BluetoothCharacteristicEventArgs(characteristic));
		}

		public override void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status)
		{
			BTQueue.Continue();
		}

		/// <summary>
		/// Carries the characteristic object the callback received.
		/// </summary>
		public class BluetoothCharacteristicEventArgs : EventArgs
		{
			public BluetoothGattCharacteristic Characteristic { get; }

			public BluetoothCharacteristicEventArgs(BluetoothGattCharacteristic characteristic)
			{
				Characteristic = characteristic;
			}
		}
	}
}
