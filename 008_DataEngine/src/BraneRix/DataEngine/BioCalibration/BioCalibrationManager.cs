/*
 * Loads and saves calibration procedures and steps across an optional global store and a local
 * store. Loading lists global entries first and marks them IsGlobal, then adds each local entry
 * unless one with the same Name (procedures) or ID (steps) is already listed. Saving keeps only
 * non-global entries and replaces every local row with them, so global entries are never copied
 * into the local store. GetStepsForProcedure resolves a procedure's step IDs against a freshly
 * merged step list.
 */
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.DataEngine.BioCalibration
{
    public class BioCalibrationManager
    {
        private IData _localData;
        private IData _globalData;

        /// <summary>
        /// Every load and save method uses localData without a null check, so it must be set;
        /// globalData may be null.
        /// </summary>
        public BioCalibrationManager(IData localData, IData globalData)
        {
            _localData = localData;
            _globalData = globalData;
        }

        /// <summary>
        /// Loads all BioCalibrationProcedures from the database.
        /// </summary>
        public BioCalibrationProcedure[] LoadProcedures()
        {
            List<BioCalibrationProcedure> procedures = new List<BioCalibrationProcedure>();

            // Load from the database
            if (_globalData != null)
            {
                var globalSelections = _globalData.All<BioCalibrationProcedure>().ConvertTo<BioCalibrationProcedure>();
                procedures.AddRange(globalSelections);
                // Runs before any local entries are added, so only global procedures get the flag.
                procedures.ForEach(b => b.IsGlobal = true);
            }

            var localSelections = _localData.All<BioCalibrationProcedure>().ConvertTo<BioCalibrationProcedure>();
            foreach (var procedure in localSelections)
            {
                // Also drops a later local procedure whose name repeats an earlier local one, so
                // the first entry for each name is kept.
                if (procedures.Find(b => b.Name == procedure.Name) == null)
                    procedures.Add(procedure);
            }

            return procedures.ToArray();
        }

        public void SaveProcedures(IEnumerable<BioCalibrationProcedure> procedureEnumerator)
        {
            List<BioCalibrationProcedure> localProcedures = new List<BioCalibrationProcedure>();
            foreach (var procedure in procedureEnumerator)
            {
                if (!procedure.IsGlobal)
                {
                    localProcedures.Add(procedure);
                }
            }

            // Replaces the whole table, so a local procedure missing from the given sequence is
            // removed from the store.
            _localData.DeleteAll<BioCalibrationProcedure>();
            _localData.Write(localProcedures);
        }

        public BioCalibrationStep[] LoadSteps()
        {
            List<BioCalibrationStep> steps = new List<BioCalibrationStep>();

            // Load from the database
            if (_globalData != null)
            {
                var globalSelections = _globalData.All<BioCalibrationStep>().ConvertTo<BioCalibrationStep>();
                steps.AddRange(globalSelections);
                steps.ForEach(b => b.IsGlobal = true);
            }

            var localSelections = _localData.All<BioCalibrationStep>().ConvertTo<BioCalibrationStep>();
            foreach (var step in localSelections)
            {
                if (steps.Find(b => b.ID == step.ID) == null)
                    steps.Add(step);
            }

            return steps.ToArray();
        }

        public void SaveSteps(IEnumerable<BioCalibrationStep> stepEnumerator)
        {
            List<BioCalibrationStep> localSteps = new List<BioCalibrationStep>();
            foreach (var step in stepEnumerator)
            {
                if (!step.IsGlobal)
                {
                    localSteps.Add(step);
                }
            }

            // clear out the existing ones
            _localData.DeleteAll<BioCalibrationStep>();

            _localData.Write(localSteps);
        }

        public BioCalibrationStep[] GetStepsForProcedure(BioCalibrationProcedure procedure)
        {
            // Reloads and merges steps from both stores on every call, so it reflects what is
            // stored rather than unsaved edits.
            List<BioCalibrationStep> tempList = new List<BioCalibrationStep>(LoadSteps());
            
            List<BioCalibrationStep> steps = new List<BioCalibrationStep>();
            // Results follow the order of the procedure's StepIds. Unknown IDs are skipped, and a
            // repeated ID yields the same step twice.
            foreach ( string stepId in procedure.StepIds )
            {
                BioCalibrationStep step = tempList.Find(b => b.ID == stepId);
                if( step != null )
                    steps.Add(step);
            }

            return steps.ToArray();
        }
    }
}
