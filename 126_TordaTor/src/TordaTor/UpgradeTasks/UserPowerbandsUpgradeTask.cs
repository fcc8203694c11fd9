/*
 * This upgrade step for user power band preferences has an empty body, so it changes neither
 * database and reports success.
 */
namespace TordaTor.UpgradeTasks
{
    internal class UserPowerbandsUpgradeTask : UpgradeTask
    {   
        public override string Label
        {
            get { return "User Power Band Preferences"; }
        }

        protected override void OnPerformUpgrade()
        {
        }
    }
}
