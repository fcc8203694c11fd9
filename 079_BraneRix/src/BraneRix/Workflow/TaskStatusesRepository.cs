/*
 * Plugs task statuses into the generic SQLite repository; ItemMembers exposes every status column,
 * read-only.
 */
using System;
using BraneRix.ApplicationModel.SQLite;
using System.Collections.ObjectModel;

namespace BraneRix.Workflow
{
    public sealed class TaskStatusesRepository : SQLiteRepository<TaskStatus, TaskStatusesDataSet, TaskStatus_Columns, TaskStatuses_Columns>
    {
        public override ReadOnlyCollection<TaskStatus_Columns> ItemMembers
        {
            // Adding a value to the column enum adds it here with no other change.
            get { return new ReadOnlyCollection<TaskStatus_Columns>((TaskStatus_Columns[])Enum.GetValues(typeof(TaskStatus_Columns))); }
        }
    }
}
