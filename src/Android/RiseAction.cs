/*
 * Pairs a queued command with the device address it targets, so that commands can be removed by
 * address.
 */
using System;

namespace CyviRo.Android
{
    public class RiseAction
    {
        public Action Action { get; set; }
        public string Address { get; set; }

        public RiseAction(Action a, string address)
        {
            this.Action = a;
            this.Address = address;
        }
    }
}
