/*
 * Moves the user's bio calibration procedures from the old database into the new one, replacing
 * any new procedures with a matching name. Procedures without an ID get a fresh GUID, and the new
 * procedure table gains a guid column if it lacks one. Matching new procedures are then deleted
 * before all old procedures are saved.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.LocalSettingsProviders;

namespace TordaTor.UpgradeTasks
{
    /// <summary>
    /// Copies user customized bio calibration information from a user's old 
    /// settings file to their new settings file.  Customizations include 
    /// bio calibration procedures and bio cal steps.
    /// </summary>
    public class UserBioCalibrationUpgradeTask : UpgradeTask
    {
        private const string _biocalProcedureTableName = "configuration_biocalibrationprocedure";

        protected override void OnPerformUpgrade()
        {
            var oldDbVersion = OldDb.Version();

            var userTempProcedures = BioCalLocalSettingsProvider.GetProceduresFromExternal(OldDb);
            foreach (var procedure in userTempProcedures)
            {
                if (string.IsNullOrEmpty(procedure.ID)) procedure.ID = Guid.NewGuid().ToString();
            }

            // The column is added only when the table exists, and this happens before any
            // procedures are read from or saved to the new database.
            if (NewDb.TableExists(_biocalProcedureTableName) && !NewDb.ColumnExists(_biocalProcedureTableName, "guid"))
            {
                NewDb.RunNonQuery(string.Format("ALTER TABLE {0} ADD COLUMN guid TEXT", _biocalProcedureTableName));
            }
            
            var existingNewProcedure = BioCalLocalSettingsProvider.GetProceduresFromExternal(NewDb);

            // Deletion matches names without regard to case. Every old procedure is then saved,
            // whether or not a match was deleted.
            BioCalLocalSettingsProvider.DeleteProceduresFromExternal(NewDb, existingNewProcedure.Where(x => userTempProcedures.Any(y => string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase))).ToList());
            BioCalLocalSettingsProvider.SaveProceduresToExternal(NewDb, userTempProcedures);
        }

        public override string Label
        {
            get { return "User Bio Calibration Steps and Procedures"; }
        }
    }
}
