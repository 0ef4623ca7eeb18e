/*
 * Sends analytics hits through a single Google Analytics tracker, which Init must create before
 * any other method runs, since every send uses GATracker. TrackAppEvent routes a category and
 * action pair to one of four senders. Unique scan and connect events are sent only the first time
 * an address is seen, which is tracked with in-memory lists on RiseApplication plus database
 * records. Connected and failed-connect events carry a custom metric of 1, with the device address
 * and the current group's device count as custom dimensions. The nested structs hold the
 * categories, actions, metric indexes, dimension indexes and timing names that callers pass in.
 */
using System;
using Android.Content;
using Android.Gms.Analytics;

using static Android.Gms.Analytics.HitBuilders;

namespace CyviRo.Android
{
    public static class GAHelper
    {
        private const string TRACKING_ID = "UA-XXXXXXXX-X";
        private static GoogleAnalytics GAInstance;
        private static Tracker GATracker;

        /// <summary>
        /// Automatic activity tracking is turned off, so screens are reported only through
        /// TrackScreenChange. Calling Init again replaces the tracker.
        /// </summary>
        public static void Init(Context context)
        {
            GAInstance = GoogleAnalytics.GetInstance(context);
            GATracker = GAInstance.NewTracker(TRACKING_ID);

            GATracker.EnableAutoActivityTracking(false);
        }

        /// <summary>
        /// Pairs not listed here fall through and send nothing, for example ("Scanning",
        /// "Scanned"). C# string == compares by value, so the constants need not be the same
        /// instances.
        /// </summary>
        public static void TrackAppEvent(string category, string action, string address)
        {
            if (category == GAEventCategory.Scanning && action == GAEventAction.UniqueScan)
            {
                SendScanEventIfUnique(address);
                return;
            }
            if (category == GAEventCategory.Connecting && action == GAEventAction.UniqueConnect)
            {
                SendConnectEventIfUnique(address);
                return;
            }

            if (category == GAEventCategory.Connecting && action == GAEventAction.Connected)
            {
                SendCustomMetricEvent(category, action, GACustomMetric.Connected, 1, address);
                return;
            }
            if (category == GAEventCategory.Connecting && action == GAEventAction.ConnectingFailed)
            {
                SendCustomMetricEvent(category, action, GACustomMetric.ConnectingFailed, 1, address);
                return;
            }
        }

        /// <summary>
        /// The screen name is set on the tracker, so hits sent after this one carry the same screen
        /// name until it changes.
        /// </summary>
        public static void TrackScreenChange(string screenName)
        {
            GATracker.SetScreenName(screenName);
            GATracker.Send(new ScreenViewBuilder().Build());
        }

        /// <summary>
        /// Uniqueness is decided by address alone against RiseApplication.UniqueScannedDevices, and
        /// the stored time is not compared here. A true result records the address in memory and
        /// the database, so a second call with the same address returns false.
        /// </summary>
        public static bool IsScanRecordUniqueForTheDay(string deviceAddress)
        {
            foreach (var record in RiseApplication.UniqueScannedDevices)
            {
                if (record.DeviceAddress.Equals(deviceAddress))
                {
                    return false;
                }
            }

            var currentScan = new ScanRecord(deviceAddress, DateTime.Now);
            RiseDB.AddScanRecordToDbIfNotPresent(currentScan);

            RiseApplication.UniqueScannedDevices.Add(currentScan);

            return true;
        }

        /// <summary>
        /// Same scheme as the scan check, applied to RiseApplication.UniqueConnectedDevices and
        /// ConnectRecord rows.
        /// </summary>
        public static bool IsConnectRecordUniqueForTheDay(string deviceAddress)
        {
            foreach (var record in RiseApplication.UniqueConnectedDevices)
            {
                if (record.DeviceAddress.Equals(deviceAddress))
                {
                    return false;
                }
            }

            var currentconnect = new ConnectRecord(deviceAddress, DateTime.Now);
            RiseDB.AddConnectRecordToDbIfNotPresent(currentconnect);

            RiseApplication.UniqueConnectedDevices.Add(currentconnect);

            return true;
        }
        /// <summary>
        /// Sends the unique-scan metric with the address dimension only. Unlike
        /// SendCustomMetricEvent, it adds no devices-in-group dimension.
        /// </summary>
        static void SendScanEventIfUnique(string address)
        {
            if (IsScanRecordUniqueForTheDay(address))
            {
                EventBuilder scanBuilder = new EventBuilder(GAEventCategory.Scanning, GAEventAction.UniqueScan);
                scanBuilder.SetCustomMetric(GACustomMetric.UniqueScansPerDay, 1);
                scanBuilder.SetCustomDimension(GACustomDimesion.DeviceAddress, address);
                GATracker.Send(scanBuilder.Build());
            } 
        }

        static void SendConnectEventIfUnique(string address)
        {
            if (IsConnectRecordUniqueForTheDay(address))
            {
                EventBuilder connectBuilder = new EventBuilder(GAEventCategory.Connecting, GAEventAction.UniqueConnect);
                connectBuilder.SetCustomMetric(GACustomMetric.UniqueConnectsPerDay, 1);
                connectBuilder.SetCustomDimension(GACustomDimesion.DeviceAddress, address);
                GATracker.Send(connectBuilder.Build());
            }
        }

        /// <summary>
        /// DevicesInGroup is sent as the text of RiseApplication.DevicesInCurrentGroup, for example
        /// "3".
        /// </summary>
        static void SendCustomMetricEvent(string eventCategory, string eventAction, int customMetric, int metricValue, string address)
        {
            EventBuilder eventBuilder = new EventBuilder(eventCategory, eventAction);
            eventBuilder.SetCustomMetric(customMetric, metricValue);
            eventBuilder.SetCustomDimension(GACustomDimesion.DeviceAddress, address);
            eventBuilder.SetCustomDimension(GACustomDimesion.DevicesInGroup, RiseApplication.DevicesInCurrentGroup.ToString());
            GATracker.Send(eventBuilder.Build());
        }

        /// <summary>
        /// A timing hit in the Connecting category, with the duration in milliseconds as its value
        /// and ConnectingTime as the variable name.
        /// </summary>
        public static void TrackConnectionTimingEvent(string deviceAddress, long timeInMs)
        {
            TimingBuilder timingBuilder = new TimingBuilder();
            timingBuilder.SetCategory(GAEventCategory.Connecting);
            timingBuilder.SetValue(timeInMs);
            timingBuilder.SetVariable(GATimingName.ConnectingTime);
            timingBuilder.SetCustomDimension(GACustomDimesion.DeviceAddress, deviceAddress);
            timingBuilder.SetCustomDimension(GACustomDimesion.DevicesInGroup, RiseApplication.DevicesInCurrentGroup.ToString());

            GATracker.Send(timingBuilder.Build());
        }

        /// <summary>
        /// An event with only a category and an action, and no label or value.
        /// </summary>
        public static void TrackHockeyAppInitFailEvent()
        {
            EventBuilder eventBuilder = new EventBuilder();
            eventBuilder.SetCategory(GAEventCategory.HockeyApp);
            eventBuilder.SetAction(GAEventAction.InitFailed);

            GATracker.Send(eventBuilder.Build());
        }

        /// <summary>
        /// Turns on reporting of uncaught exceptions through the same tracker, so Init must have
        /// run first.
        /// </summary>
        public static void EnableUnhandledExceptionReporting()
        {
            GATracker.EnableExceptionReporting(true);
        }

        public struct GAEventCategory
        {
            public const string Scanning            = "Scanning";
            public const string Connecting          = "Connecting";
            public const string HockeyApp           = "HockeyApp";
        }

        public struct GAEventAction
        {   
            public const string Scanned             = "Scanned";
            public const string UniqueScan          = "UniqueScan";
            public const string UniqueConnect       = "UniqueConnect";
            public const string Connected           = "Connected";
            public const string ConnectingFailed    = "ConnectingFailed";
            public const string ConnectingTimed     = "ConnectingTimed";
            public const string InitFailed          = "InitFailed";
        }

        /// <summary>
        /// Custom metric indexes as passed to SetCustomMetric. Each must match the metric slot with
        /// that index in the analytics property for its values to be counted there.
        /// </summary>
        public struct GACustomMetric
        {
            public const int Scans                 = 1;
            public const int UniqueScansPerDay     = 2;
            public const int UniqueConnectsPerDay  = 3;
            public const int Connected             = 4;
            public const int ConnectingFailed      = 5;
        }

        /// <summary>
        /// Custom dimension indexes 1 and 4, as passed to SetCustomDimension.
        /// </summary>
        public struct GACustomDimesion
        {
            public const int DeviceAddress = 1;
            public const int DevicesInGroup = 4;
        }

        public struct GATimingName
        {
            public const string ConnectingTime = "ConnectingTime";
        }
    }
}
