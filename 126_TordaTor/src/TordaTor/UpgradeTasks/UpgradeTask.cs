/*
 * Base for upgrade steps. PerformUpgrade stores both databases where OnPerformUpgrade can reach
 * them, runs it, and turns any exception into a false result, keeping the exception in Error.
 */
using System;
using Lorvitor.ComponentModel;

namespace TordaTor.UpgradeTasks
{
    public abstract class UpgradeTask
    {
        public bool PerformUpgrade(IData oldDb, IData newDb)
        {
            OldDb = oldDb;
            NewDb = newDb;
            try
            {
                OnPerformUpgrade();
            }
            catch (Exception ex)
            {
                Error = ex;
                return false;
            }
            return true;
        }

        protected abstract void OnPerformUpgrade();

        public abstract string Label { get; }

        protected IData OldDb { get; set; }
        protected IData NewDb { get; set; }

        public Exception Error { get; set; }
    }
}
