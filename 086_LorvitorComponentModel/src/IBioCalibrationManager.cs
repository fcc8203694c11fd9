/*
 * Loads and stores bio-calibration procedures and steps: both save and add take the two
 * collections together, and the steps belonging to one procedure can be fetched separately.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public interface IBioCalibrationManager
    {
        BioCalibrationProcedure[] LoadProcedures();

        BioCalibrationStep[] LoadSteps();

        void SaveProceduresAndSteps(IEnumerable<BioCalibrationProcedure> procedures, IEnumerable<BioCalibrationStep> steps);

        void AddProceduresAndSteps(IEnumerable<BioCalibrationProcedure> procedures, IEnumerable<BioCalibrationStep> steps);

        BioCalibrationStep[] GetStepsForProcedure(BioCalibrationProcedure procedure);
    }
}
