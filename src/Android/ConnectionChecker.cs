/*
 * Makes sure every device of the activity's current group ends up connected, and reports progress
 * in a snackbar. CheckGroupConnections starts a group connect on the UI thread and listens to the
 * group's ConnectionStateChanged, unless the group is empty or its needed devices are already
 * connected. In that case it runs the completion check at once. Each Connected event re-counts the
 * group. When all devices are connected, the listener is detached and the connecting snackbar is
 * updated and then hidden; otherwise the connected-devices snackbar is shown again.
 */
using Android.Content;
using System;

namespace CyviRo.Android
{
    public class ConnectionChecker
    {
        CustomActivity mContext;

        public ConnectionChecker(CustomActivity context)
        {
            mContext = context;
        }

        public void CheckGroupConnections()
        {
            // The group is fetched from the activity on every call and never cached, so the
            // checker always works on whichever group is current.
            var group = mContext.GetCurrentGroup();

            if (!group.IsEmpty && !group.NeededDevicesConnected)
            {
                mContext.ShowConnectedDevicesSnack();

                // Removing before adding leaves exactly one handler, even when this method runs
                // several times.
                group.ConnectionStateChanged -= OnGroupConnectionStateChanged;
                group.ConnectionStateChanged += OnGroupConnectionStateChanged;

                mContext.RunOnUiThread(() =>
                {
                    group.Connect();
                });
            }
            else
            {
                OnGroupConnectedChecker(this, EventArgs.Empty);
            }
        }

        void OnGroupConnectionStateChanged(object sender, ConnectionEventArgs e)
        {
            // Only Connected triggers a re-count. Connecting, disconnect and other states are
            // ignored.
            switch (e.Device.ConnectionState)
            {
                case ConnectionState.Connected:
                    OnGroupConnectedChecker(sender, e);
                    break;
            }
        }

        void OnGroupConnectedChecker(object sender, EventArgs args)
        {
            var group = mContext.GetCurrentGroup();

            // Once every device is connected, the handler added in CheckGroupConnections is
            // removed, so later state changes no longer update the snackbar.
            if (group.ConnectedDevicesCount == group.Count)
            {
                group.ConnectionStateChanged -= OnGroupConnectionStateChanged;
                mContext.RunOnUiThread(() =>
                    {
						mContext.CreateOrUpdateConnectingSnack(group);
						mContext.HideSnackbar();
                    });
            }
            else
            {
                mContext.RunOnUiThread(() =>
                    {
						mContext.ShowConnectedDevicesSnack();
                    });
            }
        }
    }
}
