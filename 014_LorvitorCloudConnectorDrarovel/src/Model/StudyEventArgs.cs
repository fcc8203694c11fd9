/*
 * Event arguments carrying one StudyTask, fixed once the constructor sets it.
 */
using System;

namespace Lorvitor.CloudConnector.Drarovel.Model
{
    public class StudyEventArgs : EventArgs
    {
        public StudyEventArgs(StudyTask study) { Study = study; }

        public StudyTask Study { get; private set; }

    }
}
