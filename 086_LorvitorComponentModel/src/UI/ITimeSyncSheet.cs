/*
 * Declares setting a sheet's sync time and its synchronized flag.
 */
using System;

namespace Lorvitor.ComponentModel.UI
{
    public interface ITimeSyncSheet
    {
        void SetSyncTime(DateTime time);
        bool IsTimeSynched { get; set; }
    }
}
