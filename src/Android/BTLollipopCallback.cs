/*
 * Adapts Android's LE scanner callback to an inner BTCallback. Each scan result's device, RSSI and
 * raw scan record bytes go to its OnLeScan. That callback's GroupsDeviceFound event is re-raised
 * to this object's own GroupsDeviceFound subscribers.
 */
using System;
using Android.Bluetooth.LE;

namespace CyviRo.Android
{
    public class BTLollipopCallback : ScanCallback
    {
        public EventHandler<EventArgs> GroupsDeviceFound;

        public BTCallback ActualCallback {
            get;
            set;
        }

        public BTLollipopCallback()
        {
            this.ActualCallback = new BTCallback();
            // Subscribing here means the forwarding works only for the BTCallback created here;
            // assigning a different ActualCallback later leaves it unsubscribed.
            this.ActualCallback.GroupsDeviceFound += OnGroupsDeviceFound;
        }

        public override void OnScanFailed(ScanFailure errorCode)
        {
            base.OnScanFailed(errorCode);
        }

        public override void OnScanResult(ScanCallbackType callbackType, ScanResult result)
        {
            base.OnScanResult(callbackType, result);
            this.ActualCallback.OnLeScan(result.Device, result.Rssi, result.ScanRecord.GetBytes());
        }

        private void OnGroupsDeviceFound(object src, EventArgs args)
        {
            // Reading the delegate into a local first keeps the null check and the call on the
            // same value, even if subscribers change between them.
            var temp = this.GroupsDeviceFound;
            if (temp != null)
            {
                temp(src, args);
            }
        }
    }
}
