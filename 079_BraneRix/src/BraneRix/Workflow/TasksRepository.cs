/*
 * Plugs tasks into the generic SQLite repository; ItemMembers exposes each value of the per-task
 * column enum.
 */
using System;
using BraneRix.ApplicationModel.SQLite;
using System.Collections.ObjectModel;

namespace BraneRix.Workflow
{
    public sealed class TasksRepository : SQLiteRepository<Task, TasksDataSet, Task_Columns, Tasks_Columns>
    {
        public override ReadOnlyCollection<Task_Columns> ItemMembers
        {
            // Returns a new collection on every access.
            get { return new ReadOnlyCollection<Task_Columns>((Task_Columns[])Enum.GetValues(typeof(Task_Columns))); }
        }
    }
}
