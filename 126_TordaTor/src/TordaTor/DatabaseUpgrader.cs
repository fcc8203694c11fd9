using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using TordaTor.UpgradeTasks;

namespace TordaTor
{
    /// <summary>
    /// Runs the upgrade tasks on one settings database (the /upgrade jobs of ApplicationUpgradeManager).
    /// The database is first copied to the backup folder; the tasks then read the backup (OldDb) and
    /// write the upgraded database (NewDb). Global: the incoming database replaces the installed one
    /// and the Default tasks carry the old defaults over. User: the User tasks run on the database in
    /// place and the new version is written. Language: the Languages tasks run on the database in place.
    /// A failed task restores the backup and fails the job.
    /// </summary>
    public class DatabaseUpgrader
    {
        static readonly ILog _logger = LogManager.GetLogger(typeof(DatabaseUpgrader));
        readonly Action<int> _setProgress;
        readonly Action<string> _setMessage;

        public DatabaseUpgrader(Action<int> setProgress, Action<string> setMessage)
        {
            _setProgress = setProgress;
            _setMessage = setMessage;
        }

        public bool UpgradeGlobal(string database, string incomingDatabase, string backupPath)
        {
            return Upgrade(database, backupPath, incomingDatabase, null, Tasks(t => IsTask(t, "Default")));
        }

        public bool UpgradeUser(string database, string backupPath, Version newVersion)
        {
            return Upgrade(database, backupPath, null, newVersion, Tasks(t => IsTask(t, "User")));
        }

        public bool UpgradeLanguage(string database, string backupPath)
        {
            return Upgrade(database, backupPath, null, null, Tasks(t => t.Namespace == "Lorvitor.Upgrader.UpgradeTasks.Languages"));
        }

        /// <summary>TordaTor.UpgradeTasks.Default*/User* and Lorvitor.Upgrader.UpgradeTasks.Default/User.</summary>
        static bool IsTask(Type type, string kind)
        {
            return (type.Namespace == "TordaTor.UpgradeTasks" && type.Name.StartsWith(kind, StringComparison.Ordinal))
                || type.Namespace == "Lorvitor.Upgrader.UpgradeTasks." + kind;
        }

        static List<UpgradeTask> Tasks(Func<Type, bool> which)
        {
            return typeof(UpgradeTask).Assembly.GetTypes()
                .Where(t => which(t) && !t.IsAbstract && typeof(UpgradeTask).IsAssignableFrom(t))
                .OrderBy(t => t.Name, StringComparer.Ordinal)
                .Select(t => (UpgradeTask)Activator.CreateInstance(t, true))
                .ToList();
        }

        bool Upgrade(string database, string backupPath, string incomingDatabase, Version newVersion, List<UpgradeTask> tasks)
        {
            Directory.CreateDirectory(backupPath);
            var backup = Path.Combine(backupPath, Path.GetFileName(database));
            Message("Backing up " + database + " -> " + backup);
            File.Copy(database, backup, true);
            // Closed connections stay pooled and keep the file open; the file is replaced under them.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            if (incomingDatabase != null)
            {
                File.Copy(incomingDatabase, database, true);
            }

            var ok = true;
            using (var oldDb = BraneRix.Data.Sqlite.DefaultData.Create(backup))
            using (var newDb = BraneRix.Data.Sqlite.DefaultData.Create(database))
            {
                for (var i = 0; i < tasks.Count && ok; i++)
                {
                    Message(tasks[i].Label);
                    ok = tasks[i].PerformUpgrade(oldDb, newDb);
                    if (!ok)
                    {
                        _logger.Error("Upgrade task failed: " + tasks[i].Label, tasks[i].Error);
                        Message(Lorvitor.Upgrader.Resources.Strings.CouldNotUpdate + " " + tasks[i].Label);
                    }
                    _setProgress?.Invoke((i + 1) * 100 / tasks.Count);
                }
                if (ok && newVersion != null)
                {
                    newDb.WriteVersion(newVersion);
                }
            }

            if (!ok)
            {
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                File.Copy(backup, database, true);
            }
            _setProgress?.Invoke(100);
            return ok;
        }

        void Message(string message)
        {
            _logger.Info(message);
            _setMessage?.Invoke(message);
        }
    }
}
