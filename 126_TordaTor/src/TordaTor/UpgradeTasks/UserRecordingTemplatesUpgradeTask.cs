/*
 * This upgrade step for user recording templates has an empty body, so it changes neither database
 * and reports success.
 */
namespace TordaTor.UpgradeTasks
{
    internal class UserRecordingTemplatesUpgradeTask : UpgradeTask
    {   
        protected override void OnPerformUpgrade()
        {

        }

        public override string Label
        {
            get { return "User Recording Templates"; }
        }
    }
}
