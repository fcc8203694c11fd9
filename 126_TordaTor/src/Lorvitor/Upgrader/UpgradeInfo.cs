/*
 * Collects the outcome of an upgrade check: which installed databases and report folders, local or
 * remote, need upgrading, and the version being moved to. UpgradeInfo holds six lists of
 * DatabaseUpgradeInfo and ReportUpgradeInfo entries and reports whether there is any work to do.
 * Each entry pairs an installed location with an incoming one and carries remote and visibility
 * flags.
 */
namespace Lorvitor.Upgrader
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using IO = System.IO;

	public class UpgradeInfo
	{
		/// <summary>
		/// Every list starts empty, so UpgradeRequired stays false until a caller adds an entry.
		/// </summary>
		public UpgradeInfo()
		{
			this.LocalUserDatabases = new List<DatabaseUpgradeInfo>();
			this.LocalGlobalDatabases = new List<DatabaseUpgradeInfo>();
			this.RemoteUserDatabases = new List<DatabaseUpgradeInfo>();
			this.RemoteGlobalDatabases = new List<DatabaseUpgradeInfo>();

			this.LocalReportFolders = new List<ReportUpgradeInfo>();
			this.RemoteReportFolders = new List<ReportUpgradeInfo>();
		}

		/// <summary>
		/// True when at least one of the six lists has an entry. NewVersion plays no part, so a set
		/// version with empty lists still means no upgrade.
		/// </summary>
		public bool UpgradeRequired
		{
			get =>
				this.LocalUserDatabases.Any() ||
				this.LocalGlobalDatabases.Any() ||
				this.RemoteUserDatabases.Any() ||
				this.RemoteGlobalDatabases.Any() ||
				this.LocalReportFolders.Any() ||
				this.RemoteReportFolders.Any();
		}

		public IList<DatabaseUpgradeInfo> LocalUserDatabases { get; set; }

		public IList<DatabaseUpgradeInfo> LocalGlobalDatabases { get; set; }
		public IList<DatabaseUpgradeInfo> RemoteUserDatabases { get; set; }
		public IList<DatabaseUpgradeInfo> RemoteGlobalDatabases { get; set; }

		public IList<ReportUpgradeInfo> LocalReportFolders { get; set; }
		public IList<ReportUpgradeInfo> RemoteReportFolders { get; set; }

		public Version NewVersion { get; set; }
	}

	public class DatabaseUpgradeInfo
	{
		/// <summary>
		/// location becomes InstalledDatabaseFullName. incomingDatabase is optional and stays null
		/// when omitted.
		/// </summary>
		public DatabaseUpgradeInfo(string language, string location, bool isRemote, bool isVisible, string incomingDatabase = null)
		{
			this.IncomingDatabaseFullName = incomingDatabase;
			this.Language = language;
			this.InstalledDatabaseFullName = location;
			this.IsRemote = isRemote;
			this.IsVisible = isVisible;
		}

		public string IncomingDatabaseFullName { get; }
		public string Language { get; }
		public string InstalledDatabaseFullName { get; }
		public bool IsRemote { get; }
		public bool IsVisible { get; set; }
	}

	public class ReportUpgradeInfo
	{
		public ReportUpgradeInfo(string reportFolder, string incomingReportFolder, bool isRemote)
		{
			this.ReportFolder = reportFolder;
			this.IncomingReportFolder = incomingReportFolder;
			this.IsRemote = isRemote;
		}

		public string IncomingReportFolder { get; }
		public string ReportFolder { get; }
		public bool IsRemote { get; }
		/// <summary>
		/// The constructor does not set this, so it starts false.
		/// </summary>
		public bool IsVisible { get; set; }
	}
}
