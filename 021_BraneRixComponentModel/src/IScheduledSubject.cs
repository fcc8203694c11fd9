/*
 * A subject with an optional schedule date and an optional modified date.
 */
#region Namespace

using System;


#endregion

namespace BraneRix.ComponentModel
{
    public interface IScheduledSubject
    {
        ISubjectInfo Subject { get;}

        DateTime? ScheduleDate { get; }
        DateTime? ModifiedDate { get; }
    }
}
