/*
 * Adapts a subject and a date into an IScheduledSubject, reporting the date as the modification
 * time and never giving a schedule date.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.GDTInterface
{
    public class GDTScheduledSubject : IScheduledSubject
    {
        private ISubjectInfo _subjectInfo;
        private DateTime _dateTime = DateTime.MinValue;
        public GDTScheduledSubject(ISubjectInfo subjectInfo, DateTime date)
        {
            _subjectInfo = subjectInfo;
            _dateTime = date;
        }

        public ISubjectInfo Subject
        {
            get { return _subjectInfo; }
        }

        /// <summary>
        /// Always null, regardless of the date passed to the constructor.
        /// </summary>
        public DateTime? ScheduleDate
        {
            get { return null; }
        }

        public DateTime? ModifiedDate
        {
            get { return _dateTime; }
        }
    }
}
