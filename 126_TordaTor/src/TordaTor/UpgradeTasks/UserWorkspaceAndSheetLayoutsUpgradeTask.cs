/*
 * Upgrade step for user workspace and sheet layouts; its upgrade action has an empty body and
 * changes nothing.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System.Resources;

namespace TordaTor.UpgradeTasks
{
    class UserWorkspaceAndSheetLayoutsUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
        }

        public override string Label => "User Workspace and Sheet Layouts";
    }
}
