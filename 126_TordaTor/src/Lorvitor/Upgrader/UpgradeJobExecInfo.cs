/*
 * Describes one upgrade job, either a database or a report folder, and derives the job's kind from
 * which name fields are filled.
 */
namespace Lorvitor.Upgrader
{
	using System;

	public class UpgradeJobExecInfo
	{
		public String DataBaseToUpgrade { get; set; }
		public string ReportFolder { get; set; }
		public String IncomingReportFolder { get; set; }
		public Action<int> SetProgress { get; internal set; }
		public String IncomingDataBase { get; set; }

		public Boolean IsReportJob => !String.IsNullOrEmpty(this.ReportFolder);

		/// <summary>
		/// Example: an empty ReportFolder and a null IncomingDataBase make this a user database
		/// job.
		/// </summary>
		public Boolean IsUserDatabase => String.IsNullOrEmpty(this.IncomingDataBase) && !this.IsReportJob;
		public Boolean IsGlobalDatabase => !String.IsNullOrEmpty(this.DataBaseToUpgrade) && !String.IsNullOrEmpty(this.IncomingDataBase);
		public Boolean IsRemote { get; set; }
	}
}
