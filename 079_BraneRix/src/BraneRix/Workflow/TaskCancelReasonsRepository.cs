/*
 * Plugs cancel reasons into the generic SQLite repository; item members come from the singular
 * column enum, not the plural one.
 */
using System;
using BraneRix.ApplicationModel.SQLite;
using System.Collections.ObjectModel;

namespace BraneRix.Workflow
{
    public sealed class TaskCancelReasonsRepository : SQLiteRepository<TaskCancelReason, TaskCancelReasonsDataSet, TaskCancelReason_Columns, TaskCancelReasons_Columns>
    {
        public override ReadOnlyCollection<TaskCancelReason_Columns> ItemMembers
        {
            // A fresh array and read-only wrapper are built on each read.
            get { return new ReadOnlyCollection<TaskCancelReason_Columns>((TaskCancelReason_Columns[])Enum.GetValues(typeof(TaskCancelReason_Columns))); }
        }
    }
}
