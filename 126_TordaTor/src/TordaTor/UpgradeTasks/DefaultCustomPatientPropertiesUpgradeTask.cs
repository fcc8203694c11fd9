/*
 * Copies patient field templates from the old database into the new one when no new template has
 * the same PropertyID, ignoring case. Each template is written separately, and templates already
 * in the new database win on a clash.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using System.Linq;

namespace TordaTor.UpgradeTasks
{
    class DefaultCustomPatientPropertiesUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            var oldItems = OldDb.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>();
            var newFieldTemplates = NewDb.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>();
            foreach (var fieldTemplate in oldItems.Where(x => !newFieldTemplates.Any(y => string.Equals(x.PropertyID, y.PropertyID, System.StringComparison.OrdinalIgnoreCase))))
            {
                NewDb.Write(fieldTemplate);
            }
        }

        public override string Label => "Default Custom Patient Fields";
    }
}
