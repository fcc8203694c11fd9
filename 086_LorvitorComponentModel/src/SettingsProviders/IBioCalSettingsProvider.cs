/*
 * Declares storage for bio calibration procedures and steps: each kind is read on its own, while
 * saving or adding takes both lists in one call.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface IBioCalSettingsProvider
    {
        IEnumerable<BioCalibrationProcedure> GetProcedures();
        void SaveProceduresAndSteps(List<BioCalibrationProcedure> procedures, List<BioCalibrationStep> steps);
        IEnumerable<BioCalibrationStep> GetSteps();
        void AddProceduresAndSteps(List<BioCalibrationProcedure> procedures, List<BioCalibrationStep> steps);
    }
}
