#region Namespaces

using System;


#endregion

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Interface for locating, adding, deleting and managing localnd global reports
    /// </summary>
    public interface IReportManager
    {
        /// <summary>
        /// Raised when reports are added or removed.
        /// </summary>
        event EventHandler ReportsChanged;

        IReportDescription[] AllReports { get; }
        IReportDescription[] LocalReports { get; }
        IReportDescription[] GlobalReports { get; }
        
        IReportDescription[] LocalFileReports { get; }
        IReportDescription[] GlobalFileReports { get; }

        /// <summary>
        /// Returns null when the name is already taken; check NameUsed first.
        /// </summary>
        IReportDescription Add(string name, string category, string content);
        bool Add(IReportDescription description);
        void Remove(IReportDescription description);
        /// <summary>
        /// Reports that are not licensed should not be run.
        /// </summary>
        bool IsLicensed(IReportDescription report);

        /// <summary>
        /// Locates a report with by id
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        IReportDescription FindAnyReport(string name);
        /// <summary>
        /// Names must be unique across local and global reports.
        /// </summary>
        bool NameUsed(string name);
    }
}
