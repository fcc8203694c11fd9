/*
 * Named list type for cancel reasons, with no added members.
 */
using System.Collections.Generic;

namespace BraneRix.Workflow
{
    public sealed class TaskCancelReasonsCollection : List<TaskCancelReason>
    {

    }
}
