/*
 * Plugs task priorities into the generic SQLite repository, pairing a per-item column enum with a
 * plural one.
 */
using System;
using BraneRix.ApplicationModel.SQLite;
using System.Collections.ObjectModel;

namespace BraneRix.Workflow
{
    public sealed class TaskPrioritiesRepository : SQLiteRepository<TaskPriority, TaskPrioritiesDataSet, TaskPriority_Columns, TaskPriorities_Columns>
    {
        public override ReadOnlyCollection<TaskPriority_Columns> ItemMembers
        {
            // Lists all priority columns, ordered by underlying enum value.
            get { return new ReadOnlyCollection<TaskPriority_Columns>((TaskPriority_Columns[])Enum.GetValues(typeof(TaskPriority_Columns))); }
        }
    }
}
