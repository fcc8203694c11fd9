/*
 * Host-side exchange of subjects and results: it lists scheduled and review subjects, accepts
 * subject and result notifications, and is told of application and recording lifecycle steps.
 */
using System.Linq;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public interface IDataExchange
	{
		string Name { get; }
		IScheduledSubject[] ScheduledSubjects { get; }
		IScheduledSubject[] ReviewSubjects { get; }
		void InitializeInput();
		void SubjectScheduled(ISubjectInfo subject);
		void SubjectReviewed(ISubjectInfo subject);
		void RemoveSubject(ISubjectInfo subject);
		void PublishResults(IWorkspace workspace);
		Task CheckIncoming(IApplication application, IWorkspace workspace);

		// Handle events from the Application
		void RecordingOpening(IApplication application);
		void RecordingOpened(IWorkspace workspace);
		void RecordingClosing(IWorkspace workspace);
		void RecordingClosed(IApplication application);
		void ApplicationStarting(IApplication application);
        /// <summary>
        /// Only ApplicationLoaded and CheckIncoming here are asynchronous; the other notifications
        /// return nothing.
        /// </summary>
        Task ApplicationLoaded(IApplication application);
        void ApplicationClosing(IApplication application);
	}
}
