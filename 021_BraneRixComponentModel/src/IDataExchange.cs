namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Before using this interface. Take a look at the LabTechIntegration plugin. Perhaps it can offer
    /// enough extensibility to accomodate your needs and in general requires less knowledge about the 
    /// inner workings of the Lorvitor APIs.
    /// 
    /// IDataExchange defines the interface that allows plugins 
    /// to participate in automatic input and output of data.
    /// Examples: monitoring a folder for incoming data, download
    /// data from a device and upload to a server.
    /// </summary>
    public interface IDataExchange
    {
        /// <summary>
        /// Lets a plugin hook into the application lifecycle and move data in and out.
        /// </summary>
        string Name { get; }

        IScheduledSubject[] ScheduledSubjects { get; }
        IScheduledSubject[] ReviewSubjects { get; }

        /// <summary>
        /// Called to prepare input before any incoming data is checked.
        /// </summary>
        void InitializeInput();

        /// <summary>
        /// Notique subject has been scheduled
        /// </summary>
        /// <param name="subject"></param>
        void SubjectScheduled(ISubjectInfo subject);

        /// <summary>
        /// Notifies that the subject has been reviewed.
        /// </summary>
        void SubjectReviewed(ISubjectInfo subject);

        /// <summary>
        /// Notification that the subject entry has been removed.
        /// </summary>
        /// <param name="subject"></param>
        void RemoveSubject(ISubjectInfo subject);

        /// <summary>
        /// Sends the results of the workspace outward.
        /// </summary>
        void PublishResults(IWorkspace workspace);

        /// <summary>
        /// Checks for new incoming data for the workspace.
        /// </summary>
        void CheckIncoming(IApplication application, IWorkspace workspace);
        /// <summary>
        /// Opening and Closing come before the change, Opened and Closed after.
        /// </summary>
        void RecordingOpening(IApplication application);
        void RecordingOpened(IWorkspace workspace);
        void RecordingClosing(IWorkspace workspace);
        void RecordingClosed(IApplication application);

        /// <summary>
        /// Called in order: starting, loaded, then closing.
        /// </summary>
        void ApplicationStarting(IApplication application);
        void ApplicationLoaded(IApplication application);
        void ApplicationClosing(IApplication application);
    }
}
