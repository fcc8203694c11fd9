/*
 * Event data for a device status change, holding the device, a message, the old and new status and
 * a trials count.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class OnlineStatusChangeEventArgs : EventArgs
    {
        /// <summary>
        /// TrialsCount defaults to -1 when the caller leaves it out, and it is the only property
        /// that stays writable after construction.
        /// </summary>
        public OnlineStatusChangeEventArgs(IOnlineDevice device, string message, OnlineStatus oldStatus, OnlineStatus newStatus, int trialsCount = -1)
        {
            Device = device;
            Message = message;
            OldStatus = oldStatus;
            Status = newStatus;
            TrialsCount = trialsCount;
        }

        public IOnlineDevice Device { get; private set; }
        public string Message { get; private set; }
        public int TrialsCount { get; set; }
        public OnlineStatus Status { get; private set; }
        public OnlineStatus OldStatus { get; private set; }
    }
}
