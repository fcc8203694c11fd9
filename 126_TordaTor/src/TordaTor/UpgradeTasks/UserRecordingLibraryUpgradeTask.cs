/*
 * This upgrade step for user recording data locations has an empty body, so it changes neither
 * database and reports success.
 */
namespace TordaTor.UpgradeTasks
{
    internal class UserRecordingLibraryUpgradeTask : UpgradeTask
    {   
        protected override void OnPerformUpgrade()
        {
        }

        public override string Label
        {
            get { return "User Recording Data Locations and Lists"; }
        }
    }
}
