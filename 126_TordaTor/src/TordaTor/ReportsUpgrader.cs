/*
 * Replaces the installed report folder with a fresh set while keeping the user's own report
 * documents. Upgrade copies the report folder to a backup, deletes it and copies the incoming
 * reports in. It then restores from the backup each .doc or .docx whose name is not excluded and
 * that the incoming set does not already provide. Progress goes to the optional callback at 25,
 * 50, 75 and 100, and Info-level messages go to both the log and the optional message callback.
 * Any exception stops the remaining steps and makes Upgrade return false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using log4net.Core;

namespace TordaTor
{
    public class ReportsUpgrader
    {
        /// <summary>
        /// Report names, one per language, that are never restored from the backup; each is
        /// compared as a whole name, ignoring case.
        /// </summary>
        readonly List<string> PLMReportNames = new List<string> { "PLM Report", "PLM Bericht", "Rapport PLM", "Informe de PLM", "Rapporto PLM (movimenti periodici degli arti)", "PLMレポート", "Raport o okresowych ruchach kończyn (PLM)", "Relatório dos MPM", "PLM-rapport", "PLM 报告" };
        readonly List<string> DeletedSnippets = new List<string> { "Report Title Large", "Pulse and Quality", "Analysis Criteria", "Technician Notes" };

        public ReportsUpgrader(Action<int> setProgressAction, Action<string> reportMessageAction)
        {
            _SetProgress = setProgressAction;
            _ReportMessage = reportMessageAction;
        }

        public bool Upgrade(string reportPath, string incomingPath, string backupPath)
        {
            try
            {
                // The backup must come before ClearOldFiles, which deletes the report folder. The
                // restore must follow the incoming copy so that ReportFileExists can see the new
                // files.
                BackUpFiles(reportPath, backupPath);
                _SetProgress?.Invoke(25);
                ReportMessage(Lorvitor.Upgrader.Resources.Strings.LogBackUpOk + " - " + Lorvitor.Upgrader.Resources.Strings.LogRemovingOldFiles, Level.Info);
                ClearOldFiles(reportPath);
                _SetProgress?.Invoke(50);
                CopyIncomingReports(incomingPath, reportPath);
                _SetProgress?.Invoke(75);
                ReportMessage(Lorvitor.Upgrader.Resources.Strings.LogRestoringReports, Level.Info);
                CopyOldReports(backupPath, reportPath);
                _SetProgress?.Invoke(100);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Could not back up existing reports or copy new reports", ex);
                return false;
            }
        }

        void BackUpFiles(string reportPath, string backupPath)
        {
            var oldReports = new DirectoryInfo(reportPath);
            var newBackupArea = new DirectoryInfo(backupPath);
            // With no report folder, nothing is copied and the backup folder is not created here;
            // CopyOldReports then restores nothing if that folder does not exist.
            if (oldReports.Exists)
            {
                ReportMessage(Lorvitor.Upgrader.Resources.Strings.LogBackingUpReports + " " + oldReports.FullName + " -> " + newBackupArea.FullName, Level.Info);
                UpgradeUtilities.CopyFilesRecursively(oldReports, newBackupArea, true);
            }
            else
            {
                ReportMessage(Lorvitor.Upgrader.Resources.Strings.LogNoReportsFound + " " + reportPath, Level.Info);
            }
        }

        void ReportMessage(string message, Level level)
        {
            _logger.Logger.Log(typeof(ReportsUpgrader), level, message, null);
            // Only the Info and All levels reach the callback; every other level is logged only.
            if (level == Level.Info || level == Level.All)
            {
                _ReportMessage?.Invoke(message);
            }
        }

        void ClearOldFiles(string path)
        {
            ReportMessage(Lorvitor.Upgrader.Resources.Strings.LogClearingReports + " " + path, Level.Info);
            if (Directory.Exists(path))
            {
                Directory.Delete(path, recursive: true);
            }
        }

        void CopyIncomingReports(string incomingPath, string reportPath)
        {
            var incomingArea = new DirectoryInfo(incomingPath);
            var newReports = new DirectoryInfo(reportPath);
            ReportMessage(Lorvitor.Upgrader.Resources.Strings.LogCopyingReports + " " + incomingArea.FullName + " -> " + newReports.FullName, Level.Info);
            UpgradeUtilities.CopyFilesRecursively(incomingArea, newReports, true);
        }

        bool CopyOldReports(string backupPath, string reportPath)
        {
            var restoreCount = 0;
            if (Directory.Exists(backupPath))
            {
                // The ? wildcard matches zero or one character, so both .doc and .docx files are
                // found, in every subfolder.
                foreach (var file in Directory.EnumerateFiles(backupPath, "*.doc?", SearchOption.AllDirectories))
                {
                    var sourceFilePath = Path.GetFileNameWithoutExtension(file);
                    if (OldReportShouldBeRetrieved(Path.GetFileNameWithoutExtension(file)))
                    {
                        // Maps the path from the backup tree to the report tree. With backup C:\B,
                        // report C:\R and file C:\B\Sub\Custom.docx, the target is
                        // C:\R\Sub\Custom.docx. This relies on the remainder starting with a
                        // separator.
                        var targetFileName = reportPath + file.Replace(backupPath, "");
                        // An incoming report with the same name wins whatever its extension. The
                        // folder is created because the incoming set may not contain it.
                        if (!ReportFileExists(targetFileName))
                        {
                            _logger.Info("Found custom global report " + sourceFilePath);
                            Directory.CreateDirectory(Path.GetDirectoryName(targetFileName));
                            File.Copy(file, targetFileName);
                            ++restoreCount;
                        }
                    }
                }
            }
            ReportMessage(string.Format(Lorvitor.Upgrader.Resources.Strings.LogRestoredNReports, restoreCount), Level.Info);
            return true;
        }

        bool ReportFileExists(string targetFileName)
        {
            // Both extensions are checked, so a backed-up Custom.doc is not restored when
            // Custom.docx was delivered.
            var docPath = Path.ChangeExtension(targetFileName, "doc");
            var docxPath = Path.ChangeExtension(targetFileName, "docx");
            return File.Exists(docPath) || File.Exists(docxPath);
        }

        bool OldReportShouldBeRetrieved(string name)
        {
            // The [AASM 2013] test is an ordinal, case-sensitive substring match, while both lists
            // need a whole-name match that ignores case.
            return !name.Contains("[AASM 2013]") && !PLMReportNames.Any(n => String.Equals(n, name, StringComparison.OrdinalIgnoreCase))
                && !DeletedSnippets.Any(s => String.Equals(s, name, StringComparison.OrdinalIgnoreCase));
        }

        static readonly ILog _logger = LogManager.GetLogger(typeof(ReportsUpgrader));
        private Action<int> _SetProgress;
        private Action<string> _ReportMessage;
    }
}
