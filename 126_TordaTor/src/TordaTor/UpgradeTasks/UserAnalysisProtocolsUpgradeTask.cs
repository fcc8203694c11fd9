/*
 * This upgrade step for user analysis protocols has an empty body, so it changes neither database
 * and reports success.
 */
namespace TordaTor.UpgradeTasks
{
    internal class UserAnalysisProtocolsUpgradeTask : UpgradeTask
    {   
        protected override void OnPerformUpgrade()
        {
        }

        public override string Label
        {
            get { return "User Analysis Protocols"; }
        }
    }
}
