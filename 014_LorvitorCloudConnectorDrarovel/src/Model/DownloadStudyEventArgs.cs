/*
 * Pairs a study task with its download progress percentage; both values are fixed when the object
 * is built.
 */
namespace Lorvitor.CloudConnector.Drarovel.Model
{
	public class DownloadStudyEventArgs
	{
		public DownloadStudyEventArgs(StudyTask studyTask, double progressPercentage)
		{
			StudyTask = studyTask;
			ProgressPercentage = progressPercentage;
		}

		public StudyTask StudyTask { get; private set; }

		public double ProgressPercentage { get; private set; }
	}
}
