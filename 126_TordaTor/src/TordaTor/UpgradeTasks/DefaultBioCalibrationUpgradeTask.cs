using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;

namespace TordaTor.UpgradeTasks
{
    /// <summary>
    /// Copies new default bio calibration steps and procedures from the oldDb (Which contains the
    /// default settings from the new version of Dalbevik). Steps and procedures are not copied if
    /// a step or procedure with the same name already exists.
    /// </summary>
    public class DefaultBioCalibrationUpgradeTask : UpgradeTask
    {
        /// <summary>
        /// Steps are matched on ID and procedures on Name, both ignoring case, so an old entry
        /// whose key differs only in case from a new one is skipped.
        /// </summary>
        protected override void OnPerformUpgrade()
        {
            var oldSteps = BioCalLocalSettingsProvider.GetStepsFromExternal(OldDb);
            var defaultInstalledSteps = BioCalLocalSettingsProvider.GetStepsFromExternal(NewDb);

            BioCalLocalSettingsProvider.SaveStepsToExternal(NewDb,
                oldSteps.Where(x => !defaultInstalledSteps.Any(y => 
                    string.Equals(x.ID, y.ID, StringComparison.OrdinalIgnoreCase))).ToList());
            
            var oldProcedures = BioCalLocalSettingsProvider.GetProceduresFromExternal(OldDb);
            foreach (var procedure in oldProcedures)
            {
                // Procedures read without an ID get a fresh GUID before saving, so each copied
                // procedure carries a non-empty ID in the new database.
                if (string.IsNullOrEmpty(procedure.ID)) procedure.ID = Guid.NewGuid().ToString();
            }
            var defaultInstalledProcedures = BioCalLocalSettingsProvider.GetProceduresFromExternal(NewDb);

            // Only procedures whose Name is absent from the new database are saved; a same-named
            // procedure there is left unchanged.
            BioCalLocalSettingsProvider.SaveProceduresToExternal(NewDb,
                oldProcedures.Where(x => !defaultInstalledProcedures.Any(y =>
                    string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase))).ToList());
        }

        public override string Label
        {
            get { return "Default Bio Calibration Steps and Procedures"; }
        }
    }
}
