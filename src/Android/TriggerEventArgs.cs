/*
 * Event data carrying a single request byte to event handlers.
 */
using System;

namespace CyviRo.Android
{
    public class TriggerEventArgs : EventArgs
    {
        public byte Request { get; set; }

        public TriggerEventArgs(byte request)
        {
            Request = request;
        }
    }
}
