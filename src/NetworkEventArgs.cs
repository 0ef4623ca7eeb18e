/*
 * Defines three event-argument types for network events: one wraps a scanned network built from an
 * index and a name, one carries a connection report (status code, error and connected flags,
 * network name and message), and one carries a changed identifier.
 */
using System;

namespace CyviRo
{
	public class NetworkEventArgs : EventArgs
	{
		public WifiNetwork Network { get; }

		public NetworkEventArgs (int index, string name)
		{
			// The wrapped network starts with IsConnected false, because the caller supplies only
			// Index and Name.
			Network = new WifiNetwork () {
				Index = index,
				Name = name
			};
		}
	}

	public class NetworkConnectionEventArgs : EventArgs
	{

		public int StatusCode { get; }
		public bool IsError { get; }
		public bool IsConnected { get; }
		public string NetworkName { get; }
		public string StatusMessage { get; }

		public NetworkConnectionEventArgs (int status, bool isError, bool isConnected, string name, string message)
		{
			StatusCode = status;
			IsError = isError;
			IsConnected = isConnected;
			NetworkName = name;
			StatusMessage = message;
		}
	}

	public class IdChangedEventArgs : EventArgs
	{
		public string Id { get; }

		public IdChangedEventArgs (string id)
		{
			Id = id;
		}
	}
}
