/*
 * Tracks whether a sheet is time synchronised and accepts a sync time.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface ITimeSyncSheet
    {
        bool IsTimeSynched { get; set; }
        void SetSyncTime(DateTime time);
    }
}
