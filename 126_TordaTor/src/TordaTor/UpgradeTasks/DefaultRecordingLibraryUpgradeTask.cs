/*
 * Copies all recording library sets from the old database to the new one in a single write, and
 * skips the write when the old database has none.
 */
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.UI.Core;

namespace TordaTor.UpgradeTasks
{
    class DefaultRecordingLibraryUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            var oldItems = OldDb.All<LiveFolderLibrarySet>().ConvertTo<LiveFolderLibrarySet>();
            if (oldItems.Any())
            {
                NewDb.Write(oldItems);
            }
        }

        public override string Label => "Default Recording Data Locations and Lists";
    }
}
